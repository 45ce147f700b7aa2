/*
 * Plays one particle effect on the battle table, advanced by whoever calls update(deltaTime),
 * since Unity's own Update only calls it in test mode. init copies timing from the AnimationDefine
 * and the source and target from VisualEffectInfo; the first update then places the effect at the
 * source, activates it and may start a sound. Each later unpaused update steps the disabled
 * Animator by hand, runs the subclass's updateAnim, fires timed sounds, advances the clock and
 * checks for completion, moving _state among None, Started, Paused, Dormant, Stopped and Finished.
 * finish raises onFinished, and modifyColors recolours renderers, lights and particle modules
 * named by the define's colour target groups.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using Object = UnityEngine.Object;
using System.Diagnostics;
using Game.BattleTable;
using UnityEngine;

namespace Game.Animations
{
    /// <summary>
    /// Object that plays particle animation
    /// </summary>
    public abstract class TableEffect : MonoBehaviour
    {
        /// <summary>
        /// Stepped manually in update while the component stays disabled, so its time follows the
        /// deltaTime passed in rather than Unity's frame clock.
        /// </summary>
        [SerializeField]
        protected Animator _animator;

        /// <summary>
        /// init overwrites this from VisualEffectInfo; if it is null at the first update, the
        /// effect is hidden and finished without ever starting.
        /// </summary>
        [SerializeField]
        private Transform _srcTransform;

        /// <summary>
        /// init overwrites this; it may be null, and subclasses decide what a missing target means.
        /// </summary>
        [SerializeField]
        private Transform _destTransform;

        //Distance between bottom of table and hand cards is too close. Offset animation a bit so hand cards don't block animation
        [SerializeField]
        private float _heightOffset;

        /// <summary>
        /// When set, the TableSEPlayer's Play is called once on the first update, if that component
        /// exists.
        /// </summary>
        [SerializeField]
        private bool _playSoundOnStart;

        /// <summary>
        /// Each entry plays in the update whose window from _time to _time + deltaTime contains its
        /// time; while paused the clock stops, so no entry fires then.
        /// </summary>
        [SerializeField]
        private VisualEffectSoundData[] _sounds;

        /// <summary>
        /// Filled on first access and never refreshed, so particle systems added under this object
        /// later are not stopped, paused or checked.
        /// </summary>
        private ParticleSystem[] _particleSystems;
        private TableSEPlayer _sePlayer;

        public Transform sourceTransform { get => _srcTransform; set => _srcTransform = value; }
        public Transform destTransform { get => _destTransform; set => _destTransform = value; }
        /// <summary>
        /// Finds the direct child named Root on first use and caches it; Unity's null check repeats
        /// the lookup if the cached object has been destroyed.
        /// </summary>
        public GameObject rootObj {
            get {
                if (!_rootObj)
                {
                    _rootObj = transform.Find("Root").gameObject;
                }

                return _rootObj;
            }
        }

        public IVFXTable table => _table;
        public float time => _time;
        public float duration => _duration;
        public float blockTime => _blockTime;
        public float heightOffset => _heightOffset;
        public EffectState state => _state;
        public AnimationDefine define => _define;

        /// <summary>
        /// Raised by finish with this effect as the argument, only when the state is not already
        /// Finished.
        /// </summary>
        public event Action<TableEffect> onFinished;

        private ParticleSystem[] particleSystems
        {
            get
            {
                if (_particleSystems == null)
                {
                    _particleSystems = GetComponentsInChildren<ParticleSystem>();
                }

                return _particleSystems;
            }
        }

        /// <summary>
        /// Found lazily on the same GameObject; it may stay null, which the start sound and the
        /// timed sounds both check before playing.
        /// </summary>
        public TableSEPlayer sePlayer
        {
            get
            {
                if (_sePlayer == null)
                {
                    _sePlayer = GetComponent<TableSEPlayer>();
                }
                return _sePlayer;
            }
        }

        /// <summary>
        /// Subclass hook called by update on every unpaused frame, after the Animator step and
        /// before persistence, sounds and the clock advance, so _time still holds the value from
        /// before this frame.
        /// </summary>
        protected abstract void updateAnim(float deltaTime);

        protected AnimationDefine _define;
        /// <summary>
        /// Seconds of unpaused playback, increased at the end of each update.
        /// </summary>
        protected float _time;
        /// <summary>
        /// Copied from the define; zero or less means a non-persistent effect never finishes by
        /// time.
        /// </summary>
        protected float _duration;
        protected float _blockTime;
        /// <summary>
        /// Persistent effects ignore duration: they go dormant while hidden or without a source,
        /// and finish only after end() once every particle system has stopped.
        /// </summary>
        protected bool _isPersistent;
        protected GameObject _rootObj;
        protected IVFXTable _table;
        /// <summary>
        /// Read only by persistent effects, where false sends a Started effect to Dormant.
        /// </summary>
        protected bool _visible = true;
        protected EffectState _state = EffectState.None;

        /// <summary>
        /// Must run before the first update; the position snaps to the source here and is set again
        /// on the first update.
        /// </summary>
        public virtual void init(IVFXTable table, AnimationDefine define, VisualEffectInfo info)
        {
            if (isTestMode())
            {
                return;
            }
            _table = table;
            _srcTransform = info.srcTransform;
            if (_srcTransform)
            {
                transform.position = _srcTransform.position;
            }
            _destTransform = info.destTransform;
            _define = define;
            _duration = define.duration;
            _blockTime = define.blockTime;
            _isPersistent = define.isPersistent;
        }

        public void update(float deltaTime)
        {
            if (_animator)
            {
                _animator.enabled = false; //disable so animator doesn't rewind to beginning
            }

            // First update of the effect: a missing source hides and finishes it, so it never
            // reaches Started and onFinished fires at once.
            if (_state == EffectState.None)
            {
                if (!isTestMode()) {
                    if (sourceTransform == null)
                    {
                        gameObject.SetActive(false);
                        finish();
                        return;
                    }
                    if(!gameObject.activeSelf)
                        gameObject.SetActive(true);
                }
                _state = EffectState.Started;
                transform.position = sourceTransform.position;
                if (_playSoundOnStart && sePlayer != null)
                    sePlayer.Play();
            }

            if (_state == EffectState.Paused)
            {
                return;  //freeze effect when paused
            }

            if (_animator)
            {
                _animator.Update(deltaTime);  //animator will be evaluated at end of this block for Animated mode particles
            }

            updateAnim(deltaTime);

            // Persistent effects switch between Started and Dormant here, based on whether the
            // source exists and the effect is visible.
            if (_isPersistent)
            {
                updatePersistentAnim();
            }

            if (_sounds != null && _sounds.Length>0) {
                foreach (var data in _sounds) {

                    // Half-open window test: with _time 0.9 and deltaTime 0.2, a sound at time 1.0
                    // plays this frame, and a sound at 1.1 the next; attachToEffect passes this
                    // transform to the player, otherwise null.
                    if (_time <= data.time && data.time < _time + deltaTime && sePlayer) {
                        sePlayer.PlaySEClip(data.clip, data.attachToEffect? transform : null, data.loop, data.duration);
                    }
                }
            }
            // Advanced after updateAnim and the sound check, so both see the time at the start of
            // the frame.
            _time += deltaTime;

            checkFinished();
        }

        //stop playing, but let particles finish
        public void end()
        {
            // A second end, or one after finish, does nothing. After end a non-persistent effect
            // is no longer Started, so checkFinished will not finish it by duration; a persistent
            // one finishes once all its particle systems report stopped.
            if (_state == EffectState.Stopped || _state == EffectState.Finished)
            {
                return;
            }
            _state = EffectState.Stopped;

            if (_animator)
            {
                // The trigger takes effect when update next steps the Animator.
                _animator.SetTrigger("End");
            }
            stopParticles();
        }

        //freeze anim and particles
        public void pause()
        {
            // Only a Started effect can pause; None, Dormant, Stopped and Finished effects ignore
            // the call.
            if (_state != EffectState.Started)
            {
                return;
            }
            _state = EffectState.Paused;
            pauseParticles();
        }

        public void unpause()
        {
            // Resumes only from Paused, returning to Started and restarting the paused particle
            // systems.
            if (_state != EffectState.Paused)
            {
                return;
            }
            _state = EffectState.Started;
            unpauseParticles();
        }

        public void finish()
        {
            // This guard keeps onFinished from firing a second time for the same effect.
            if (_state == EffectState.Finished)
            {
                return;
            }

            _state = EffectState.Finished;
            if (isTestMode()) {
                gameObject.SetActive(false);
            }
            onFinished?.Invoke(this);
        }

        public bool isFinished() => _state == EffectState.Finished;

        public void setVisible(bool visible)
        {
            _visible = visible;
        }

        [Conditional("UNITY_EDITOR")]
        public void setTestMode(bool value) {
        }

        public void modifyColors(IEnumerable<ColorModifyData> modifies) {
            // Only modifies whose animationRef equals this define's reference and whose
            // targetIndex lies inside the define's colour groups are applied; the rest are skipped
            // without error.
            if (modifies == null)
                return;
            var groups = define.getColorTargetGroups();
            foreach (var modify in modifies) {
                if (modify.animationRef != define.getDefineRef())
                    continue;
                if (modify.targetIndex < 0 || modify.targetIndex >= groups.Length)
                    continue;

                foreach (var target in groups[modify.targetIndex].targets) {
                    modifyColorTarget(target, modify.getColor());
                }
            }
        }

        public void modifyColorTarget(ColorTarget target, Color color) {
            // The path is relative to this effect; Renderer and MeshAnimator targets get their
            // controller component added if missing, while Light and ParticleSystem targets
            // without that component are left unchanged.
            var obj = transform.Find(target.path);
            switch (target.type) {
                case ColorTargetType.Renderer: {
                        if (!obj.TryGetComponent<RendererController>(out var controller))
                        {
                            controller = obj.gameObject.AddComponent<RendererController>();
                        }
                        // Keeps the existing alpha so a skin colour changes only RGB, not
                        // transparency.
                        color.a = controller.color.a;
                        controller.color = color;
                        break;
                    }
                case ColorTargetType.MeshAnimator: {
                        if (!obj.TryGetComponent<RendererAnimator>(out var anim))
                        {
                            anim = obj.gameObject.AddComponent<RendererAnimator>();
                        }
                        // Replaces one colour key of the animator's gradient by index; its alpha
                        // keys are kept.
                        anim.gradient = modifyGradient(anim.gradient, target.index, color);
                        break;
                    }
                case ColorTargetType.Light: {
                        var light = obj.GetComponent<Light>();
                        if (light) {
                            color.a = light.color.a;
                            light.color = color;
                        }
                        break;
                    }
                case ColorTargetType.ParticleSystem: {
                        var ps = obj.GetComponent<ParticleSystem>();
                        if (ps) {
                            switch (target.particleType) {
                                case ParticleColorTarget.StartColor: {
                                        // Particle module structs write through to their system,
                                        // so assigning a property on this local copy changes the
                                        // particle system.
                                        var module = ps.main;
                                        module.startColor = modifyMinMaxGradient(module.startColor, target.index, color);
                                        break;
                                    }
                                case ParticleColorTarget.ColorOverLifetime: {
                                        var module = ps.colorOverLifetime;
                                        module.color = modifyMinMaxGradient(module.color, target.index, color);
                                        break;
                                    }
                                case ParticleColorTarget.ColorBySpeed: {
                                        var module = ps.colorBySpeed;
                                        module.color = modifyMinMaxGradient(module.color, target.index, color);
                                        break;
                                    }
                                case ParticleColorTarget.TrailColorOverLifetime: {
                                        var module = ps.trails;
                                        module.colorOverLifetime = modifyMinMaxGradient(module.colorOverLifetime, target.index, color);
                                        break;
                                    }
                                case ParticleColorTarget.ColorOverTrail: {
                                        var module = ps.trails;
                                        module.colorOverTrail = modifyMinMaxGradient(module.colorOverTrail, target.index, color);
                                        break;
                                    }
                                default:
                                    break;
                            }
                        }
                        break;
                    }
                default:
                    break;
            }
        }

        #region Unity

        private void OnEnable()
        {
            // Keeps the Animator disabled from enable onward, so only the manual step in update
            // advances it.
            if (_animator)
            {
                _animator.enabled = false; //just to be safe
            }

            if (isTestMode())
            {
                var builtin = GetComponent<BuiltinEffect>();
                if (builtin) {
                    var targets = builtin.colorTargets;
                    for (int i = 0; i < targets.Length; i++) {
                        foreach (var target in targets[i].targets) {
                            modifyColorTarget(target, getTestColor());
                        }
                    }
                }

                _time = 0;
                _state = EffectState.None;
            }
        }

        private void Start()
        {
            //Mainly for particle tests
            if (isTestMode())
            {
                _time = 0;
                _duration = GetComponent<BuiltinEffect>()?.duration ?? 0;
            }
        }

        private void Update()
        {
            if (isTestMode())
            {
                update(Time.deltaTime);
            }
        }

        protected bool isTestMode() => false;

        protected Color getTestColor() => Color.white;

        #endregion

        #region particle update

        private void updatePersistentAnim()
        {
            // Losing the source or visibility moves Started to Dormant and stops emission;
            // regaining both moves Dormant back to Started and restarts emission. Paused and
            // Stopped states are left alone, so visibility changes do not undo end().
            if (!sourceTransform || !_visible)
            {
                if (_state == EffectState.Started)
                {
                    _state = EffectState.Dormant;
                    stopParticles();
                }
            }
            else
            {
                if (_state == EffectState.Dormant)
                {
                    _state = EffectState.Started;
                    replayParticles();
                }
            }
        }

        private void checkFinished()
        {
            if (_isPersistent)
            {
                if (_state == EffectState.Stopped)
                {
                    // Finishing waits until every system has stopped, that is, its last particles
                    // have died; an effect with no particle systems finishes on the first update
                    // after end().
                    bool finished = true;
                    foreach (ParticleSystem system in particleSystems)
                    {
                        if (!system.isStopped)
                        {
                            finished = false;
                            break;
                        }
                    }
                    if (finished)
                    {
                        finish();
                    }
                }
            }
            else
            {
                // For duration 1.0 and 0.5 s frames, _time reads 0.5, 1.0, then 1.5 at the check,
                // so the third update finishes; a paused or stopped effect is never finished by
                // time.
                if (_state == EffectState.Started && _duration > 0 && _time > _duration)
                {
                    finish();
                }
            }
        }

        /// <summary>
        /// Stops emission on each system and its children; live particles keep simulating until
        /// they die, which checkFinished waits for.
        /// </summary>
        private void stopParticles()
        {
            foreach (ParticleSystem system in particleSystems)
            {
                if (system.isEmitting)
                {
                    system.Stop(true, ParticleSystemStopBehavior.StopEmitting);
                }
            }
        }

        /// <summary>
        /// Play(true) restarts every system that is not emitting, together with its children.
        /// </summary>
        private void replayParticles()
        {
            foreach (ParticleSystem system in particleSystems)
            {
                if (!system.isEmitting)
                {
                    system.Play(true);
                }
            }
        }

        /// <summary>
        /// Pause(true) freezes each system and its children in place; Play in unpauseParticles
        /// resumes them from there.
        /// </summary>
        private void pauseParticles()
        {
            foreach (ParticleSystem system in particleSystems)
            {
                if (!system.isPaused)
                {
                    system.Pause(true);
                }
            }
        }

        private void unpauseParticles()
        {
            foreach (ParticleSystem system in particleSystems)
            {
                if (system.isPaused)
                {
                    system.Play(true);
                }
            }
        }

        #endregion

        #region Gradient Helpers

        /// <summary>
        /// Builds a new MinMaxGradient in the input's mode and writes the colour into the field
        /// that mode uses; the other colour or gradient of a two-part mode is kept. For TwoColors, index 0 sets the min colour and any other index the max;
        /// for TwoGradients the index counts through the min gradient's colour keys, then the
        /// max's, so with 3 min keys index 4 sets key 1 of the max gradient.
        /// </summary>
        private static ParticleSystem.MinMaxGradient modifyMinMaxGradient(ParticleSystem.MinMaxGradient input, int index, Color color) {
            ParticleSystem.MinMaxGradient newGradient = new ParticleSystem.MinMaxGradient {
                mode = input.mode
            };

            switch (input.mode) {
                case ParticleSystemGradientMode.Color: {
                        // Keeps the original alpha, as the other colour paths do.
                        color.a = input.color.a;
                        newGradient.color = color;
                        break;
                    }
                case ParticleSystemGradientMode.TwoColors: {
                        newGradient.colorMin = input.colorMin;
                        newGradient.colorMax = input.colorMax;
                        if (index == 0) {
                            color.a = input.colorMin.a;
                            newGradient.colorMin = color;
                        } else {
                            color.a = input.colorMax.a;
                            newGradient.colorMax = color;
                        }
                        break;
                    }
                case ParticleSystemGradientMode.Gradient:
                case ParticleSystemGradientMode.RandomColor: {
                        newGradient.gradient = modifyGradient(input.gradient, index, color);
                        break;
                    }
                case ParticleSystemGradientMode.TwoGradients: {
                        newGradient.gradientMin = input.gradientMin;
                        newGradient.gradientMax = input.gradientMax;
                        var numKeysMin = input.gradientMin.colorKeys.Length;
                        if (index < numKeysMin) {
                            newGradient.gradientMin = modifyGradient(input.gradientMin, index, color);
                        } else {
                            newGradient.gradientMax = modifyGradient(input.gradientMax, index - numKeysMin, color);
                        }
                        break;
                    }
                default:
                    break;
            }

            return newGradient;
        }

        /// <summary>
        /// Copies both key arrays so the input gradient is left untouched, changes the colour of
        /// one key while keeping its time, and returns a new Gradient with the same mode, colour
        /// space and alpha keys; an index past the last colour key throws.
        /// </summary>
        private static Gradient modifyGradient(Gradient input, int index, Color color) {
            var newKeys = input.colorKeys.ToArray();
            var key = newKeys[index];
            key.color = color;
            newKeys[index] = key;

            return new Gradient {
                mode = input.mode,
                colorSpace = input.colorSpace,
                alphaKeys = input.alphaKeys.ToArray(),
                colorKeys = newKeys
            };
        }
        #endregion
    }
}
