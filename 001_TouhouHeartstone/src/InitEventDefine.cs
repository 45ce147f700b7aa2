/*
 * Marks game initialization as an event. When run, it registers MasterItemAttackBuffDefine with
 * the engine. doEvent sends the event, which has no variables, through game.triggers.
 */
using System;
using System.Threading.Tasks;
using TouhouCardEngine;
using TouhouCardEngine.Interfaces;

namespace TouhouHeartstone
{
    public class InitEventDefine : EventDefine
    {
        [Obsolete]
        public override void Record(CardEngine game, EventArg arg, EventRecord record)
        {
        }

        public override Task execute(IEventArg arg)
        {
            // Registration happens when the event executes, not when doEvent is called. That buff
            // define only exists in the engine once the event has run.
            arg.game.addBuffDefine(new MasterItemAttackBuffDefine());
            return Task.CompletedTask;
        }

        public override string toString(EventArg arg)
        {
            return "初始化";
        }

        public static Task<EventArg> doEvent(CardEngine game)
        {
            InitEventDefine eventDefine = game.getEventDefine<InitEventDefine>();
            EventArg arg = new EventArg(game, eventDefine);
            return game.triggers.doEvent(arg);
        }
    }
}
