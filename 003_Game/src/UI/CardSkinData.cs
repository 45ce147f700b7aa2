/*
 * How a card looks: its skin's id and name, the keys of its name, subname, image and
 * description, its illustrator, and the animations and sounds its skin plays, by key and name.
 */
using System.Collections.Generic;
using System.Linq;
using Game;

namespace UI
{
    public class CardSkinData : ISkin
    {
        public int id;
        public int skinId { get; set; }
        public string illustrator;
        public string skinName;
        public string nameKey;
        public string subnameKey;
        public string imagePathKey;
        public string descKey;

        public SkinAnimationRef[] getAllAnimRefs() => animRefs.ToArray();
        public SkinAnimationRef getAnimRef(string key) => animRefs.FirstOrDefault(a => a.key == key);
        public void addAnimRef(SkinAnimationRef animRef) => animRefs.Add(animRef);
        public int removeAnimRef(string key) => animRefs.RemoveAll(a => a.key == key);
        public SkinSoundRef[] getAllSoundRefs() => soundRefs.ToArray();
        public void addSoundRef(SkinSoundRef soundRef) => soundRefs.Add(soundRef);

        readonly List<SkinAnimationRef> animRefs = new List<SkinAnimationRef>();
        readonly List<SkinSoundRef> soundRefs = new List<SkinSoundRef>();
    }

    /// <summary>
    /// A sound a skin plays, by the name of the sound.
    /// </summary>
    public class SkinSoundRef
    {
        public string name;
    }

    /// <summary>
    /// An animation that stays on a card while it lasts, with the colours given to it.
    /// </summary>
    public class PersistentAnimationRef
    {
        public PersistentAnimationRef(TouhouCardEngine.DefineReference animRef)
        {
            this.animRef = animRef;
        }
        public TouhouCardEngine.DefineReference animRef;
        public List<Game.Animations.ColorModifyData> colorModifies = new List<Game.Animations.ColorModifyData>();
    }
}
