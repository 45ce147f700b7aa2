/*
 * Integer modifier for the DEFINE.DAMAGE_REDUCE property. The constructors forward the value and
 * optional isSet to the base, and Clone builds an equal instance that carries over
 * relatedPropName.
 */
using TouhouCardEngine;
using TouhouCardEngine.Interfaces;

namespace TouhouHeartstone
{
    public class DamageReduceModifier : IntPropModifier
    {
        public DamageReduceModifier(int value) :
            base(DEFINE.DAMAGE_REDUCE, value)
        {
        }

        public DamageReduceModifier(int value, bool isSet) :
            base(DEFINE.DAMAGE_REDUCE, value, isSet)
        {
        }

        public override PropModifier Clone()
        {
            return new DamageReduceModifier(defaultValue, isSet) { relatedPropName = relatedPropName };
        }
    }
}
