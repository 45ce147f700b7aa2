/*
 * Texts and resource paths of a card pool in the pool's own language, with their translations.
 */
using System.Collections.Generic;
using System.Linq;

namespace Game
{
    /// <summary>
    /// A value in the card pool's own language, with its translations into other languages.
    /// </summary>
    public abstract class LocalizedObject<T>
    {
        protected LocalizedObject(T value)
        {
            this.value = value;
        }
        public T value;
        public string[] getAllLanguages() => translations.Keys.ToArray();
        /// <summary>
        /// The translation into the language; nothing where there is none.
        /// </summary>
        public T getTranslation(string language) => language != null && translations.TryGetValue(language, out var translation) ? translation : default;
        public void setTranslation(string language, T translation) => translations[language] = translation;
        readonly Dictionary<string, T> translations = new Dictionary<string, T>();
    }

    /// <summary>
    /// A text of a card pool and its translations.
    /// </summary>
    public class LocalizedString : LocalizedObject<string>
    {
        public LocalizedString(string value) : base(value)
        {
        }
    }

    /// <summary>
    /// The path of a resource of a card pool, such as an image, and the paths that other languages use instead.
    /// </summary>
    public class LocalizedResource : LocalizedObject<string>
    {
        public LocalizedResource(string value) : base(value)
        {
        }
    }
}
