/*
 * Deals the same damage from one source card to each card in an array as a single engine event.
 * The static doEvent places the source, the targets and the amount on an EventArg and passes it to
 * game.triggers.doEvent. execute reads them back and damages the targets one at a time through
 * THHCard.damage. The EventChildren attribute ties this event to DamageEventDefine, and getCards
 * exposes the targets to code that handles mass card events generically.
 */
using System;
using System.Collections.Generic;
using System.Threading.Tasks;
using TouhouCardEngine;
using TouhouCardEngine.Interfaces;

namespace TouhouHeartstone
{
    [EventChildren(typeof(DamageEventDefine))]
    public class MassDamageEventDefine : EventDefine, IMassCardEventDefine
    {
        public const string VAR_CARD = "卡牌";
        public const string VAR_SOURCE = "伤害来源";
        public const string VAR_VALUE = "值";
        public MassDamageEventDefine() : base()
        {
            // The before and after lists are identical because execute writes nothing back onto
            // the argument.
            beforeVariableInfos = new EventVariableInfo[] {
                new EventVariableInfo
                {
                    name = VAR_CARD,
                    type = typeof(Card[])
                },
                new EventVariableInfo
                {
                    name = VAR_SOURCE,
                    type = typeof(Card)
                },
                new EventVariableInfo
                {
                    name = VAR_VALUE,
                    type = typeof(int)
                },
            };

            afterVariableInfos = new EventVariableInfo[]
            {
                new EventVariableInfo
                {
                    name = VAR_CARD,
                    type = typeof(Card[])
                },
                new EventVariableInfo
                {
                    name = VAR_SOURCE,
                    type = typeof(Card)
                },
                new EventVariableInfo
                {
                    name = VAR_VALUE,
                    type = typeof(int)
                },
            };
        }
        [Obsolete]
        public override void Record(CardEngine game, EventArg arg, EventRecord record)
        {
            // The target array and the source card are recorded as card states, and the damage
            // amount is recorded as a plain variable.
            record.setCardStates(VAR_CARD, arg);
            record.setCardState(VAR_SOURCE, arg);
            record.setVar(VAR_VALUE, arg);
        }

        public override async Task execute(IEventArg arg)
        {
            var game = arg.game;
            var source = arg.getVar<Card>(VAR_SOURCE);
            var cards = arg.getVar<Card[]>(VAR_CARD);
            var value = arg.getVar<int>(VAR_VALUE);

            // Null entries are skipped, and each damage call is awaited before the next one
            // starts. Example: with value 2 and targets [A, null, B], THHCard.damage runs twice,
            // once for A and then once for B, each time with 2.
            foreach (var i in cards)
            {
                if (i != null)
                {
                    await THHCard.damage(i, game, source, value);
                }
            }
        }

        public override string toString(EventArg arg)
        {
            var source = arg.getVar<Card>(VAR_SOURCE);
            var cards = arg.getVar<Card[]>(VAR_CARD);
            var value = arg.getVar<int>(VAR_VALUE);
            string cardStr = string.Join(",", cards as IEnumerable<Card>);
            return $"{source} 对 {cardStr} 造成 {value} 点伤害";
        }

        /// <summary>
        /// The parameter order is source, targets, value, which differs from the order of the
        /// constants above.
        /// </summary>
        public static Task<EventArg> doEvent(CardEngine game, Card source, Card[] targets, int value)
        {
            var define = game.getEventDefine<MassDamageEventDefine>();
            var arg = new EventArg(game, define);
            arg.setVar(VAR_SOURCE, source);
            arg.setVar(VAR_CARD, targets);
            arg.setVar(VAR_VALUE, value);
            return game.triggers.doEvent(arg);
        }

        /// <summary>
        /// The stored array is handed back as ICard[] by covariance, without copying.
        /// </summary>
        ICard[] IMassCardEventDefine.getCards(IEventArg eventArg)
        {
            var cards = eventArg.getVar<Card[]>(VAR_CARD);
            return cards;
        }
    }
}
