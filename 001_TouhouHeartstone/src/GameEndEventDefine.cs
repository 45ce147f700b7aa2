/*
 * Announces the end of a game, carrying the array of winning players as its only variable. doEvent
 * packs the winners into an EventArg and sends it through the engine's triggers. execute does
 * nothing itself, and toString joins the winners into a readable line.
 */
using System;
using System.Linq;
using System.Threading.Tasks;
using TouhouCardEngine;
using TouhouCardEngine.Interfaces;

namespace TouhouHeartstone
{
    public class GameEndEventDefine : EventDefine
    {
        public const string VAR_WINNERS = "获胜玩家";

        [Obsolete]
        public override void Record(CardEngine game, EventArg arg, EventRecord record)
        {
            // Record passes the whole arg and the variable name to the record, which reads the
            // winners from it.
            record.setVar(VAR_WINNERS, arg);
        }

        public override Task execute(IEventArg arg)
        {
            return Task.CompletedTask;
        }

        public override string toString(EventArg arg)
        {
            Player[] winners = arg.getVar<Player[]>(VAR_WINNERS);
            // Players are joined with commas, e.g. two winners print as "A,B" after the prefix;
            // each element's text comes from its ToString.
            string winnersString = string.Join<Player>(",", winners);
            return "游戏结束，获胜者为：" + winnersString;
        }

        public static Task<EventArg> doEvent(CardEngine game, Player[] winners)
        {
            GameEndEventDefine eventDefine = game.getEventDefine<GameEndEventDefine>();
            EventArg arg = new EventArg(game, eventDefine);
            arg.setVar(VAR_WINNERS, winners);
            return game.triggers.doEvent(arg);
        }
    }
}
