/*
 * Binds an integer modifier to the DEFINE.ATTACK property and forwards the value and isSet to the
 * base. Clone copies the value, isSet and relatedPropName.
 */
using TouhouCardEngine;

namespace TouhouHeartstone
{
    public class AttackModifier : IntPropModifier
    {
        public AttackModifier(int value) :
            base(DEFINE.ATTACK, value)
        {
        }

        public AttackModifier(int value, bool isSet) :
            base(DEFINE.ATTACK, value, isSet)
        {
        }

        public override PropModifier Clone()
        {
            return new AttackModifier(defaultValue, isSet) { relatedPropName = relatedPropName };
        }
    }
}
