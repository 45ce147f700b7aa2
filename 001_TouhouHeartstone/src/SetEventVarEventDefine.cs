/*
 * Turns a change to one variable on another event's argument into an event of its own. doEvent
 * reads the current value and packs the target event, the variable name, and the old and new
 * values into a new EventArg, then passes it to the trigger system. execute writes the value held
 * under VAR_AFTER_VALUE into the wrapped event. toString reports the change using the old value
 * that doEvent captured.
 */
using System.Threading.Tasks;
using TouhouCardEngine;
using Interfaces = TouhouCardEngine.Interfaces;

namespace TouhouHeartstone {
    public class SetEventVarEventDefine : EventDefine
    {
        public const string VAR_EVENT = "事件";
        public const string VAR_VAR_NAME = "事件变量名";
        public const string VAR_BEFORE_VALUE = "原值";
        public const string VAR_AFTER_VALUE = "值";

        public static Task<EventArg> doEvent(CardEngine game, Interfaces.IEventArg eventArg, string varName, object afterValue)
        {
            // The old value is captured before the event is dispatched, so toString can still show
            // it after execute overwrites the variable.
            var beforeValue = eventArg.getVar(varName);
            var define = game.getEventDefine<SetEventVarEventDefine>();
            var arg = new EventArg(game, define);

            arg.setVar(VAR_EVENT, eventArg);
            arg.setVar(VAR_VAR_NAME, varName);
            arg.setVar(VAR_BEFORE_VALUE, beforeValue);
            arg.setVar(VAR_AFTER_VALUE, afterValue);

            return game.triggers.doEvent(arg);
        }

        [System.Obsolete]
        public override void Record(CardEngine game, EventArg arg, EventRecord record)
        {
            record.setVar(VAR_EVENT, arg);
            record.setVar(VAR_VAR_NAME, arg);
            //记录值涉及使用的类型判定
            var value = arg.getVar<object>(VAR_AFTER_VALUE);
            if(value is Card cardState)
            {
                record.setCardState(VAR_AFTER_VALUE, cardState);
            }
            else if (value is Card[] cardStates)
            {
                record.setCardStates(VAR_AFTER_VALUE, cardStates);
            }
            else
            {
                record.setVar(VAR_AFTER_VALUE, value);
            }
        }

        public override Task execute(Interfaces.IEventArg arg)
        {
            var eventArg = arg.getVar< Interfaces.IEventArg>(VAR_EVENT);
            var varName = arg.getVar<string>(VAR_VAR_NAME);
            var value = arg.getVar<object>(VAR_AFTER_VALUE);

            // Changes the wrapped event's argument, not this event's own variables.
            eventArg.setVar(varName, value);
            return Task.CompletedTask;
        }

        public override string toString(EventArg arg)
        {
            var eventArg = arg.getVar< Interfaces.IEventArg>(VAR_EVENT);
            var varName = arg.getVar<string>(VAR_VAR_NAME);
            var before = arg.getVar<object>(VAR_BEFORE_VALUE);
            var after = arg.getVar<object>(VAR_AFTER_VALUE);
            // Produces a trace line that names the target event, the variable, and the before and
            // after values.
            return $"将事件({eventArg})的变量{varName}从{before}变为{after}";
        }
    }
}
