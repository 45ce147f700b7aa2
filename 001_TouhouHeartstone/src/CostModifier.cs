/*
 * Integer modifier bound to the DEFINE.COST property. Both constructors forward to the base, and
 * Clone copies the value, isSet and relatedPropName into a new instance.
 */
using TouhouCardEngine;

namespace TouhouHeartstone
{
    public class CostModifier : IntPropModifier
    {
        public CostModifier(int value) :
            base(DEFINE.COST, value)
        {
        }

        public CostModifier(int value, bool isSet) :
            base(DEFINE.COST, value, isSet)
        {
        }

        public override PropModifier Clone()
        {
            return new CostModifier(defaultValue, isSet) { relatedPropName = relatedPropName };
        }
    }
}
