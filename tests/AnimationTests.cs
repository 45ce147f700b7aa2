using System.Linq;
using System.Reflection;
using Game.Animations;
using Game.BattleTable;
using UnityEngine;
using Xunit;

namespace Tests
{
    /// <summary>
    /// The table's effects played over their frames, with the host's part done as a scene and its frames would.
    /// </summary>
    public class AnimationTests
    {
        /// <summary>
        /// Sets a field that a scene would fill in.
        /// </summary>
        static void setSerializedField(object obj, string name, object value)
        {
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
        static Transform at(float x, float y, float z)
        {
            var transform = new GameObject().transform;
            transform.position = new Vector3(x, y, z);
            return transform;
        }

        [Fact]
        public void vectorEffectGoesFromSourceToTargetOverItsFramesAndAsksForItsSound()
        {
            var table = new GameObject("table").AddComponent<BattleTableManager>();
            table.setCardTransform(1, at(0, 0, 0));
            table.setCardTransform(2, at(0, 0, 4));
            var prefabObject = new GameObject("vector");
            var prefab = prefabObject.AddComponent<VectorEffect>();
            setSerializedField(prefab, "_scaleByDistance", true);
            setSerializedField(prefab, "_scaleFactors", Vector3.one);
            setSerializedField(prefab, "_playSoundOnStart", true);
            prefabObject.AddComponent<TableSEPlayer>().clip = new AudioClip { name = "hit" };
            var anim = new TableEffectAnim(new UnityAnimationDefine(1, "vector") { prefab = prefab, duration = 1 }, 1, 2);

            Time.deltaTime = 0.25f;
            var frames = anim.update(table);
            int count = 0;
            while (frames.MoveNext())
                count++;
            Assert.Equal(5, count);
            Assert.True(anim.effect.isFinished());
            Assert.NotSame(prefab, anim.effect);
            Assert.Equal(new Vector3(0, 0, 1), anim.effect.transform.forward);
            Assert.Equal(4, anim.effect.transform.localScale.z);
            Assert.Equal("hit", anim.effect.GetComponent<TableSEPlayer>().playedClips.Single().name);
        }

        [Fact]
        public void laserReachesItsTargetAndDissolvesAtTheEnd()
        {
            var laserObject = new GameObject("laser");
            var particles = laserObject.AddComponent<ParticleSystem>();
            laserObject.AddComponent<ParticleSystemRenderer>();
            var laser = laserObject.AddComponent<ToonLaser>();
            laser.hitEffect = new GameObject("hit");
            var hit = laser.hitEffect.AddComponent<ParticleSystem>();
            laser.flashEffect = new GameObject("flash");
            laser.flashEffect.AddComponent<ParticleSystem>();
            laserObject.SendMessage("Awake");

            laser.SetStartPoint(new Vector3(0, 0, 0));
            laser.SetEndPoint(new Vector3(0, 0, 6));
            Assert.Equal(3, particles.particles.Length);
            Assert.Equal(new Vector3(0, 0, 4), particles.particles[2].position);
            Assert.Equal(new Vector3(0, 0, 6), laser.hitEffect.transform.position);
            Assert.True(hit.isPlaying);

            laser.DisablePrepare();
            Time.deltaTime = 0.1f;
            laserObject.SendMessage("Update");
            laserObject.SendMessage("Update");
            Assert.False(hit.isPlaying);
            Assert.Equal(1f, (float)laserObject.GetComponent<ParticleSystemRenderer>().material.values["_Dissolve"], 3);
        }
    }
}
