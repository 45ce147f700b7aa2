/*
 * Integer modifier for the DEFINE.SPELL_DAMAGE property. The constructors forward the value and
 * optional isSet flag to the base, and Clone reproduces the value, flag and relatedPropName.
 */
using TouhouCardEngine;
using TouhouCardEngine.Interfaces;

namespace TouhouHeartstone
{
    public class SpellDamageModifier : IntPropModifier
    {
        public SpellDamageModifier(int value) :
            base(DEFINE.SPELL_DAMAGE, value)
        {
        }

        public SpellDamageModifier(int value, bool isSet) :
            base(DEFINE.SPELL_DAMAGE, value, isSet)
        {
        }

        public override PropModifier Clone()
        {
            return new SpellDamageModifier(defaultValue, isSet) { relatedPropName = relatedPropName };
        }
    }
}
