/*
 * This node is where a passive effect's graph starts. Its inputs hold the trigger condition, the
 * tag list, the priority and the piles where the effect applies; the getters read these as default
 * values set on the node. Its outputs are control ports for the main action and for enabling and
 * disabling. Define rebuilds the port lists from the static port definitions, and subclasses can
 * add outputs by overriding the two output-definition lists. Running the node just returns the
 * action output, so the flow continues from whatever is joined to it.
 */
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using TouhouCardEngine;
using TouhouCardEngine.Interfaces;

namespace TouhouHeartstone
{
    /// <summary>
    /// Entry node of a passive effect: its condition, tags, priority and the piles it holds in,
    /// the action it runs, and the actions run when it is enabled and disabled.
    /// </summary>
    public class PassiveEntryNode : Node, IEntryNode
    {
        protected static PortDefine conditionPortDefine = PortDefine.Value(typeof(bool), conditionPortName, "触发条件", false, false);
        protected static PortDefine tagsPortDefine = PortDefine.Value(typeof(EffectTagCollection), tagsPortName, "标签列表", false, true);
        protected static PortDefine priorityPortDefine = PortDefine.Value(typeof(int), priorityPortName, "优先级", false, true);
        protected static PortDefine pileListPortDefine = PortDefine.Value(typeof(PileNameRange), pileListPortName, "生效区域", false, true);
        protected static PortDefine actionPortDefine = PortDefine.Control(actionPortName);
        protected static PortDefine enablePortDefine = PortDefine.Control(enablePortName, "启用时");
        protected static PortDefine disablePortDefine = PortDefine.Control(disablePortName, "禁用时");
        public const string conditionPortName = "condition";
        public const string tagsPortName = "tags";
        public const string priorityPortName = "priority";
        public const string pileListPortName = "pileList";
        public const string actionPortName = "action";
        public const string enablePortName = "onEnable";
        public const string disablePortName = "onDisable";
        public PassiveEntryNode()
        {
            // Ports are built in the constructor, so a new node has every port before any getter
            // asks for one.
            Define();
        }
        public override Task<ControlOutput> run(Flow flow)
        {
            return Task.FromResult(getOutputPort<ControlOutput>(actionPortName));
        }
        public void Define()
        {
            // Inputs are rebuilt in a fixed order: condition, tags, priority, then pile list.
            inputList.Clear();
            foreach (var define in new[] { conditionPortDefine, tagsPortDefine, priorityPortDefine, pileListPortDefine })
                inputList.Add(getOrCreateInputPort(define));
            // Control outputs come first, then value outputs, each in the order its define list
            // yields them.
            var outputs = GetControlOutputDefines().Concat(GetValueOutputDefines()).Select(getOrCreateOutputPort).ToList();
            // Any output port no longer among the definitions has all its connections removed
            // before it is dropped. This keeps links from pointing at a port that is gone.
            foreach (var port in outputList.Except(outputs))
                graph?.disconnectAll(port);
            outputList.Clear();
            outputList.AddRange(outputs);
        }
        /// <summary>
        /// Subclasses may override this to yield more control outputs. The base order is action,
        /// enable, disable.
        /// </summary>
        protected virtual IEnumerable<PortDefine> GetControlOutputDefines()
        {
            yield return actionPortDefine;
            yield return enablePortDefine;
            yield return disablePortDefine;
        }
        protected virtual IEnumerable<PortDefine> GetValueOutputDefines()
        {
            yield break;
        }
        public ValueInput getTriggerCondtionValuePort() => getInputPort<ValueInput>(conditionPortName);
        public ControlOutput getActionOutputPort() => getOutputPort<ControlOutput>(actionPortName);
        public ControlOutput getEnableActionPort() => getOutputPort<ControlOutput>(enablePortName);
        public ControlOutput getDisableActionPort() => getOutputPort<ControlOutput>(disablePortName);
        public void setTags(params string[] value)
        {
            // A null tag list is stored as an empty collection rather than null.
            setInputDefaultValue(tagsPortName, new EffectTagCollection(value ?? new string[0]));
        }
        /// <summary>
        /// This returns null, not an empty array, when no tag collection has been set.
        /// </summary>
        public string[] getTags() => getInputDefaultValue<EffectTagCollection>(tagsPortName)?.ToArray();
        public int getPriorty() => getInputDefaultValue<int>(priorityPortName);
        public void setPiles(params string[] value)
        {
            setInputDefaultValue(pileListPortName, new PileNameRange(value ?? new string[0]));
        }
        public PileNameRange getPiles()
        {
            var value = getInputDefaultValue<PileNameCollection>(pileListPortName);
            // A stored PileNameRange is returned as it is, and any other PileNameCollection is
            // wrapped in a new PileNameRange. A null value stays null.
            return value as PileNameRange ?? (value != null ? new PileNameRange(value) : null);
        }
        public override Node Clone()
        {
            // The clone copies the id and position. The constructor gives it fresh ports, and its
            // connections are not set here.
            var node = new PassiveEntryNode { id = id, posX = posX, posY = posY };
            if (propDict != null && propDict.Count > 0)
                node.propDict = CollectionHelper.Clone(propDict);
            // Each input default value is cloned, so the tags, priority, condition and piles carry
            // over.
            foreach (var input in inputDefaultValueList)
                node.inputDefaultValueList.Add(input.Clone());
            return node;
        }
    }
}
