using System.Linq;
using System.Reflection;
using Game.Animations;
using Game.BattleTable;
using TouhouHeartstone;
using UI;
using UnityEngine;
using Xunit;

namespace Tests
{
    /// <summary>
    /// The table's effects played over their frames, with the host's part done as a scene and its frames would.
    /// </summary>
    [Collection("frames")]
    public class AnimationTests
    {
        /// <summary>
        /// Sets a field that a scene would fill in.
        /// </summary>
        static void setSerializedField(object obj, string name, object value)
        {
            // Walks from the object's own type up through its base types, because GetField with
            // NonPublic finds private fields only on the type it is asked about. The first type
            // that has the name wins; if none has it, nothing is set and no error is raised.
            for (var type = obj.GetType(); type != null; type = type.BaseType)
            {
                var field = type.GetField(name, BindingFlags.Instance | BindingFlags.NonPublic | BindingFlags.Public);
                if (field != null)
                {
                    field.SetValue(obj, value);
                    return;
                }
            }
        }
        /// <summary>
        /// Gives a fresh GameObject's transform placed at the given world position, used as a
        /// card's place on the table.
        /// </summary>
        static Transform at(float x, float y, float z)
        {
            var transform = new GameObject().transform;
            transform.position = new Vector3(x, y, z);
            return transform;
        }

        /// <summary>
        /// A vector effect that stretches with the distance it covers and plays its sound when it starts.
        /// </summary>
        static VectorEffect vectorEffectPrefab()
        {
            // The names must match a field of VectorEffect or of one of its base types exactly,
            // since setSerializedField skips a name it cannot find; scale factors of one make the
            // stretch equal the distance itself.
            var prefabObject = new GameObject("vector");
            var prefab = prefabObject.AddComponent<VectorEffect>();
            setSerializedField(prefab, "_scaleByDistance", true);
            setSerializedField(prefab, "_scaleFactors", Vector3.one);
            setSerializedField(prefab, "_playSoundOnStart", true);
            // The sound player sits on the same object, so the copy made from the prefab carries
            // it along with its clip named hit.
            prefabObject.AddComponent<TableSEPlayer>().clip = new AudioClip { name = "hit" };
            return prefab;
        }
        /// <summary>
        /// Runs the animation a frame at a time as the host runs a coroutine, going into the ones it yields.
        /// </summary>
        static void play(TableAnimation anim, BattleTableManager table)
        {
            // Each frame advances a quarter second, and the stack holds the chain of running
            // coroutines with the deepest on top.
            Time.deltaTime = 0.25f;
            var running = new System.Collections.Generic.Stack<System.Collections.IEnumerator>();
            running.Push(anim.update(table));
            while (running.Count > 0)
            {
                // A finished enumerator is popped so that the one which yielded it resumes on the
                // next pass. A yielded enumerator is pushed and run to its end first, as the host
                // does with a yielded coroutine. Any other yielded value just passes as a frame.
                if (!running.Peek().MoveNext())
                    running.Pop();
                else if (running.Peek().Current is System.Collections.IEnumerator nested)
                    running.Push(nested);
            }
        }

        /// <summary>
        /// Card 1 sits at the origin and card 2 four units along z. The anim is stepped here
        /// without play, so only its outer enumerator is counted: with a duration of 1 and frames
        /// of 0.25 the test expects five yields before it ends.
        /// </summary>
        [Fact]
        public void vectorEffectGoesFromSourceToTargetOverItsFramesAndAsksForItsSound()
        {
            var table = new GameObject("table").AddComponent<BattleTableManager>();
            table.setCardTransform(1, at(0, 0, 0));
            table.setCardTransform(2, at(0, 0, 4));
            var prefab = vectorEffectPrefab();
            var anim = new TableEffectAnim(new UnityAnimationDefine(1, "vector") { prefab = prefab, duration = 1 }, 1, 2);

            Time.deltaTime = 0.25f;
            var frames = anim.update(table);
            int count = 0;
            while (frames.MoveNext())
                count++;
            Assert.Equal(5, count);
            Assert.True(anim.effect.isFinished());
            // The effect is a new object made from the prefab, not the prefab itself.
            Assert.NotSame(prefab, anim.effect);
            // From (0,0,0) to (0,0,4) the effect points along +z, and with scale factors of one
            // its z scale equals the distance 4; only the copy's sound player is checked, and it
            // records exactly one clip.
            Assert.Equal(new Vector3(0, 0, 1), anim.effect.transform.forward);
            Assert.Equal(4, anim.effect.transform.localScale.z);
            Assert.Equal("hit", anim.effect.GetComponent<TableSEPlayer>().playedClips.Single().name);
        }

