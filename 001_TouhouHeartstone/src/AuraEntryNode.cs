/*
 * Defines the graph entry node for an aura: a buff definition, a condition and two pile-name
 * ranges as inputs, and on run the target card and target buff are taken from the effect
 * environment before control moves to the action output. The pile inputs hold PileNameRange
 * objects as their default values; the get methods make sure such an object exists and is stored,
 * and the set methods edit that stored object in place. Cloning copies id, position, properties
 * and input default values onto a fresh node whose ports come from the constructor.
 */
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using TouhouCardEngine;
using TouhouCardEngine.Interfaces;

namespace TouhouHeartstone
{
    public class AuraEntryNode : Node, IEntryNode
    {
        protected static PortDefine conditionPortDefine = PortDefine.Value(typeof(bool), conditionPortName, "生效条件", false, false);
        protected static PortDefine buffDefinePortDefine = PortDefine.Value(typeof(BuffDefine), buffDefineName, "增益定义", false, false);
        protected static PortDefine pileListPortDefine = PortDefine.Value(typeof(PileNameRange), pileListPortName, "生效区域", false, true);
        protected static PortDefine rangeListPortDefine = PortDefine.Value(typeof(PileNameRange), rangeListPortName, "作用区域", false, true);
        protected static PortDefine actionPortDefine = PortDefine.Control(actionPortName);
        protected static PortDefine targetCardPortDefine = PortDefine.Value(typeof(Card), targetCardName, "目标卡牌", false, false);
        protected static PortDefine targetBuffPortDefine = PortDefine.Value(typeof(Buff), targetBuffName, "目标增益", false, false);

        public const string conditionPortName = "condition";
        public const string actionPortName = "action";
        public const string pileListPortName = "pileList";
        public const string rangeListPortName = "rangeList";

        public const string conditionName = "condition";
        public const string buffDefineName = "buffDefine";

        public const string targetCardName = "targetCard";
        public const string targetBuffName = "targetBuff";

        /// <summary>
        /// Port order is fixed here; action must stay the first output because getActionOutputPort
        /// reads the first entry.
        /// </summary>
        public AuraEntryNode()
        {
            inputList.Add(new ValueInput(this, buffDefinePortDefine));

            inputList.Add(new ValueInput(this, conditionPortDefine));

            inputList.Add(new ValueInput(this, pileListPortDefine));

            inputList.Add(new ValueInput(this, rangeListPortDefine));

            outputList.Add(new ControlOutput(this, actionPortDefine));

            outputList.Add(new ValueOutput(this, targetCardPortDefine));
            outputList.Add(new ValueOutput(this, targetBuffPortDefine));
        }

        public override Task<ControlOutput> run(Flow flow)
        {
            // Only the targetCard and targetBuff outputs are value outputs, so each takes the
            // environment argument with the same name.
            foreach (var port in outputPorts.OfType<ValueOutput>())
            {
                flow.setValue(port, flow.env.GetArgument(port.name), null);
            }

            return Task.FromResult(getOutputPort<ControlOutput>(actionPortName));
        }

        public ValueInput getTriggerCondtionValuePort()
        {
            // conditionName and conditionPortName hold the same string, so this finds the
            // condition input.
            return getInputPort<ValueInput>(conditionName);
        }

        public ControlOutput getActionOutputPort()
        {
            return outputList?.FirstOrDefault() as ControlOutput;
        }

        public ValueInput getPilesPort()
        {
            return getInputPort<ValueInput>(pileListPortName);
        }

        /// <summary>
        /// Clears the stored range and refills it; a null argument leaves the pile list empty.
        /// </summary>
        public void setPiles(params string[] value)
        {
            var piles = getPiles();
            piles.Clear();
            if (value != null)
            {
                piles.AddRange(value);
            }
        }

        public PileNameRange getPiles()
        {
            // The stored value may be a plain PileNameCollection or nothing; in both cases a
            // PileNameRange is built from it and written back, so later calls and setPiles work on
            // that same stored range.
            var value = getInputDefaultValue<PileNameCollection>(pileListPortName);
            if (value is not PileNameRange range)
            {
                range = value is not null ? new PileNameRange(value) : new PileNameRange();
                setInputDefaultValue(pileListPortName, range);
            }
            return range;
        }

        /// <summary>
        /// Same pattern as setPiles, applied to the range list input.
        /// </summary>
        public void setRanges(params string[] value)
        {
            var piles = getRanges();
            piles.Clear();
            if (value != null)
            {
                piles.AddRange(value);
            }
        }

        public PileNameRange getRanges()
        {
            // Same conversion as getPiles: a stored collection that is not yet a PileNameRange is
            // wrapped and saved back, and an empty range is stored when nothing is there.
            var value = getInputDefaultValue<PileNameCollection>(rangeListPortName);
            if (value is not PileNameRange range)
            {
                range = value is not null ? new PileNameRange(value) : new PileNameRange();
                setInputDefaultValue(rangeListPortName, range);
            }
            return range;
        }

        public override Node Clone()
        {
            // The constructor takes no id, so it is copied afterwards; default values are cloned
            // one by one so edits to the copy's ranges leave this node's ranges alone.
            var node = new AuraEntryNode();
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
