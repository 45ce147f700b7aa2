/*
 * Moves a batch of cards into one player's deck and records which moves actually succeeded.
 * doEvent sets the cards, the player and the top flag, then dispatches the event. execute moves
 * each non-null card one at a time to either the deck's end or a random index. It keeps only the
 * cards whose move result reports success in VAR_MOVED_CARDS. Through IMassCardEventDefine, that
 * result list, not the requested array, is what gets exposed as the event's cards.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using TouhouCardEngine;
using TouhouCardEngine.Interfaces;
using Interfaces = TouhouCardEngine.Interfaces;

namespace TouhouHeartstone {
    [EventChildren(typeof(MoveCardEventDefine))]
    public class MassShuffleToDeckEventDefine : EventDefine, IMassCardEventDefine {
        public const string VAR_CARD = "卡牌";
        public const string VAR_PLAYER = "玩家";
        public const string VAR_TOP = "置入牌库顶";
        /// <summary>
        /// This is written only by execute, so it is listed in the after variables alone.
        /// </summary>
        public const string VAR_MOVED_CARDS = "移动的卡牌";

        public MassShuffleToDeckEventDefine() {
            this.beforeVariableInfos = new EventVariableInfo[] {
                new EventVariableInfo(){ name= VAR_CARD, type=typeof(Card[]) },
                new EventVariableInfo(){ name= VAR_PLAYER, type=typeof(Player) },
                new EventVariableInfo(){ name= VAR_TOP, type=typeof(bool) },
            };
            this.afterVariableInfos = new EventVariableInfo[] {
                new EventVariableInfo(){ name= VAR_CARD, type=typeof(Card[]) },
                new EventVariableInfo(){ name= VAR_PLAYER, type=typeof(Player) },
                new EventVariableInfo(){ name= VAR_TOP, type=typeof(bool) },
                new EventVariableInfo(){ name= VAR_MOVED_CARDS, type=typeof(Card[]) },
            };
        }

        [Obsolete]
        public override void Record(CardEngine game, EventArg arg, EventRecord record) {
            record.setCardStates(VAR_CARD, arg);
            record.setVar(VAR_PLAYER, arg);
            record.setVar(VAR_TOP, arg);
            record.setCardStates(VAR_MOVED_CARDS, arg);
        }

        public override async Task execute(IEventArg arg) {     
            var game = arg.game;
            var cards = arg.getVar<Card[]>(VAR_CARD);
            var player = arg.getVar<Player>(VAR_PLAYER);
            var top = arg.getVar<bool>(VAR_TOP);
            var movedCards = new List<Card>();
            foreach(var card in cards) {
                // Null entries in the input array are skipped, with no move and no log line.
                if(null != card) {
                    // The deck count is read again for each card, so earlier moves widen the
                    // range. For example, with top set, a 5-card deck takes the first card at
                    // index 5 and the next card at index 6.
                    var index = top ? player.getDeck().count : game.randomInt(0, player.getDeck().count);
                    game.logger.logTrace($"将{card}洗入{player}的牌库");
                    var shuffle = await card.pile.moveTo(game, card, player.getDeck(), index);
                    // The keys are the same strings as MoveCardEventDefine's VAR_SUCCESS and
                    // VAR_CARD, so the move event's own result and card are read here. A null
                    // result or a failed move leaves the card out of the list.
                    if (null != shuffle && shuffle.getVar<bool>("是否成功")) {
                        movedCards.Add(shuffle.getVar<Card>(VAR_CARD));
                    }
                }
            }            
            // The list is set after the whole loop, so it is empty when no move succeeded.
            arg.setVar(VAR_MOVED_CARDS, movedCards.ToArray());
        }

        public override string toString(EventArg arg) {
            var cards = arg.getVar<Card[]>(VAR_CARD);
            var player = arg.getVar<Player>(VAR_PLAYER);
            var top = arg.getVar<bool>(VAR_TOP);
            // The requested cards are listed, including any that did not move.
            var cardNames = string.Join<Card>(",", cards);
            if (!top)
                return $"将 {cardNames} 洗入 {player} 的牌库";
            else
                return $"将 {cardNames} 置入 {player} 的牌库顶";
        }

        public static Task<EventArg> doEvent(CardEngine game, Card[] targets, Player player, bool top) {
            var eventDefine = game.getEventDefine<MassShuffleToDeckEventDefine>();
            var arg = new EventArg(game, eventDefine);
            arg.setVar(VAR_CARD, targets);
            arg.setVar(VAR_PLAYER, player);
            arg.setVar(VAR_TOP, top);
            return game.triggers.doEvent(arg);
        }

        Interfaces.ICard[] IMassCardEventDefine.getCards(Interfaces.IEventArg eventArg) {
            // This returns the cards that were moved successfully, not the VAR_CARD input.
            return eventArg.getVar<Card[]>(VAR_MOVED_CARDS);
        }
    }
}
