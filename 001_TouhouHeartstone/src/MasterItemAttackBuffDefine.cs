/*
 * Builds an innate buff whose identity comes from the shared buffDefineRef. The buff carries one
 * attack modifier that starts at 0 and is tied to the itemAttack property, plus three effects that
 * each receive the same reference. Clone and getEffects both hand out new objects: Clone returns a
 * fresh instance and getEffects returns a fresh array copied from the list.
 */
using System.Collections.Generic;
using TouhouCardEngine;

namespace TouhouHeartstone
{
    public class MasterItemAttackBuffDefine : BuffDefine, IInnateBuffDefine
    {
        public const string buffPropName = "itemAttack";
        public static readonly BuffReference buffDefineRef = new BuffReference(0L, 1);

        public List<Effect> _effects = new List<Effect>();
        public MasterItemAttackBuffDefine() : base(buffDefineRef.defineId)
        {
            this.cardPoolId = buffDefineRef.cardPoolId;
            this.propModifierList.Add(new AttackModifier(0) { relatedPropName = buffPropName });

            _effects.Add(new MasterItemAttackEffectPropChanged(buffDefineRef));
            _effects.Add(new MasterItemAttackEffectSetDefine(buffDefineRef));
            _effects.Add(new MasterItemAttackEffectMoveCard(buffDefineRef));
        }

        public override Effect[] getEffects() => _effects.ToArray();

        public override BuffDefine Clone() => new MasterItemAttackBuffDefine();
    }
}
