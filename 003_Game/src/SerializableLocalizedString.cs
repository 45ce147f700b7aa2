/*
 * Stores a localized value as a base value plus a language-to-translation dictionary, shared by
 * localized strings and localized resources. Saving drops languages whose translation is null and
 * leaves the dictionary null when none remain; loading creates the object from the base value and
 * then sets each non-null translation.
 */
using MessagePack;
using System;
using System.Collections.Generic;
using System.Linq;
using TouhouHeartstone;

namespace Game
{
    [Serializable]
    [MessagePackObject(keyAsPropertyName: false)]
    [Union(0, typeof(SerializableLocalizedString))]
    [Union(1, typeof(SerializableLocalizedResource))]
    public abstract class SerializableLocalizedObject<T>
    {
        [Key(0)]
        public T value;
        
        [Key(1)]
        public Dictionary<string, T> dictionary;
        
        public SerializableLocalizedObject() { }
        public SerializableLocalizedObject(LocalizedObject<T> obj)
        {
            value = obj.value;
            // Pairs each language with its translation and keeps only pairs whose translation is
            // non-null.
            var langSet = obj.getAllLanguages()
                .Select(l => (l, obj.getTranslation(l)))
                .Where(p => p.Item2 != null);
            // For example, two languages where only one has a translation give a one-entry
            // dictionary; with no translations the dictionary stays null, which applyDeserialize
            // treats as nothing to set.
            if (langSet.Count() > 0)
            {
                dictionary = langSet.ToDictionary(p => p.l, p => p.Item2);
            }
        }
        protected void applyDeserialize(LocalizedObject<T> obj)
        {
            if (dictionary != null)
            {
                foreach (var val in dictionary)
                {
                    // Stored data can still hold null values, so those entries are skipped rather
                    // than set.
                    if (val.Value == null)
                    {
                        continue;
                    }
                    obj.setTranslation(val.Key, val.Value);
                }
            }
        }
    }

    [Serializable]
    [MessagePackObject(keyAsPropertyName: false)]
    public class SerializableLocalizedString : SerializableLocalizedObject<string>
    {
        public SerializableLocalizedString() { }
        public SerializableLocalizedString(LocalizedString str) : base(str) {}

        public LocalizedString deserialize()
        {
            LocalizedString str = new LocalizedString(value);
            applyDeserialize(str);
            return str;
        }
    }

    [Serializable]
    [MessagePackObject(keyAsPropertyName: false)]
    public class SerializableLocalizedResource : SerializableLocalizedObject<string>
    {
        public SerializableLocalizedResource() { }
        public SerializableLocalizedResource(LocalizedResource resource) : base(resource) {}

        public LocalizedResource deserialize()
        {
            LocalizedResource resource = new LocalizedResource(value);
            applyDeserialize(resource);
            return resource;
        }
    }
}
