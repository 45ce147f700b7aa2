/*
 * Finds every dead card on each player's field, plus any dead item or master, and destroys them
 * together in one THHCard.destroy call. The collected cards are stored on the argument under
 * VAR_CLEARED_CARDS. doEvent sets no inputs, because the scan reads the live game state.
 */
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using TouhouCardEngine;
using TouhouCardEngine.Interfaces;

namespace TouhouHeartstone
{
    public class UpdateDeathEventDefine : EventDefine
    {
        public const string VAR_CLEARED_CARDS = "清理的卡牌";

        [System.Obsolete]
        public override void Record(CardEngine game, EventArg arg, EventRecord record)
        {
            record.setCardStates(VAR_CLEARED_CARDS,arg);
        }

        public override async Task execute(IEventArg arg)
        {
            var game = arg.game;
            List<Card> deathList = new List<Card>();
            foreach (var player in game.players)
            {
                // Null field slots are filtered out before isDead is called.
                deathList.AddRange(player.getField().Where((s) => { return s != null && s.isDead(game); }));
                var i = player.getItem();
                if (i != null && i.isDead(game))
                {
                    deathList.Add(i);
                }

                var master = player.getMaster();
                if (master != null && master.isDead(game))
                {
                    deathList.Add(master);
                }
            }

            // Destruction is skipped when nothing has died or when the game is no longer running.
            if (deathList.Count > 0 && game.isRunning)
            {
                await THHCard.destroy(deathList, game);
            }
            // The list is stored in every case, so it can be empty, or it can list cards that were
            // not destroyed because the game had stopped.
            arg.setVar(VAR_CLEARED_CARDS, deathList.ToArray());
        }

        public override string toString(EventArg arg)
        {
            return "死亡结算";
        }

        public static Task<EventArg> doEvent(CardEngine game)
        {
            var define = game.getEventDefine<UpdateDeathEventDefine>();
            var arg = new EventArg(game, define);
            return game.triggers.doEvent(arg);
        }
    }
}
