/*
 * Updates master item attack after a card move that takes a card into or out of the owner's Item
 * pile.
 */
using System;
using TouhouCardEngine;
using TouhouCardEngine.Interfaces;

namespace TouhouHeartstone
{
    public sealed class MasterItemAttackEffectMoveCard : MasterItemAttackEffect
    {
        public MasterItemAttackEffectMoveCard(BuffReference buffDefineRef) : base(buffDefineRef) { }

        public override bool checkCondition(EffectEnv env)
        {
            var arg = env.eventArg;
            var player = THHCard.getOwner(env.card);

            var sourcePile = arg.getVar<Pile>("源牌堆");
            var targetPile = arg.getVar<Pile>("目标牌堆");
            // Piles are compared by reference against the owner's Item pile, so a move between two
            // other piles does not trigger.
            return sourcePile == player.getPile("Item") || targetPile == player.getPile("Item");
        }

        public override Effect Clone()
        {
            return new MasterItemAttackEffectMoveCard(buffDefineRef.Clone() as BuffReference);
        }

        protected override Type eventType => typeof(MoveCardEventDefine);

        protected override EventTriggerTimeType triggerType => EventTriggerTimeType.After;
    }
}
