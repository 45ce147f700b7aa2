/*
 * Spreads a number of single damage points at random across a set of target cards. doEvent sets
 * the source, the targets and the total value, then dispatches. execute deals one point at a time,
 * each to a random target that is not dead at that moment. It collects the card from each damage
 * result into VAR_DAMAGED_CARDS, and IMassCardEventDefine exposes that list as the event's cards.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using TouhouCardEngine;
using TouhouCardEngine.Interfaces;
using Interfaces = TouhouCardEngine.Interfaces;

namespace TouhouHeartstone {
    [EventChildren(typeof(DamageEventDefine))]
    public class SplitDamageEventDefine : EventDefine, IMassCardEventDefine {
        public const string VAR_SOURCE = "伤害来源";
        /// <summary>
        /// This is written only by execute, so it is listed in the after variables alone.
        /// </summary>
        public const string VAR_DAMAGED_CARDS = "击中的卡牌";
        public const string VAR_CARD = "卡牌";
        public const string VAR_VALUE = "值";

        public SplitDamageEventDefine() {
            this.beforeVariableInfos = new EventVariableInfo[] {
                new EventVariableInfo(){ name=VAR_CARD, type=typeof(Card[]) },
                new EventVariableInfo(){ name=VAR_SOURCE, type=typeof(Card) },
                new EventVariableInfo(){ name=VAR_VALUE, type=typeof(int) },
            };
            this.afterVariableInfos = new EventVariableInfo[] {
                new EventVariableInfo(){ name=VAR_CARD, type=typeof(Card[]) },
                new EventVariableInfo(){ name=VAR_SOURCE, type=typeof(Card) },
                new EventVariableInfo(){ name=VAR_VALUE, type=typeof(int) },
                new EventVariableInfo(){ name=VAR_DAMAGED_CARDS, type=typeof(Card[]) }
            };
        }

        [Obsolete]
        public override void Record(CardEngine game, EventArg arg, EventRecord record) {
            record.setCardStates(VAR_CARD, arg);
            record.setCardState(VAR_SOURCE, arg);
            record.setVar(VAR_VALUE, arg);
            record.setCardStates(VAR_DAMAGED_CARDS, arg);
        }

        public override async Task execute(IEventArg arg) {
            var game = arg.game;
            var source = arg.getVar<Card>(VAR_SOURCE);
            var cards = arg.getVar<Card[]>(VAR_CARD);
            var value = arg.getVar<int>(VAR_VALUE);
            var hit = new List<Card>();
            // Each loop pass deals exactly one point. A value of zero or less skips the loop, and
            // the hit list stays empty.
            for (int i = 0; i < value; i++) {
                // The living targets are filtered again on every pass, so a card killed by an
                // earlier point cannot be picked again. For example, with value 3, targets A at 1
                // health and B, hitting A first leaves both remaining points for B.
                var damage = await THHCard.damage(LinqHelper.random(cards.Where(c => !THHCard.isDead(c, game, true, true)), game), game, source, 1);
                if (null != damage) {
                    // The key matches the damage result's card variable. A null result or a null
                    // card is simply not recorded.
                    var card = damage.getVar<Card>(VAR_CARD);
                    if (null != card)
                        hit.Add(card);
                }
            }
            // A card hit more than once appears once per hit, so this array can hold duplicates.
            arg.setVar(VAR_DAMAGED_CARDS, hit.ToArray());
        }

        public override string toString(EventArg arg) {
            var source = arg.getVar<Card>(VAR_SOURCE);
            var cards = arg.getVar<Card[]>(VAR_CARD);
            var value = arg.getVar<int>(VAR_VALUE);
            var cardNames = string.Join<Card>(",", cards);
            return $"{source} 对 {cardNames} 随机分配 {value} 点伤害";

        }

        public static Task<EventArg> doEvent(CardEngine game, Card source, Card[] targets, int value) {
            var eventDefine = game.getEventDefine<SplitDamageEventDefine>();
            var arg = new EventArg(game, eventDefine);
            arg.setVar(VAR_SOURCE, source);
            arg.setVar(VAR_CARD, targets);
            arg.setVar(VAR_VALUE, value);
            return game.triggers.doEvent(arg);
        }

        Interfaces.ICard[] IMassCardEventDefine.getCards(Interfaces.IEventArg eventArg) {
            // This returns the cards actually hit, not the VAR_CARD targets.
            return eventArg.getVar<Card[]>(VAR_DAMAGED_CARDS);
        }
    }
}
