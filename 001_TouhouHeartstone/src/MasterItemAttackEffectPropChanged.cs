/*
 * Updates master item attack after a property change, but only when the attack property of the
 * owner's item card changed.
 */
using System;
using TouhouCardEngine;
using TouhouCardEngine.Interfaces;

namespace TouhouHeartstone
{
    public sealed class MasterItemAttackEffectPropChanged : MasterItemAttackEffect
    {
        public MasterItemAttackEffectPropChanged(BuffReference buffDefineRef) : base(buffDefineRef) { }

        public override bool checkCondition(EffectEnv env)
        {
            var arg = env.eventArg;
            var card = env.card;

            var changedCard = arg.getVar<Card>("卡牌");
            var name = arg.getVar<string>("属性名称");
            // Both checks are needed: other properties of the item, or attack changes on other
            // cards, are ignored.
            return changedCard == THHPlayer.getItem(THHCard.getOwner(card)) && name == DEFINE.ATTACK;
        }

        public override Effect Clone()
        {
            return new MasterItemAttackEffectPropChanged(buffDefineRef.Clone() as BuffReference);
        }

        protected override Type eventType => typeof(CardPropChangeEventDefine);

        protected override EventTriggerTimeType triggerType => EventTriggerTimeType.After;
    }
}
