/*
 * Updates master item attack after a card's definition is set, when that card is the owner's item.
 */
using TouhouCardEngine;
using System;
using TouhouCardEngine.Interfaces;

namespace TouhouHeartstone
{
    public sealed class MasterItemAttackEffectSetDefine : MasterItemAttackEffect
    {
        public MasterItemAttackEffectSetDefine(BuffReference buffDefineRef) : base(buffDefineRef) { }

        public override bool checkCondition(EffectEnv env)
        {
            var arg = env.eventArg;
            var card = env.card;

            var changedCard = arg.getVar<Card>("卡牌");
            // Any definition change on the item counts, since a new definition can bring a
            // different attack.
            return changedCard == THHPlayer.getItem(THHCard.getOwner(card));
        }

        public override Effect Clone()
        {
            return new MasterItemAttackEffectSetDefine(buffDefineRef.Clone() as BuffReference);
        }

        protected override Type eventType => typeof(SetCardDefineEventDefine);

        protected override EventTriggerTimeType triggerType => EventTriggerTimeType.After;
    }
}
