using TouhouCardEngine;
using TouhouCardEngine.Interfaces;

namespace TouhouHeartstone
{
    /// <summary>
    /// Int modifier on "damageReduce". With isSet the value replaces the card's reduction;
    /// otherwise it is added.
    /// </summary>
    public class DamageReduceModifier : IntPropModifier
    {
        public DamageReduceModifier(int value) :
            base("damageReduce", value)
        {
        }

        public DamageReduceModifier(int value, bool isSet) :
            base("damageReduce", value, isSet)
        {
        }

        public override PropModifier Clone()
        {
            return new DamageReduceModifier(defaultValue, isSet) { relatedPropName = relatedPropName };
        }
    }
}
