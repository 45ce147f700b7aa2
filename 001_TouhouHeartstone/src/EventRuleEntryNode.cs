/*
 * Entry node of an event rule graph. A trigger time is set at construction, and setEventDefine
 * supplies the event and timing type. Define then rebuilds the ports: one boolean condition input,
 * plus an action control output followed by one value output per event variable. When run, the
 * node copies each variable from the flow's event argument into its matching output and continues
 * through the action port.
 */
using System.Linq;
using System.Threading.Tasks;
using TouhouCardEngine;
using TouhouCardEngine.Interfaces;

namespace TouhouHeartstone
{
    public class EventRuleEntryNode : Node, IEntryNode
    {
        public const string actionPortName = "action";
        public const string conditionPortName = "condition";


        public static PortDefine actionPortDefine = PortDefine.Control(actionPortName, string.Empty);

        public static PortDefine conditionPortDefine = PortDefine.Value(typeof(bool), conditionPortName, "触发条件", false);


        public EventDefine define { get; private set; }


        public EventTriggerTimeType type { get; private set; }


        public EventTriggerTime triggerTime { get; private set; }


        public EventRuleEntryNode(EventTriggerTime triggerTime)
        {
            this.triggerTime = triggerTime;
        }

        /// <summary>
        /// Call this before Define. With define null, getOutputDefines yields nothing, and Define
        /// then disconnects and removes every output port.
        /// </summary>
        public void setEventDefine(EventDefine define, EventTriggerTimeType type)
        {
            this.define = define;
            this.type = type;
        }

        public virtual void Define()
        {
            DefinitionConditions();

            DefinitionOutputs();
        }

        public override Task<ControlOutput> run(Flow flow)
        {
            foreach (var output in outputPorts.OfType<ValueOutput>())
            {
                // Output names come from the event's variable infos, so each value is fetched from
                // the event argument under that same name.
                flow.setValue(output, flow.env.eventArg.getVar(output.name));
            }

            return Task.FromResult(getOutputPort<ControlOutput>(actionPortName));
        }

        public ValueInput getTriggerCondtionValuePort()
        {
            return getInputPort<ValueInput>(conditionPortName);
        }

        public ControlOutput getActionOutputPort()
        {
            // Relies on the action port being first in outputList, which getOutputDefines ensures
            // by yielding it before the variables. Returns null if the list is empty.
            return outputList?.FirstOrDefault() as ControlOutput;
        }

        public override Node Clone()
        {
            // Only the id, position, define, type, props and input defaults are copied. The
            // trigger time is cloned, while the define is shared by reference.
            var newEntryNode = new EventRuleEntryNode(triggerTime?.Clone())
            {
                id = id,
                posX = posX,
                posY = posY
            };
            newEntryNode.setEventDefine(define, type);

            if (propDict != null && propDict.Count > 0)
            {
                newEntryNode.propDict = CollectionHelper.Clone(propDict);
            }

            if (inputDefaultValueList != null && inputDefaultValueList.Count > 0)
            {
                foreach (var input in inputDefaultValueList)
                {
                    newEntryNode.inputDefaultValueList.Add(input.Clone());
                }
            }

            return newEntryNode;
        }

        private void DefinitionConditions()
        {
            var inputPorts = new System.Collections.Generic.List<IPort>
            {
                getOrCreateInputPort(conditionPortDefine)
            };

            // Ports left out of the new list are disconnected in the graph before the list is
            // replaced, so no edge keeps pointing at a removed port.
            foreach (var notExistPort in inputList.Except(inputPorts))
            {
                graph.disconnectAll(notExistPort);
            }
            inputList.Clear();
            inputList.AddRange(inputPorts);
        }

        private void DefinitionOutputs()
        {
            var outputPorts = new System.Collections.Generic.List<IPort>();
            foreach (var output in getOutputDefines())
            {
                outputPorts.Add(this.getOrCreateOutputPort(output));
            }

            // 已经不存在的节点
            // 断开连线
            foreach (var notExistPort in outputList.Except(outputPorts))
            {
                graph.disconnectAll(notExistPort);
            }
            outputList.Clear();
            outputList.AddRange(outputPorts);
        }

        private System.Collections.Generic.IEnumerable<PortDefine> getOutputDefines()
        {
            if (define == null) yield break;

            yield return actionPortDefine;

            var variables = define.getVariableInfos(type);

            if (variables != null)
            {

                foreach (var variable in variables)
                {

                    yield return PortDefine.Value(variable.type, variable.name);
                }
            }
        }
    }
}
