/*
 * Holds a card pool's descriptive data (id, name and image keys, version, edit time, dependencies
 * and translations) for MessagePack storage, copied from a CardPoolInfo and back. texturesDir and
 * soundsDir pass through both conversions but carry IgnoreMember, so after a MessagePack round
 * trip they are null unless set again.
 */
using MongoDB.Bson.Serialization.Attributes;
using MessagePack;
using System;
using System.Collections.Generic;
using Controllers;
using TouhouCardEngine;
namespace Game
{
    [Serializable]
    [MessagePackObject(keyAsPropertyName: false)]
    public class SerializableCardPoolInfo
    {
        /// <summary>
        /// Members are matched by integer key when stored, so the key numbers must stay fixed for
        /// saved data to load.
        /// </summary>
        [Key(0)]
        public int versionNumber;
        [Key(1)]
        public long cardPoolId;
        [Key(2)]
        public int editTime;
        [Key(3)]
        public string cardPoolName;
        [Key(4)]
        public string imageResPath;
        [Key(5)]
        public CardPoolReference[] dependencyRefs;
        [Key(6)]
        public List<SerializableLocalizedString> localizedStrings;
        [Key(7)]
        public List<SerializableLocalizedResource> localizedResources;
        
        [IgnoreMember]
        public string texturesDir;
        [IgnoreMember]
        public string soundsDir;
        
        public SerializableCardPoolInfo()
        {

        }
        public SerializableCardPoolInfo(CardPoolInfo info)
        {
            cardPoolId = info.cardPoolId;
            // cardPoolNameKey and imageResPathKey are stored under the shorter names cardPoolName
            // and imageResPath.
            cardPoolName = info.cardPoolNameKey;
            imageResPath = info.imageResPathKey;
            versionNumber = info.versionNumber;
            editTime = info.editTime;
            // Both objects then hold the same array instance.
            dependencyRefs = info.dependencyRefs;
            texturesDir = info.texturesDir;
            soundsDir = info.soundsDir;

            // Each translation entry is wrapped in its serializable form.
            localizedStrings = info.localizedStrings.ConvertAll(r => new SerializableLocalizedString(r));
            // Sorting by base text with GBStringComparer keeps the saved order the same for the
            // same set of strings.
            localizedStrings?.Sort((a, b) => GBStringComparer.Default.Compare(a.value, b.value));
            localizedResources = info.localizedResources.ConvertAll(r => new SerializableLocalizedResource(r));
            localizedResources?.Sort((a, b) => GBStringComparer.Default.Compare(a.value, b.value));
        }

        /// <summary>
        /// Null translation lists from stored data become empty lists; dependencyRefs is handed
        /// over as the same array.
        /// </summary>
        public CardPoolInfo toInfo()
        {
            return new CardPoolInfo
            {
                cardPoolId = cardPoolId,
                cardPoolNameKey = cardPoolName,
                imageResPathKey = imageResPath,
                versionNumber = versionNumber,
                editTime = editTime,
                dependencyRefs = dependencyRefs,
                texturesDir = texturesDir,
                soundsDir = soundsDir,
                localizedStrings = localizedStrings?.ConvertAll(s => s.deserialize()) ?? new List<LocalizedString>(),
                localizedResources = localizedResources?.ConvertAll(s => s.deserialize()) ?? new List<LocalizedResource>(),
            };
        }
    }
}
