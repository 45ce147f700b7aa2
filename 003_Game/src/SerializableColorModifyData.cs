/*
 * Mirrors a ColorModifyData field by field for MessagePack: an animation reference, a target index
 * and the r, g and b components. Saving and loading copy the same five values, so a round trip
 * returns them unchanged.
 */
using MessagePack;
using System;
using Game.Animations;
using TouhouCardEngine;

namespace Game
{
    [Serializable]
    [MessagePackObject(keyAsPropertyName: false)]
    public class SerializableColorModifyData
    {
        [Key(0)]
        public DefineReference animationRef;
        [Key(1)]
        public int targetIndex;

        [Key(2)]
        public float r;
        [Key(3)]
        public float g;
        [Key(4)]
        public float b;
        

        public SerializableColorModifyData()
        {
        }

        public SerializableColorModifyData(ColorModifyData colorModify)
        {
            animationRef = colorModify.animationRef;
            targetIndex = colorModify.targetIndex;
            r = colorModify.r;
            g = colorModify.g;
            b = colorModify.b;
        }

        public ColorModifyData deserialize()
        {
            return new ColorModifyData
            {
                animationRef = animationRef,
                targetIndex = targetIndex,
                r = r,
                g = g,
                b = b,
            };
        }
    }
}
