/*
 * Defines the event that sets a card's charge level. doEvent records the card's current level as
 * the before value alongside the new one, then hands the arg to the trigger system. execute writes
 * the new value to the card's CHARGED_LEVEL prop, and toString reports the change from the old
 * level to the new one.
 */
using System;
using System.Threading.Tasks;

using TouhouCardEngine;
using TouhouCardEngine.Interfaces;
using MukioI18n;
using TouhouCardEngine.Shared;

namespace TouhouHeartstone
{
    [EventChildren(typeof(SetCardPropEventDefine))]
    public class BeChargedEventDefine : EventDefine
    {
        public const string VAR_CARD = "卡牌";
        public const string VAR_VALUE = "值";
        public const string VAR_BEFORE_VALUE = "原值";

        [Obsolete]
        public override void Record(CardEngine game, EventArg arg, EventRecord record)
        {
            record.setCardState(VAR_CARD, arg);
            record.setVar(VAR_BEFORE_VALUE, arg);
            record.setVar(VAR_VALUE, arg);
        }

        public override Task execute(IEventArg arg)
        {
            var game = arg.game;
            var card = arg.getVar<Card>(VAR_CARD);
            var value = arg.getVar< int>(VAR_VALUE);
            game.logger.logTrace(toString(arg as EventArg));
            // The new value replaces the level outright; it is not added to the old one.
            return card.setProp(game, CARD.CHARGED_LEVEL, value);
        }

        public override string toString(EventArg arg)
        {
            var card = arg.getVar<Card>(VAR_CARD);
            var value = arg.getVar<int>(VAR_VALUE);
            var beforeValue = arg.getVar<int>(VAR_BEFORE_VALUE);
            return $"{card}蓄力层数从{beforeValue}改变为{value}";
        }

        public static Task<EventArg> doEvent(CardEngine game, Card card, int value)
        {
            // The old level is read before the event is dispatched, so it is the value the card
            // had when doEvent was called.
            var beforeValue = card.getChargedLevel(game);
            var define = game.getEventDefine<BeChargedEventDefine>();
            var arg = new EventArg(game, define);
            arg.setVar(VAR_CARD, card);
            arg.setVar(VAR_VALUE, value);
            arg.setVar(VAR_BEFORE_VALUE, beforeValue);
            return game.triggers.doEvent(arg);
        }
    }
}
