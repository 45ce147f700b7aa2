/*
 * Defines a graph entry node for a triggered card action: it declares its input and output ports
 * and, when run, copies the effect environment's arguments into its value outputs before passing
 * control to the action output. Each TargetChecker in targetCheckerList adds one target condition
 * input and one target card output, both tied to that checker's position in the list. Adding,
 * inserting or removing a checker rebuilds the inputs at once, while Define rebuilds the inputs
 * and then the outputs, disconnecting in the graph any port that was dropped. Tags and priority
 * are kept as default values of their inputs rather than as fields.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using TouhouCardEngine;
using TouhouCardEngine.Interfaces;

namespace TouhouHeartstone
{
    public class ActiveEntryNode : Node, ITargetCheckerNode, IEntryNode
    {
        private static PortDefine conditionPortDefine = PortDefine.Value(typeof(bool), conditionPortName, "触发条件", false, false);
        /// <summary>
        /// Every target condition input is built from this one define, so all of them share one
        /// name and are told apart only by paramIndex.
        /// </summary>
        private static PortDefine targetConditionPortDefine = PortDefine.Value(typeof(bool), targetConditionName, "目标{0}条件", false, false);
        private static PortDefine actionPortDefine = PortDefine.Control(actionPortName);
        private static PortDefine playerPortDefine = PortDefine.Value(typeof(Player), playerPortName, "玩家", false, false);
        private static PortDefine cardPortDefine = PortDefine.Value(typeof(Card), cardPortName, "卡牌", false, false);
        private static PortDefine tagsPortDefine = PortDefine.Value(typeof(EffectTagCollection), tagsPortName, "标签列表", false, true);
        private static PortDefine priorityPortDefine = PortDefine.Value(typeof(int), priorityPortName, "优先级", false, true);

        public const string conditionPortName = "condition";
        public const string targetConditionName = "targetCondition";
        public const string actionPortName = "action";
        public const string playerPortName = "玩家";
        public const string cardPortName = "卡牌";
        public const string targetPortName = "target{0}";
        public const string tagsPortName = "tags";
        public const string priorityPortName = "priority";

        /// <summary>
        /// Order matters: a checker's position is both the paramIndex of its target condition input
        /// and the number in its target output name.
        /// </summary>
        public List<TargetChecker> targetCheckerList { get; private set; } = new();

        /// <summary>
        /// Starts with the condition, tags and priority inputs and the action output only; the
        /// player, card and target outputs exist after Define has run.
        /// </summary>
        public ActiveEntryNode(int id)
        {
            this.id = id;

            inputList.Add(new ValueInput(this, conditionPortDefine));

            inputList.Add(new ValueInput(this, tagsPortDefine));

            inputList.Add(new ValueInput(this, priorityPortDefine));

            outputList.Add(new ControlOutput(this, actionPortDefine));
        }

        public override Task<ControlOutput> run(Flow flow)
        {
            // Each value output takes the environment argument whose name equals the port name, so
            // the 玩家 port receives the 玩家 argument.
            foreach (var port in outputPorts.OfType<ValueOutput>())
            {
                flow.setValue(port, flow.env.GetArgument(port.name), null);
            }

            // Runs after the loop above, so the entries of the target array replace whatever that
            // loop wrote into target ports; targets beyond the last target port are skipped.
            if (flow.env.GetArgument("目标卡牌") is Card[] targets)
            {
                for (int i = 0; i < targets.Length; i++)
                {
                    var portName = getTargetPortName(i);
                    var targetPort = getOutputPort<ValueOutput>(portName);
                    if (targetPort != null)
                    {
                        flow.setValue(targetPort, targets[i], null);
                    }
                }
            }

            return Task.FromResult(getOutputPort<ControlOutput>(actionPortName));
        }

        /// <summary>
        /// Inputs are rebuilt before outputs, and both lists are recomputed from the current target
        /// checkers.
        /// </summary>
        public void Define()
        {
            DefinitionConditions();
            DefinitionOutputs();
        }

        public ValueInput getTriggerCondtionValuePort()
        {
            return getInputPort<ValueInput>(conditionPortName);
        }

        public ControlOutput getActionOutputPort()
        {
            // Depends on the action port being first in outputList, which the constructor and
            // DefinitionOutputs both keep; otherwise the cast gives null.
            return outputList?.FirstOrDefault() as ControlOutput;
        }

        public ValueInput getTargetConditionPort(int index)
        {
            // Returns null when no target condition input has this index, for example before any
            // checker is added.
            return getInputPorts<ValueInput>().FirstOrDefault((p) =>
            {
                return p.name == targetConditionName && p.paramIndex == index;
            });
        }

        public ValueInput getTagsPort()
        {
            return getInputPort<ValueInput>(tagsPortName);
        }

        public ValueInput[] getTargetConditionPorts()
        {
            return getInputPorts<ValueInput>().Where((p) =>
            {
                return p.name == targetConditionName;
            }).ToArray();
        }

        public int getTargetCheckerIndex(TargetChecker checker)
        {
            return targetCheckerList.IndexOf(checker);
        }

        public void AddTargetChecker(TargetChecker checker)
        {
            InsertTargetChecker(targetCheckerList.Count, checker);
        }

        /// <summary>
        /// Sets the checker's back-reference, then rebuilds only the inputs, so a new target
        /// condition input appears at once while the target outputs wait for the next Define; an
        /// index outside 0..Count throws from List.Insert.
        /// </summary>
        public void InsertTargetChecker(int index, TargetChecker checker)
        {
            checker.node = this;
            targetCheckerList.Insert(index, checker);
            DefinitionConditions();
        }

        public void RemoveTargetChecker(int index)
        {
            // An out-of-range index throws here, before any checker or port is touched.
            var checker = targetCheckerList[index];
            checker.node = null;
            targetCheckerList.Remove(checker);
            DefinitionConditions();
        }

        public void setTags(params string[] value)
        {
            // The tag collection is the default value of the tags input; it is created and stored
            // on first use, then cleared and refilled in place, so a null argument leaves it
            // empty.
            var tags = getInputDefaultValue<EffectTagCollection>(tagsPortName);
            if (tags == null)
            {
                tags = new EffectTagCollection();
                setInputDefaultValue(tagsPortName, tags);
            }
            tags.Clear();
            if (value != null)
            {
                tags.AddRange(value);
            }
        }

        public string[] getTags()
        {
            // Gives null rather than an empty array when no tag collection was ever stored.
            return getInputDefaultValue<EffectTagCollection>(tagsPortName)?.ToArray();
        }

        public int getPriorty()
        {
            return getInputDefaultValue<int>(priorityPortName);
        }

        public override Node Clone()
        {
            // The copy has only the constructor's ports; default values and target checkers are
            // cloned, each cloned checker is pointed at the new node, and Define is not called
            // here.
            var node = new ActiveEntryNode(id);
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

            if (targetCheckerList != null && targetCheckerList.Count > 0)
            {
                foreach (var targetChecker in targetCheckerList)
                {
                    var checker = targetChecker.Clone();
                    checker.node = node;

                    node.targetCheckerList.Add(checker);
                }
            }

            return node;
        }

        private void DefinitionConditions()
        {
            // New input order: condition, one target condition per checker with paramIndex 0 to
            // n-1, tags, priority; with two checkers this gives five ports.
            var currentList = new List<IPort>() { getOrCreateInputPort(conditionPortDefine) };
            for (int i = 0; i < targetCheckerList.Count; i++)
            {
                currentList.Add(getOrCreateParamsValueInput(targetConditionPortDefine, i));
            }
            currentList.Add(getOrCreateInputPort(tagsPortDefine));
            currentList.Add(getOrCreateInputPort(priorityPortDefine));

            // Except is evaluated lazily, so it must be walked before inputList is cleared below;
            // any port left out, such as the index-1 condition after dropping to one checker,
            // loses all its links in the graph.
            var disconnects = inputList.Except(currentList);
            foreach (var disconnect in disconnects)
            {
                graph.disconnectAll(disconnect);
            }
            inputList.Clear();
            inputList.AddRange(currentList);
        }

        private void DefinitionOutputs()
        {
            // Action stays first because getActionOutputPort reads the first output; player and
            // card follow.
            var currentList = new List<IPort>
            {
                getOrCreateOutputPort(actionPortDefine),
                getOrCreateOutputPort(playerPortDefine),
                getOrCreateOutputPort(cardPortDefine),
            };

            for (int i = 0; i < targetCheckerList.Count; i++)
            {
                // Port names count from zero but the displayed number counts from one: checker 0
                // gets port target0, shown with the argument "1".
                var define = PortDefine.Value(typeof(Card), getTargetPortName(i), "目标卡牌{0}", false, false);
                define.displayNameArgs = new[] { (i + 1).ToString() };
                currentList.Add(getOrCreateOutputPort(define));
            }

            // As with the inputs, stale outputs are disconnected before the list is cleared, which
            // is what makes the lazy Except see them.
            var disconnects = outputList.Except(currentList);
            foreach (var disconnect in disconnects)
            {
                graph.disconnectAll(disconnect);
            }
            outputList.Clear();
            outputList.AddRange(currentList);
        }

        public static string getTargetPortName(int index)
        {
            // Index 2 gives "target2"; run and DefinitionOutputs both build names here, so the
            // written values and the declared ports stay matched.
            return string.Format(targetPortName, index);
        }
    }

}
