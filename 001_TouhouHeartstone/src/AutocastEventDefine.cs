/*
 * Casts a card automatically on a player's behalf: the card goes to the player's warp pile, its
 * active effect runs against the given targets, then it goes to the grave. After that the game
 * state is updated and the player draws a card. Callers start it through doEvent, which fills the
 * player, card and target variables and hands the event to the trigger system.
 */
using MukioI18n;
using System;
using System.Threading.Tasks;
using TouhouCardEngine;
using TouhouCardEngine.Interfaces;
using Interfaces = TouhouCardEngine.Interfaces;

namespace TouhouHeartstone {
    public class AutocastEventDefine : EventDefine, ICardEventDefine {
        [TranslateMsg("{0}玩家，{1}卡")]
        private const string TEMPLATE = "{0}自动施放了{1}";
        public override async Task execute(IEventArg arg) {
            var game = arg.game;
            var player = arg.getVar<Player>("玩家");
            var card = arg.getVar<Card>("卡牌");
            var targets = arg.getVar<Card[]>("目标");
            // card.pile is read again on each move, so the second move starts from the warp pile
            // that this first move put the card in.
            await THHPile.moveTo(card.pile, game, card, THHPlayer.getWarp(player));
            await THHCard.triggerActiveEffect(card, game, targets);
            await THHPile.moveTo(card.pile, game, card, THHPlayer.getGrave(player));
            // The game state is updated only after the card has reached the grave, so the update
            // sees the card out of the warp pile.
            await THHGame.updateGameState(game);
            // Every autocast ends with one draw for the casting player.
            await THHPlayer.draw(player, game);
        }
        public override string toString(EventArg arg) {
            var player = arg.getVar<Player>("玩家");
            var card = arg.getVar<Card>("卡牌");
            return string.Format(TEMPLATE, player, card);
        }

        [Obsolete]
        public override void Record(CardEngine game, EventArg arg, EventRecord record) {
            record.setVar("玩家", arg);
            record.setCardState("卡牌", arg);
            record.setCardStates("目标", arg);
        }

        /// <summary>
        /// Returns the trigger system's task, so callers can await the whole cast, draw included.
        /// </summary>
        public static Task<EventArg> doEvent(CardEngine game, Player player, Card card, Card[] targets) {
            var evtAutocast = game.getEventDefine<AutocastEventDefine>();
            var argAutocast = new EventArg(game, evtAutocast);
            argAutocast.setVar("玩家", player);
            argAutocast.setVar("卡牌", card);
            argAutocast.setVar("目标", targets);
            return game.triggers.doEvent(argAutocast);
        }

        Interfaces.ICard ICardEventDefine.getCard(Interfaces.IEventArg arg) {
            return arg.getVar<Card>("卡牌");
        }
    }
}
