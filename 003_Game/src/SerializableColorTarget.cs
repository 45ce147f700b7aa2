/*
 * Stores a ColorTarget for MessagePack with its two enum fields as ints and casts them back on
 * load. Such a cast does not check the value, so an int with no matching member comes back as that
 * raw enum value.
 */
using MessagePack;
using System;
using Game.Animations;

namespace Game
{
    [Serializable]
    [MessagePackObject(keyAsPropertyName: false)]
    public class SerializableColorTarget
    {
        [Key(0)]
        public string path;
        [Key(1)]
        public int type;
        [Key(2)]
        public int particleType;
        [Key(3)]
        public int index;

        public SerializableColorTarget()
        {
        }
        public SerializableColorTarget(ColorTarget colorTarget)
        {
            type = (int)colorTarget.type;
            particleType = (int) colorTarget.particleType;
            index = colorTarget.index;
            path = colorTarget.path;
        }

        public ColorTarget deserialize()
        {
            return new ColorTarget
            {
                type = (ColorTargetType)type,
                particleType = (ParticleColorTarget)particleType,
                index = index,
                path = path,
            };
        }
    }
}
