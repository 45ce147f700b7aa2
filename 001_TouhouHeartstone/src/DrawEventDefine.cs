/*
 * Defines two drawing events: a draw that moves a given card into its player's hand, and fatigue,
 * which adds one to the player's fatigue and deals that much damage to the player's master. Each
 * event keeps its inputs as named variables on an EventArg, and execute reads them back when the
 * triggers run it. newEvent only builds a draw argument. FatigueEventDefine.doEvent builds its
 * argument and runs it through the game's triggers in one step. A draw whose inner move is
 * cancelled marks itself cancelled too.
 */
using System;
using System.Threading.Tasks;
using TouhouCardEngine;
using TouhouCardEngine.Interfaces;

namespace TouhouHeartstone
{
    /// <summary>
    /// A player draws a card of the deck into the hand.
    /// </summary>
    [EventChildren(typeof(MoveCardEventDefine))]
    public class DrawEventDefine : EventDefine, ICardEventDefine
    {
        public const string VAR_PLAYER = "玩家";
        public const string VAR_CARD = "卡牌";

        public DrawEventDefine()
        {
            // Before and after share one array, so triggers on both sides of the draw see the same
            // two variables: player and card.
            beforeVariableInfos = afterVariableInfos = new[]
            {
                new EventVariableInfo { name = VAR_PLAYER, type = typeof(Player) },
                new EventVariableInfo { name = VAR_CARD, type = typeof(Card) }
            };
        }

        [Obsolete]
        public override void Record(CardEngine game, EventArg arg, EventRecord record)
        {
            record.setVar(VAR_PLAYER, arg);
            record.setCardState(VAR_CARD, arg);
        }

        public override async Task execute(IEventArg arg)
        {
            var player = arg.getVar<Player>(VAR_PLAYER);
            var card = arg.getVar<Card>(VAR_CARD);
            // The source pile is taken from the card itself, not from the player's deck. Inserting
            // at index count places the card after the last card already in hand.
            var moveArg = await THHPile.moveTo(card.pile, arg.game, card, player.getHand(), player.getHand().count);
            // The draw is marked cancelled when the move is cancelled, so callers and
            // after-triggers can tell that the card never reached the hand.
            if (moveArg.isCanceled)
                arg.isCanceled = true;
        }

        public override string toString(EventArg arg)
        {
            return $"{arg.getVar<Player>(VAR_PLAYER)}抽{arg.getVar<Card>(VAR_CARD)}";
        }

        public static EventArg newEvent(CardEngine game, Player player, Card card)
        {
            // Only the variables are filled here. The caller must still run the argument through
            // the triggers for execute to happen.
            var arg = new EventArg(game, game.getEventDefine<DrawEventDefine>());
            arg.setVar(VAR_PLAYER, player);
            arg.setVar(VAR_CARD, card);
            return arg;
        }

        ICard ICardEventDefine.getCard(IEventArg arg)
        {
            return arg.getVar<Card>(VAR_CARD);
        }
    }

    /// <summary>
    /// A player draws from an empty deck: the fatigue count grows by one and the master takes that much damage.
    /// </summary>
    [EventChildren(typeof(DamageEventDefine))]
    public class FatigueEventDefine : EventDefine
    {
        public const string VAR_PLAYER = "玩家";
        public const string VAR_FATIGUE = "疲劳";

        public FatigueEventDefine()
        {
            beforeVariableInfos = afterVariableInfos = new[]
            {
                new EventVariableInfo { name = VAR_PLAYER, type = typeof(Player) },
                new EventVariableInfo { name = VAR_FATIGUE, type = typeof(int) }
            };
        }

        public override async Task execute(IEventArg arg)
        {
            var game = arg.game;
            var player = arg.getVar<Player>(VAR_PLAYER);
            // Fatigue grows before damage is dealt. The first empty draw deals 1, the second deals
            // 2, and so on.
            player.setFatigue(game, player.getFatigue() + 1);
            // The new count is stored in the event, so toString and after-triggers read the same
            // number that was dealt as damage.
            arg.setVar(VAR_FATIGUE, player.getFatigue());
            game.logger.logTrace($"{player}的牌库已空，疲劳{player.getFatigue()}");
            // The damage is passed a null source card, so no card is credited with it.
            await player.getMaster().damage(game, null, player.getFatigue());
        }

        public override string toString(EventArg arg)
        {
            return $"{arg.getVar<Player>(VAR_PLAYER)}疲劳{arg.getVar<int>(VAR_FATIGUE)}";
        }

        public static Task<EventArg> doEvent(CardEngine game, Player player)
        {
            var arg = new EventArg(game, game.getEventDefine<FatigueEventDefine>());
            arg.setVar(VAR_PLAYER, player);
            return game.triggers.doEvent(arg);
        }
    }
}
