/*
 * Modifies any named card property with an object value, either replacing it or, for integers,
 * adding to it. calcGeneric takes the current property and the supplied value and returns the
 * result. Clone and ToString read the stored default value and flags.
 */
using TouhouCardEngine;
using TouhouCardEngine.Interfaces;

namespace TouhouHeartstone
{
    public class CustomPropertyModifier : PropModifier<object>
    {
        public bool isSet;

        public CustomPropertyModifier(string propName, object value) :
            base()
        {
            propertyName = propName;
            defaultValue = value;
        }

        public CustomPropertyModifier(string propName, object value, bool isSet) :
            base()
        {
            propertyName = propName;
            defaultValue = value;
            this.isSet = isSet;
        }

        /// <summary>
        /// Non-set mode only adds ints: prop 3 with value 2 gives 5, and prop null with value 2
        /// gives 2. A non-int value or a non-int prop returns prop unchanged.
        /// </summary>
        public override object calcGeneric(IGame game, ICardData card, object prop, object value)
        {
            if (isSet)
            {
                prop = value;
            }
            else if (value is int add)
            {
                if (prop is int propValue)
                {
                    prop = propValue + add;
                }
                else if (prop == null)
                {
                    prop = add;
                }
            }
            return prop;
        }

        public override PropModifier Clone()
        {
            // ICloneable defaults such as arrays are passed through their own Clone() call, and
            // other values are passed as they are.
            return new CustomPropertyModifier(propertyName, defaultValue is System.ICloneable cloneable ? cloneable.Clone() : defaultValue, isSet)
            { relatedPropName = relatedPropName };
        }

        public override string ToString()
        {
            // With a related property name, the text shows that name in angle brackets instead of
            // the stored value.
            if (!string.IsNullOrEmpty(relatedPropName))
                return getPropName() + "=<" + relatedPropName + ">";
            var prop = defaultValue;
            return isSet ? $"{getPropName()}={prop}" : $"{getPropName()}+{prop}";
        }
    }
}
