/*
 * Discards every card in an array as a single engine event. doEvent stores the targets on an
 * EventArg and passes it to game.triggers.doEvent. execute then discards each non-null card in
 * order through THHCard.discard, and getCards exposes the same array to generic mass-card
 * handling.
 */
using System;
using System.Collections.Generic;
using System.Threading.Tasks;
using TouhouCardEngine.Interfaces;
using TouhouCardEngine;

namespace TouhouHeartstone
{
    [EventChildren(typeof(DiscardEventDefine))]
    public class MassDiscardEventDefine : EventDefine, IMassCardEventDefine
    {
        public const string VAR_CARD = "卡牌";
        public MassDiscardEventDefine() : base()
        {
            // The only variable is the card array, both before and after, since execute adds
            // nothing to the argument.
            beforeVariableInfos = new EventVariableInfo[]
            {
                new EventVariableInfo
                {
                    name = VAR_CARD,
                    type = typeof(Card[])
                },
            };
            afterVariableInfos = new EventVariableInfo[]
            {
                new EventVariableInfo
                {
                    name = VAR_CARD,
                    type = typeof(Card[])
                },
            };
        }

        [Obsolete]
        public override void Record(CardEngine game, EventArg arg, EventRecord record)
        {
            record.setCardStates(VAR_CARD, arg);
        }

        public override async Task execute(IEventArg arg)
        {
            var game = arg.game;
            var cards = arg.getVar<Card[]>(VAR_CARD);

            // Null slots are skipped, and each discard is awaited before the next one, which keeps
            // discards in array order.
            foreach (var i in cards)
            {
                if (i != null)
                {
                    await THHCard.discard(i, game);
                }
            }
        }

        public override string toString(EventArg arg)
        {
            var cards = arg.getVar<Card[]>(VAR_CARD);
            // The cast selects the IEnumerable<Card> overload of string.Join, so the cards are
            // listed with commas.
            string cardStr = string.Join(",", cards as IEnumerable<Card>);
            return "丢弃 " + cardStr;
        }

        public static Task<EventArg> doEvent(CardEngine game, Card[] targets)
        {
            var define = game.getEventDefine<MassDiscardEventDefine>();
            var arg = new EventArg(game, define);
            arg.setVar(VAR_CARD, targets);
            return game.triggers.doEvent(arg);
        }

        /// <summary>
        /// The array is returned as ICard[] without being copied.
        /// </summary>
        ICard[] IMassCardEventDefine.getCards(IEventArg eventArg)
        {
            var cards = eventArg.getVar<Card[]>(VAR_CARD);
            return cards;
        }
    }
}
