/*
 * Defines an entry node started by a game event at a given trigger time. Its value outputs are
 * derived from the event definition's variable list for that time, and on run each one is filled
 * from the event argument variable of the same name before control passes to the action output.
 */
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using TouhouCardEngine;
using TouhouCardEngine.Interfaces;

namespace TouhouHeartstone
{
    public class EventEntryNode : PassiveEntryNode, IEntryNode
    {
        public EventDefine define { get; private set; }

        public EventTriggerTimeType type { get; private set; }

        public EventTriggerTime triggerTime { get; private set; }

        public EventEntryNode(EventTriggerTime triggerTime)
        {
            this.triggerTime = triggerTime;
        }

        public void setEventDefine(EventDefine define, EventTriggerTimeType type)
        {
            this.define = define;
            this.type = type;
        }

        /// <summary>
        /// Unlike the other entry nodes, values come from the event argument's variables rather
        /// than from environment arguments.
        /// </summary>
        public override Task<ControlOutput> run(Flow flow)
        {
            foreach (var port in outputPorts.OfType<ValueOutput>())
            {
                flow.setValue(port, flow.env.eventArg.getVar(port.name), null);
            }

            return Task.FromResult(getOutputPort<ControlOutput>(actionPortName));
        }

        protected override IEnumerable<PortDefine> GetValueOutputDefines()
        {
            // Without an event definition the node declares no value outputs.
            if (define == null)
            {
                yield break;
            }

            // Variables are looked up for the trigger time's own type; each one becomes a value
            // port whose name matches the event variable that run reads.
            var vars = define.getVariableInfos(triggerTime.type);
            if (vars != null)
            {
                foreach (var v in vars)
                {
                    yield return PortDefine.Value(v.type, v.name, false, false);
                }
            }
        }

        protected override IEnumerable<PortDefine> GetControlOutputDefines()
        {
            yield return actionPortDefine;
        }

        public override Node Clone()
        {
            // The copy shares the same trigger time, event definition and type objects; only
            // properties and default values are cloned.
            var node = new EventEntryNode(triggerTime);
            node.setEventDefine(define, type);
            node.id = id;
            node.posX = posX;
            node.posY = posY;

            if (propDict != null && propDict.Count > 0)
            {
                node.propDict = CollectionHelper.Clone(propDict);
            }

            if (inputDefaultValueList != null && inputDefaultValueList.Count > 0)
            {
                foreach (var input in inputDefaultValueList)
                {
                    node.inputDefaultValueList.Add(input.Clone());
                }
            }

            return node;
        }
    }
}