        /// <summary>
        /// createEffect is given null, and the copy keeps the prefab's facing of +x; the x and z
        /// checks allow three decimal places for rounding.
        /// </summary>
        [Fact]
        public void anEffectFacesAsItsPrefabAndARecolouredParticleKeepsItsOtherColour()
        {
            var prefab = vectorEffectPrefab();
            prefab.transform.forward = new Vector3(1, 0, 0);
            var effect = new UnityAnimationDefine(1, "vector") { prefab = prefab }.createEffect(null);
            Assert.Equal(1, effect.transform.forward.x, 3);
            Assert.Equal(0, effect.transform.forward.z, 3);

            var particles = new GameObject("particles").AddComponent<ParticleSystem>();
            particles.transform.parent = effect.transform;
            // The child's name is the path the colour target uses from the effect's root. With a
            // two-colour start colour, index 0 picks colorMin, so only it turns green while
            // colorMax stays red.
            particles.main.startColor = new ParticleSystem.MinMaxGradient { mode = ParticleSystemGradientMode.TwoColors, colorMin = Color.white, colorMax = Color.red };
            effect.modifyColorTarget(new ColorTarget { path = "particles", type = ColorTargetType.ParticleSystem, particleType = ParticleColorTarget.StartColor, index = 0 }, Color.green);
            Assert.Equal(Color.green, particles.main.startColor.colorMin);
            Assert.Equal(Color.red, particles.main.startColor.colorMax);
        }

        /// <summary>
        /// The effect-trigger event records the caster as the card whose effect runs, and the
        /// damage event is the one that hit the target. The skin reference takes its source from
        /// the effect's card (SelfCard) and its target from the event's target cards.
        /// </summary>
        [Fact]
        public async System.Threading.Tasks.Task skinAnimationOfAnEventGoesFromTheEffectsCardToTheEventsCard()
        {
            var game = await TestCards.startGame(1, TestCards.deck(TestCards.Servant, 5), TestCards.deck(TestCards.Servant, 5));
            var caster = game.players[0].getMaster();
            var target = game.players[1].getMaster();
            var effectArg = new TouhouCardEngine.EventArg(game, game.getEventDefine<EffectTriggerEventDefine>());
            effectArg.setVar(EffectTriggerEventDefine.VAR_CARD, caster);
            var damage = await target.damage(game, caster, 1);
            var table = new GameObject("table").AddComponent<BattleTableManager>();
            table.setCardTransform(caster.id, at(0, 0, 0));
            table.setCardTransform(target.id, at(4, 0, 0));
            var animRef = new SkinAnimationRef("AnimRef0_1", new TouhouCardEngine.DefineReference(0, 1)) { sourcePosition = SkinPositionType.SelfCard, targetPosition = SkinPositionType.TargetCards };
            var define = new UnityAnimationDefine(1, "vector") { prefab = vectorEffectPrefab(), duration = 1, type = AnimationType.Targeted };
            var anim = new EventEffectAnim(define, damage, effectArg, animRef);

            // play goes into nested coroutines, so the whole effect runs; with the caster at the
            // origin and the target at x 4, the effect points along +x.
            play(anim, table);
            Assert.Equal(caster.id, anim.sourceCardId);
            Assert.Equal(target.id, anim.targetCardId);
            Assert.Equal(new Vector3(1, 0, 0), anim.effect.transform.forward);
            Assert.True(anim.effect.isFinished());
        }

        [Fact]
        public void laserReachesItsTargetAndDissolvesAtTheEnd()
        {
            // The laser object is switched off while its particle system, renderer and hit and
            // flash effects are put in place, and switched on only once they are all there.
            var laserObject = new GameObject("laser");
            laserObject.SetActive(false);
            var particles = laserObject.AddComponent<ParticleSystem>();
            laserObject.AddComponent<ParticleSystemRenderer>();
            var laser = laserObject.AddComponent<ToonLaser>();
            laser.hitEffect = new GameObject("hit");
            var hit = laser.hitEffect.AddComponent<ParticleSystem>();
            laser.flashEffect = new GameObject("flash");
            laser.flashEffect.AddComponent<ParticleSystem>();
            laserObject.SetActive(true);

            // A beam from the origin to z 6: the test expects three beam particles with the last
            // at z 4, and the hit effect moved to the end point and playing.
            laser.SetStartPoint(new Vector3(0, 0, 0));
            laser.SetEndPoint(new Vector3(0, 0, 6));
            Assert.Equal(3, particles.particles.Length);
            Assert.Equal(new Vector3(0, 0, 4), particles.particles[2].position);
            Assert.Equal(new Vector3(0, 0, 6), laser.hitEffect.transform.position);
            Assert.True(hit.isPlaying);

            // After DisablePrepare, two Update calls of 0.1 seconds each, sent as the host sends
            // them every frame, stop the hit effect and bring the renderer material's _Dissolve
            // value to 1, checked to three decimal places.
            laser.DisablePrepare();
            Time.deltaTime = 0.1f;
            laserObject.SendMessage("Update");
            laserObject.SendMessage("Update");
            Assert.False(hit.isPlaying);
            Assert.Equal(1f, (float)laserObject.GetComponent<ParticleSystemRenderer>().material.values["_Dissolve"], 3);
        }
    }
}
