// Stand-in for the Unity engine's effect parts (Unity is the host program and is not rebuilt):
// particle systems, gradients, lights, animators, materials and audio clips. Nothing is drawn or
// heard; each part only keeps the state the game's code sets, so that code can run and be checked.
using System.Collections.Generic;

namespace UnityEngine
{
    public enum GradientMode { Blend, Fixed }
    public enum ColorSpace { Uninitialized, Gamma, Linear }
    public struct GradientColorKey
    {
        public Color color;
        public float time;
    }
    public struct GradientAlphaKey
    {
        public float alpha;
        public float time;
    }
    public class Gradient
    {
        public GradientColorKey[] colorKeys = new GradientColorKey[0];
        public GradientAlphaKey[] alphaKeys = new GradientAlphaKey[0];
        public GradientMode mode;
        public ColorSpace colorSpace;
    }

    public enum ParticleSystemStopBehavior { StopEmittingAndClear, StopEmitting }
    public enum ParticleSystemGradientMode { Color, Gradient, TwoColors, TwoGradients, RandomColor }
    public class ParticleSystem : Component
    {
        public struct MinMaxGradient
        {
            public ParticleSystemGradientMode mode;
            public Color color;
            public Color colorMin;
            public Color colorMax;
            public Gradient gradient;
            public Gradient gradientMin;
            public Gradient gradientMax;
        }
        public struct Particle
        {
            public Vector3 position;
            public Vector3 startSize3D;
            public Color startColor;
        }
        public class MainModule
        {
            public MinMaxGradient startColor;
        }
        public class ColorOverLifetimeModule
        {
            public MinMaxGradient color;
        }
        public class ColorBySpeedModule
        {
            public MinMaxGradient color;
        }
        public class TrailModule
        {
            public MinMaxGradient colorOverLifetime;
            public MinMaxGradient colorOverTrail;
        }
        public MainModule main { get; } = new MainModule();
        public ColorOverLifetimeModule colorOverLifetime { get; } = new ColorOverLifetimeModule();
        public ColorBySpeedModule colorBySpeed { get; } = new ColorBySpeedModule();
        public TrailModule trails { get; } = new TrailModule();
        public bool isPlaying { get; private set; }
        public bool isEmitting { get; private set; }
        public bool isPaused { get; private set; }
        public bool isStopped => !isPlaying && !isPaused;
        /// <summary>
        /// withChildren is ignored, so child particle systems are not played, unlike Unity.
        /// </summary>
        public void Play(bool withChildren = true)
        {
            isPlaying = isEmitting = true;
            isPaused = false;
        }
        public void Stop(bool withChildren = true, ParticleSystemStopBehavior stopBehavior = ParticleSystemStopBehavior.StopEmitting)
        {
            // stopBehavior is ignored: StopEmittingAndClear leaves the stored particles in place,
            // unlike Unity, which clears them.
            isPlaying = isEmitting = isPaused = false;
        }
        public void Pause(bool withChildren = true)
        {
            isPaused = true;
            isPlaying = false;
        }
        public Particle[] particles { get; private set; } = new Particle[0];
        public void SetParticles(Particle[] particles, int size) => this.particles = particles[..size];
    }
    public class ParticleSystemRenderer : Renderer
    {
    }
    public class Material : Object
    {
        public void SetFloat(string name, float value) => values[name] = value;
        public void SetVector(string name, Vector4 value) => values[name] = value;
        public readonly Dictionary<string, object> values = new Dictionary<string, object>();
    }
    public class Light : Behaviour
    {
        public Color color;
    }
    public class Animator : Behaviour
    {
        /// <summary>
        /// This only adds to time. No state transitions run and triggers are never consumed, unlike
        /// Unity's Animator.
        /// </summary>
        public void Update(float deltaTime) => time += deltaTime;
        public void SetTrigger(string name) => triggers.Add(name);
        public void SetBool(string name, bool value) => bools[name] = value;
        public bool GetBool(string name) => bools.TryGetValue(name, out var value) && value;
        public void Play(string stateName) => state = stateName;
        public string state { get; private set; }
        readonly Dictionary<string, bool> bools = new Dictionary<string, bool>();
        public float time { get; private set; }
        public readonly List<string> triggers = new List<string>();
    }
    public class AudioClip : Object
    {
    }
}
namespace UnityEngine.U2D
{
    public class SpriteAtlas : Object
    {
    }
}
