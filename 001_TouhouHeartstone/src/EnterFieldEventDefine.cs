/*
 * Defines the event of a card entering its player's field from a given pile at a given position.
 * doEvent puts the player, source pile, card and position on an EventArg and runs it through the
 * game's triggers. execute then hands the actual move to MoveCardEventDefine and marks itself
 * cancelled when that inner move is cancelled. getCard lets card-based code find the card the
 * event is about.
 */
using System;
using System.Threading.Tasks;
using TouhouCardEngine;
using TouhouCardEngine.Interfaces;

namespace TouhouHeartstone
{
    /// <summary>
    /// A servant enters its owner's field from another pile (used, reborn, summoned).
    /// </summary>
    [EventChildren(typeof(MoveCardEventDefine))]
    public class EnterFieldEventDefine : EventDefine, ICardEventDefine
    {
        public const string VAR_PLAYER = "玩家";
        public const string VAR_FROM_PILE = "源牌堆";
        public const string VAR_CARD = "卡牌";
        public const string VAR_POSITION = "位置";

        public EnterFieldEventDefine()
        {
            beforeVariableInfos = new[]
            {
                new EventVariableInfo { name = VAR_PLAYER, type = typeof(Player) },
                new EventVariableInfo { name = VAR_FROM_PILE, type = typeof(Pile) },
                new EventVariableInfo { name = VAR_CARD, type = typeof(Card) },
                new EventVariableInfo { name = VAR_POSITION, type = typeof(int) }
            };
            // After-variables are the same array object as the before-variables, so both lists
            // expose identical names and types in the same order.
            afterVariableInfos = beforeVariableInfos;
        }

        [Obsolete]
        public override void Record(CardEngine game, EventArg arg, EventRecord record)
        {
            // The player, the source pile and the position are recorded as plain values, while the
            // card is recorded through setCardState.
            record.setVar(VAR_PLAYER, arg);
            record.setVar(VAR_FROM_PILE, arg);
            record.setCardState(VAR_CARD, arg);
            record.setVar(VAR_POSITION, arg);
        }

        public override async Task execute(IEventArg arg)
        {
            var game = arg.game;
            var player = arg.getVar<Player>(VAR_PLAYER);
            var from = arg.getVar<Pile>(VAR_FROM_PILE);
            var card = arg.getVar<Card>(VAR_CARD);
            var position = arg.getVar<int>(VAR_POSITION);
            // The destination is always the given player's own field, whichever player owns the
            // source pile. Unlike a draw, the source pile comes from the event variable rather
            // than from the card.
            var moveArg = await MoveCardEventDefine.doEvent(game, from, player.getField(), card, position);
            // Propagating the cancellation lets triggers and callers see that the card did not
            // arrive.
            if (moveArg.isCanceled)
                arg.isCanceled = true;
        }

        public override string toString(EventArg arg)
        {
            return $"{arg.getVar<Player>(VAR_PLAYER)}的{arg.getVar<Card>(VAR_CARD)}进入战场";
        }

        public static Task<EventArg> doEvent(CardEngine game, Player player, Pile from, Card card, int position)
        {
            var arg = new EventArg(game, game.getEventDefine<EnterFieldEventDefine>());
            arg.setVar(VAR_PLAYER, player);
            arg.setVar(VAR_FROM_PILE, from);
            arg.setVar(VAR_CARD, card);
            arg.setVar(VAR_POSITION, position);
            return game.triggers.doEvent(arg);
        }

        ICard ICardEventDefine.getCard(IEventArg arg)
        {
            return arg.getVar<Card>(VAR_CARD);
        }
    }
}
