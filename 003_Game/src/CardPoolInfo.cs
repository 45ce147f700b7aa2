/*
 * What describes a card pool apart from its cards: its id, the keys of its name and image, its
 * version and edit time, the pools it rests on, where its textures and sounds lie, and its texts
 * and resources with their translations.
 */
using System.Collections.Generic;
using TouhouCardEngine;

namespace Game
{
    public class CardPoolInfo
    {
        public long cardPoolId;
        public string cardPoolNameKey;
        public string imageResPathKey;
        public int versionNumber;
        public int editTime;
        public CardPoolReference[] dependencyRefs;
        public string texturesDir;
        public string soundsDir;
        public List<LocalizedString> localizedStrings = new List<LocalizedString>();
        public List<LocalizedResource> localizedResources = new List<LocalizedResource>();
    }
}
