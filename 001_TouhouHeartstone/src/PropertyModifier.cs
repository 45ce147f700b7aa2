/*
 * Modifies a card's string-array property by adding, removing or replacing entries. The strings to
 * apply are stored as defaultValue and are cloned when the modifier is cloned. TagModifier fixes
 * the property to the tag list and gives a readable text form.
 */
using System.Linq;
using TouhouCardEngine;
using TouhouCardEngine.Interfaces;

namespace TouhouHeartstone
{
    public class StringArrayModifier : PropModifier<string[]>
    {
        public enum ModifyType
        {
            add,
            remove,
            set,
        }

        public ModifyType modifyType;

        public StringArrayModifier(string propertyName, ModifyType modifyType,params string[] stringArray)
        {
            this.propertyName = propertyName;
            this.modifyType = modifyType;
            this.defaultValue = stringArray;
        }
        /// <summary>
        /// Example with prop {a,b} and value {b,c}: add gives {a,b,c}, since Union keeps first-seen
        /// order and drops duplicates; remove gives {a}; set gives {b,c}. With a null prop, add
        /// returns value itself and remove returns an empty array.
        /// </summary>
        public override string[] calcGeneric(IGame game, ICardData card, string[] prop, string[] value)
        {
            switch (modifyType)
            {
                case ModifyType.add:
                    return prop == null ? value : prop.Union(value).ToArray();
                case ModifyType.remove:
                    return prop == null ? new string[0] : prop.Except(value).ToArray();
                case ModifyType.set:
                    return value;
            }
            // Reached only for a ModifyType outside the three named values, which leaves the
            // property unchanged.
            return prop;
        }
        public override PropModifier Clone()
        {
            // relatedPropName is copied so the clone stays linked to the same related property.
            return new StringArrayModifier(this.propertyName, this.modifyType, CollectionHelper.Clone(this.defaultValue)) { relatedPropName=this.relatedPropName};
        }
    }
    public class TagModifier : StringArrayModifier
    {
        public TagModifier(ModifyType modifyType, params string[] keywords) : base(DEFINE.TAGS, modifyType, keywords)
        {
        }
        /// <summary>
        /// Example: add with {"a","b"} gives "tags + a,b", and an empty array gives "tags + empty".
        /// </summary>
        public override string ToString()
        {
            var tags = this.defaultValue;
            switch (this.modifyType)
            {
                case ModifyType.add:
                    return "tags + " + (tags.Length > 0 ? string.Join(",", tags) : "empty");
                case ModifyType.remove:
                    return "tags - " + (tags.Length > 0 ? string.Join(",", tags) : "empty");
                case ModifyType.set:
                    return "tags = " + (tags.Length > 0 ? string.Join(",", tags) : "empty");
            }
            return base.ToString();
        }
        public override PropModifier Clone()
        {
            // Overridden so that a clone stays a TagModifier rather than becoming a plain
            // StringArrayModifier.
            return new TagModifier(modifyType, CollectionHelper.Clone(this.defaultValue)) { relatedPropName = this.relatedPropName };
        }
    }
}
