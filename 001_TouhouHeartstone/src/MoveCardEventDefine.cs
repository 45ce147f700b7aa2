/*
 * Moves a single card from one pile to another at a given position, and records whether the move
 * worked. doEvent fills the piles, the card, the position and a reset-props flag, then dispatches
 * through the trigger system. execute calls Pile.moveCard and stores its boolean in VAR_SUCCESS.
 * On success it may reset the card's properties; on failure it cancels the event argument. Other
 * events read VAR_SUCCESS and VAR_CARD from the returned argument to learn the outcome.
 */
using System;
using System.Linq;
using System.Threading.Tasks;
using TouhouCardEngine;
using TouhouCardEngine.Interfaces;
using Interfaces = TouhouCardEngine.Interfaces;

namespace TouhouHeartstone {
    [EventChildren(typeof(SetCardPropEventDefine), typeof(ChangeCardVisibilityEventDefine))]
    public class MoveCardEventDefine : EventDefine, ICardEventDefine {
        public const string VAR_CARD = "卡牌";
        public const string VAR_FROM_PILE = "源牌堆";
        public const string VAR_POSITION = "位置";
        public const string VAR_SUCCESS = "是否成功";
        public const string VAR_TO_PILE = "目标牌堆";
        /// <summary>
        /// This key appears in neither variable list nor in Record; it is set only by doEvent.
        /// </summary>
        public const string VAR_RESET_PROPS = "重置属性";

        public MoveCardEventDefine()
            : base() {
            this.beforeVariableInfos = new EventVariableInfo[] {
                new EventVariableInfo(){ name=VAR_FROM_PILE, type=typeof(Pile) },
                new EventVariableInfo(){ name=VAR_TO_PILE, type=typeof(Pile) },
                new EventVariableInfo(){ name=VAR_CARD, type=typeof(Card) },
                new EventVariableInfo(){ name=VAR_POSITION, type=typeof(int) },
            };
            this.afterVariableInfos = new EventVariableInfo[] {
                new EventVariableInfo(){ name=VAR_FROM_PILE, type=typeof(Pile) },
                new EventVariableInfo(){ name=VAR_TO_PILE, type=typeof(Pile) },
                new EventVariableInfo(){ name=VAR_CARD, type=typeof(Card) },
                new EventVariableInfo(){ name=VAR_POSITION, type=typeof(int) },
                new EventVariableInfo(){ name=VAR_SUCCESS, type=typeof(bool) }
            };
        }

        [Obsolete]
        public override void Record(CardEngine game, EventArg arg, EventRecord record) {
            record.setVar(VAR_FROM_PILE, arg);
            record.setVar(VAR_TO_PILE, arg);
            record.setCardState(VAR_CARD, arg);
            record.setVar(VAR_POSITION, arg);
            record.setVar(VAR_SUCCESS, arg);
        }

        public override async Task execute(IEventArg arg) {
            var game = arg.game;
            var from = arg.getVar<Pile>(VAR_FROM_PILE);
            var to = arg.getVar<Pile>(VAR_TO_PILE);
            var card = arg.getVar<Card>(VAR_CARD);
            var position = arg.getVar<int>(VAR_POSITION);
            // When the variable was never set, getVar's default for bool decides whether
            // properties are reset.
            var resetProps = arg.getVar<bool>(VAR_RESET_PROPS);
            var result = await Pile.moveCard(game, card, from, to, position);
            // The result is stored before the branch, so a failed move still reports false in
            // VAR_SUCCESS.
            arg.setVar(VAR_SUCCESS, result);
            if (result) {
                // THHPile.tryResetCardPropsAfterMove gets the flag, both piles and the card, so
                // whether to reset is decided there, and only after a move that succeeded.
                await THHPile.tryResetCardPropsAfterMove(game, resetProps, card, from, to);
            }
            else {
                // The event is marked canceled whenever moveCard returns false.
                arg.isCanceled = true;
            }
        }

        public override string toString(EventArg eventArg) {
            var from = eventArg.getVar<Pile>(VAR_FROM_PILE);
            var to = eventArg.getVar<Pile>(VAR_TO_PILE);
            var card = eventArg.getVar<Card>(VAR_CARD);
            var position = eventArg.getVar<int>(VAR_POSITION);
            return $"将{card}从{from}移动到{to}的{position}";
        }

        /// <summary>
        /// resetProps defaults to true, so callers must pass false to keep the card's properties
        /// through the move.
        /// </summary>
        public static Task<EventArg> doEvent(CardEngine game, Pile from, Pile to, Card card, int position, bool resetProps = true) {
            var eventDefine = game.getEventDefine<MoveCardEventDefine>();
            var arg = new EventArg(game, eventDefine);
            arg.setVar(VAR_FROM_PILE, from);
            arg.setVar(VAR_TO_PILE, to);
            arg.setVar(VAR_CARD, card);
            arg.setVar(VAR_POSITION, position);
            arg.setVar(VAR_RESET_PROPS, resetProps);
            return game.triggers.doEvent(arg);
        }

        Interfaces.ICard ICardEventDefine.getCard(Interfaces.IEventArg eventArg) {
            return eventArg.getVar<Card>(VAR_CARD);
        }
    }
}
