/*
 * Adds a separate Buff, built from one BuffDefine, to each card in an array as a single engine
 * event, and records which of those buffs were applied. The static doEvent stores the cards and
 * the definition on an EventArg and passes it to game.triggers.doEvent. execute reads those same
 * variables back and writes the applied buffs under VAR_BUFF, which is why only the after-variable
 * list declares that variable. getCards exposes the card array through IMassCardEventDefine, and
 * the EventChildren attribute ties this event to AddBuffEventDefine.
 */
using System;
using System.Collections.Generic;
using System.Threading.Tasks;
using TouhouCardEngine;
using TouhouCardEngine.Interfaces;

namespace TouhouHeartstone
{
    [EventChildren(typeof(AddBuffEventDefine))]
    public class MassAddBuffEventDefine : EventDefine, IMassCardEventDefine
    {
        public const string VAR_CARD = "卡牌";
        public const string VAR_BUFF = "增益";
        public const string VAR_BUFF_DEFINE = "定义";
        public MassAddBuffEventDefine() : base()
        {
            // These entries match the two values doEvent sets. The after list repeats them and
            // adds VAR_BUFF, because only execute produces it.
            beforeVariableInfos = new EventVariableInfo[] {
                new EventVariableInfo
                {
                    name = VAR_CARD,
                    type = typeof(Card[])
                },
                new EventVariableInfo
                {
                    name = VAR_BUFF_DEFINE,
                    type = typeof(BuffDefine)
                }
            };

            afterVariableInfos = new EventVariableInfo[] {
                new EventVariableInfo
                {
                    name = VAR_CARD,
                    type = typeof(Card[])
                },
                new EventVariableInfo
                {
                    name = VAR_BUFF_DEFINE,
                    type = typeof(BuffDefine)
                },
                new EventVariableInfo
                {
                    name = VAR_BUFF,
                    type = typeof(Buff[])
                }
            };
        }

        /// <summary>
        /// Card[] is returned as ICard[] through array covariance, with no copy, so any null slots
        /// reach the caller unchanged.
        /// </summary>
        ICard[] IMassCardEventDefine.getCards(IEventArg arg)
        {
            var cards = arg.getVar<Card[]>(VAR_CARD);
            return cards;
        }

        [Obsolete]
        public override void Record(CardEngine game, EventArg arg, EventRecord record)
        {
            record.setCardStates(VAR_CARD, arg);
            record.setVar(VAR_BUFF_DEFINE, arg);
            record.setVar(VAR_BUFF, arg);
        }

        public override async Task execute(IEventArg arg)
        {
            var game = arg.game;
            var cards = arg.getVar<Card[]>(VAR_CARD);
            var buffDefine = arg.getVar<BuffDefine>(VAR_BUFF_DEFINE);

            // Each non-null card gets its own new Buff instance, and a buff is kept only when
            // addBuff returns non-null. Example: for cards [A, null, B], where B's addBuff returns
            // null, VAR_BUFF ends up holding only A's buff.
            List<Buff> buffList = new List<Buff>();
            foreach (var i in cards)
            {
                if (i != null)
                {
                    var buff = new Buff(buffDefine);
                    // Each addBuff call is awaited before the loop moves on, so cards are buffed
                    // strictly in array order.
                    var result = await i.addBuff(game, buff);
                    if (result != null)
                    {
                        if (buff != null)
                        {
                            buffList.Add(buff);
                        }
                    }
                }
            }

            // This is set even when no buff was applied, in which case it holds an empty array.
            arg.setVar(VAR_BUFF, buffList.ToArray());
        }

        public override string toString(EventArg arg)
        {
            var cards = arg.getVar<Card[]>(VAR_CARD);
            var buffDefine = arg.getVar<BuffDefine>(VAR_BUFF_DEFINE);
            // The cast selects the IEnumerable<Card> overload of string.Join, which joins each
            // card's string form with commas.
            string cardStr = string.Join(",",cards as IEnumerable<Card>);
            return $"为{cardStr}添加增益{buffDefine}";
        }

        public static Task<EventArg> doEvent(CardEngine game, Card[] cards, BuffDefine buffDefine)
        {
            var define = game.getEventDefine<MassAddBuffEventDefine>();
            var arg = new EventArg(game, define);
            arg.setVar(VAR_CARD, cards);
            arg.setVar(VAR_BUFF_DEFINE, buffDefine);
            return game.triggers.doEvent(arg);
        }

    }
}
