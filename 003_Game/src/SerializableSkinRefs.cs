/*
 * A card skin's animation and sound references, and a buff's skin, in MessagePack form.
 */
using MessagePack;
using System;
using System.Collections.Generic;
using System.Linq;
using TouhouCardEngine;
using UI;

namespace Game
{
    /// <summary>
    /// Integer keys are positions in the MessagePack array, so existing keys keep their numbers.
    /// </summary>
    [Serializable]
    [MessagePackObject(keyAsPropertyName: false)]
    public class SerializableSkinAnimationRef
    {
        [Key(0)]
        public string key;
        [Key(1)]
        public DefineReference animRef;
        [Key(2)]
        public SkinPositionType sourcePosition;
        [Key(3)]
        public string sourcePositionVarName;
        [Key(4)]
        public SkinPositionType targetPosition;
        [Key(5)]
        public string targetPositionVarName;
        [Key(6)]
        public float blockSameTime;
        /// <summary>
        /// Can be null when read; toRef then gives an empty list.
        /// </summary>
        [Key(7)]
        public SerializableColorModifyData[] colorModifies;

        public SerializableSkinAnimationRef()
        {
        }
        public SerializableSkinAnimationRef(SkinAnimationRef animRef)
        {
            key = animRef.key;
            this.animRef = animRef.animRef;
            sourcePosition = animRef.sourcePosition;
            sourcePositionVarName = animRef.sourcePositionVarName;
            targetPosition = animRef.targetPosition;
            targetPositionVarName = animRef.targetPositionVarName;
            blockSameTime = animRef.blockSameTime;
            // Each color modify is converted through SerializableColorModifyData. Select throws if
            // the ref's colorModifies is null.
            colorModifies = animRef.colorModifies.Select(m => new SerializableColorModifyData(m)).ToArray();
        }

        /// <summary>
        /// References are ordered by their keys.
        /// </summary>
        public int CompareTo(SerializableSkinAnimationRef other, IComparer<string> comparer) => comparer.Compare(key, other.key);

        public SkinAnimationRef toRef()
        {
            // The key and animRef go through the constructor, and the positions, variable names,
            // block time and color modifies are set after it.
            return new SkinAnimationRef(key, animRef)
            {
                sourcePosition = sourcePosition,
                sourcePositionVarName = sourcePositionVarName,
                targetPosition = targetPosition,
                targetPositionVarName = targetPositionVarName,
                blockSameTime = blockSameTime,
                colorModifies = colorModifies?.Select(m => m.deserialize()).ToList() ?? new List<Animations.ColorModifyData>(),
            };
        }
    }

    [Serializable]
    [MessagePackObject(keyAsPropertyName: false)]
    public class SerializableSkinSoundRef
    {
        /// <summary>
        /// The name is the only part of a SkinSoundRef that is kept.
        /// </summary>
        [Key(0)]
        public string name;

        public SerializableSkinSoundRef()
        {
        }
        public SerializableSkinSoundRef(SkinSoundRef soundRef)
        {
            name = soundRef.name;
        }

        /// <summary>
        /// A new SkinSoundRef gets only the stored name.
        /// </summary>
        public SkinSoundRef toRef() => new SkinSoundRef { name = name };
    }

    [Serializable]
    [MessagePackObject(keyAsPropertyName: false)]
    public class SerializableBuffSkin
    {
        /// <summary>
        /// The buff id and both keys are copied in each direction, and nothing else of a BuffSkin
        /// is kept.
        /// </summary>
        [Key(0)]
        public int buffId;
        [Key(1)]
        public string nameKey;
        [Key(2)]
        public string descKey;

        public SerializableBuffSkin()
        {
        }
        public SerializableBuffSkin(BuffSkin skin)
        {
            buffId = skin.buffId;
            nameKey = skin.nameKey;
            descKey = skin.descKey;
        }

        public BuffSkin toSkin() => new BuffSkin { buffId = buffId, nameKey = nameKey, descKey = descKey };
    }
}
