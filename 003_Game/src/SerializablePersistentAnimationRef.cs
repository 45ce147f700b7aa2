/*
 * Stores a persistent animation reference with its color modifications as an array for
 * MessagePack. A null array stays null on save and becomes an empty list on load, so the rebuilt
 * reference gets a non-null list from toRef.
 */
using MessagePack;
using System;
using System.Collections.Generic;
using System.Linq;
using UI;

namespace Game
{
    [Serializable]
    [MessagePackObject(keyAsPropertyName: false)]
    public class SerializablePersistentAnimationRef
    {
        [Key(0)]
        public TouhouCardEngine.DefineReference animRef;
        [Key(1)]
        public SerializableColorModifyData[] colorModifies;
        
        public SerializablePersistentAnimationRef()
        {
        }

        public SerializablePersistentAnimationRef(PersistentAnimationRef animRef)
        {
            this.animRef = animRef.animRef;
            colorModifies = animRef.colorModifies?.Select(d => new SerializableColorModifyData(d)).ToArray();
        }

        public PersistentAnimationRef toRef()
        {
            PersistentAnimationRef animRef = new PersistentAnimationRef(this.animRef);
            animRef.colorModifies = colorModifies?.Select(d => d.deserialize()).ToList() ?? new List<Game.Animations.ColorModifyData>();
            return animRef;
        }
    }
}
