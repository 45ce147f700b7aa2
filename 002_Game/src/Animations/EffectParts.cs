/*
 * The parts a table effect is made of besides its define: its state, the colour targets that a
 * skin may recolour with their modifications, the components that keep a recoloured renderer's
 * colour or gradient, a built-in effect's own targets and length, and the player of its sounds.
 */
using System.Collections.Generic;
using TouhouCardEngine;
using UnityEngine;

namespace Game.Animations
{
    public enum EffectState
    {
        None,
        Started,
        Paused,
        Dormant,
        Stopped,
        Finished
    }

    /// <summary>
    /// An area animation plays over the area the table gives it; the others go from a source card to a target card.
    /// </summary>
    public enum AnimationType
    {
        None,
        Area,
        Targeted
    }

    public enum ColorTargetType
    {
        Renderer,
        MeshAnimator,
        Light,
        ParticleSystem
    }

    public enum ParticleColorTarget
    {
        StartColor,
        ColorOverLifetime,
        ColorBySpeed,
        TrailColorOverLifetime,
        ColorOverTrail
    }

    /// <summary>
    /// One part of an effect that can be recoloured: the path of its object, what kind of part it is, and which colour key.
    /// </summary>
    public class ColorTarget
    {
        public string path;
        public ColorTargetType type;
        public ParticleColorTarget particleType;
        public int index;
    }

    public class ColorTargetGroup
    {
        public ColorTarget[] targets = new ColorTarget[0];
    }

    /// <summary>
    /// The colour a skin gives to a colour target group of an animation.
    /// </summary>
    public class ColorModifyData
    {
        public DefineReference animationRef;
        public int targetIndex;
        public float r;
        public float g;
        public float b;
        public Color getColor() => new Color(r, g, b);
    }

    public class RendererController : MonoBehaviour
    {
        public Color color = Color.white;
    }

    public class RendererAnimator : MonoBehaviour
    {
        public Gradient gradient = new Gradient();
    }

    public class BuiltinEffect : MonoBehaviour
    {
        public ColorTargetGroup[] colorTargets = new ColorTargetGroup[0];
        public float duration;
    }

    /// <summary>
    /// Plays an effect's sounds; the host hears the clips that are asked for.
    /// </summary>
    public class TableSEPlayer : MonoBehaviour
    {
        public AudioClip clip;
        public void Play() => PlaySEClip(clip, null, false, 0);
        public void PlaySEClip(AudioClip clip, Transform attachTo, bool loop, float duration) => playedClips.Add(clip);
        public readonly List<AudioClip> playedClips = new List<AudioClip>();
    }

    /// <summary>
    /// The table that effects are played on.
    /// </summary>
    public interface IVFXTable
    {
    }
}
