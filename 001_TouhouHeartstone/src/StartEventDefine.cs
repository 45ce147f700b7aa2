/*
 * Sets up the opening of a game. For each player in sorted order, execute sets the starting
 * maximum gem from the game options and moves the player's initial cards into their hand. Every
 * player other than the first also receives a Lucky Coin. Snapshots of the resulting hands are
 * stored on the argument, and doEvent takes no input variables.
 */
using TouhouCardEngine;
using TouhouCardEngine.Interfaces;
using MessagePack;
using System;
using UnityEngine;
using UnityEngine.UI;
using System.Threading.Tasks;
using TouhouCardEngine.Shared.Library;

namespace TouhouHeartstone
{
    public class StartEventDefine : EventDefine
    {
        public const string VAR_START_HAND_OFFENSIVE = "先手起始手牌";
        public const string VAR_START_HAND_DEFENSIVE = "后手起始手牌";

        [Obsolete]
        public override void Record(CardEngine game, EventArg arg, EventRecord record)
        {
            record.setCardStates(VAR_START_HAND_OFFENSIVE, arg);
            record.setCardStates(VAR_START_HAND_DEFENSIVE, arg);
        }

        public override async Task execute(IEventArg arg)
        {
            var game = arg.game;
            game.logger.logTrace("游戏开始");

            // The first player in sortedPlayers is treated as the offensive player, and every
            // later player is treated as defensive.
            var sortedPlayers = game.getSortedPlayers();
            var option = game.getOption();
            foreach (var player in sortedPlayers)
            {
                await player.setMaxGem(game, option.startGem);

                var init = player.getInit();
                // The init zone is both the calling object and the first argument, so its whole
                // contents move into the hand.
                await init.moveTo(game, init, player.getHand());
                if (player != sortedPlayers[0])
                {
                    await player.getHand().add(game, game.createCard(game.getDefine(1, ClassicCardID.LuckyCoin))); //给后手发一个幸运币
                    game.logger.logTrace($"由于后手行动{player}获得一张幸运币");
                    // The hand snapshot is taken after the coin is added, so it includes the coin.
                    // When there are more than two players, each later player overwrites this
                    // variable.
                    arg.setVar(VAR_START_HAND_DEFENSIVE, player.getHand().ToArray());
                }
                else
                    arg.setVar(VAR_START_HAND_OFFENSIVE, player.getHand().ToArray());
            }
        }

        public override string toString(EventArg arg)
        {
            return "游戏开始";
        }


        /// <summary>
        /// No variables are set here, because execute derives everything from the game and its
        /// options.
        /// </summary>
        public static Task<EventArg> doEvent(CardEngine game)
        {
            var define = game.getEventDefine<StartEventDefine>();
            var arg = new EventArg(game, define);
            return game.triggers.doEvent(arg);
        }
    }
}
