/*
 * Entry node of a game rule graph whose ports depend on a GameRuleLogicType. The constructor
 * builds input ports from getInputDefines and output ports with the action control port first,
 * followed by getOutputDefines. Define later reconciles these lists against the same definitions
 * and keeps any port whose define matches. At run time each value output is filled from the flow
 * environment's argument of the same name, and control continues through the action port.
 */
using System.Linq;
using System.Threading.Tasks;
using TouhouCardEngine;
using TouhouCardEngine.Interfaces;

namespace TouhouHeartstone
{
    public class GameRuleEntryNode : Node, IEntryNode
    {
        public const string actionPortName = "action";
        public const string playerPortName = "玩家";
        static PortDefine actionPortDefine = PortDefine.Control(actionPortName, string.Empty);
        static PortDefine playerPortDefine = PortDefine.Value(typeof(Player), playerPortName);
        public GameRuleLogicType logicType { get; private set; }

        public GameRuleEntryNode(int id, GameRuleLogicType logicType)
        {
            this.id = id;
            this.logicType = logicType;
            foreach (var inputDefine in getInputDefines())
            {
                // Each define becomes a control or value port according to its port type. The base
                // getInputDefines yields none, so only an override adds inputs here.
                inputList.Add(inputDefine.GetPortType() == PortType.Control ? (IPort)new ControlInput(this, inputDefine) : (IPort)new ValueInput(this, inputDefine));
            }

            // The action port goes in first because getActionOutputPort returns the first output.
            outputList.Add(new ControlOutput(this, actionPortDefine));
            foreach (var outputDefine in getOutputDefines())
            {
                outputList.Add(outputDefine.GetPortType() == PortType.Control ? (IPort)new ControlOutput(this, outputDefine) : (IPort)new ValueOutput(this, outputDefine));
            }
        }

        public override Task<ControlOutput> run(Flow flow)
        {
            foreach (var output in outputPorts.OfType<ValueOutput>())
            {
                // For PlayerEnter and PlayerExit, this reads the argument named 玩家 into the player
                // port.
                flow.setValue(output, flow.env.GetArgument(output.name));
            }
            return Task.FromResult(getActionOutputPort());
        }

        public void Define()
        {
            DefinitionInputs();

            DefinitionOutputs();
        }

        public ControlOutput getActionOutputPort()
        {
            return outputList?.FirstOrDefault() as ControlOutput;
        }

        public override Node Clone()
        {
            // Passing id and logicType lets the constructor rebuild the same ports, so only
            // position, props and input defaults are copied afterward.
            var newEntryNode = new GameRuleEntryNode(id, logicType)
            {
                posX = posX,
                posY = posY
            };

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

        private void DefinitionInputs()
        {
            // These local finders return an existing port whose define equals the wanted one,
            // otherwise a new port, so kept ports and their connections survive.
            ControlInput controlInput(PortDefine portDefine)
            {
                return inputList
                    .OfType<ControlInput>()
                    .FirstOrDefault(p => p.define.Equals(portDefine))
                            ?? new ControlInput(this, portDefine);
            }
            ValueInput valueInput(PortDefine portDefine)
            {
                return inputList
                    .OfType<ValueInput>()
                    .FirstOrDefault(r => r.define.Equals(portDefine))
                            ?? new ValueInput(this, portDefine);
            }

            var inputPorts = new System.Collections.Generic.List<IPort>();
            foreach (var inputDefine in getInputDefines())
            {
                inputPorts.Add(inputDefine.GetPortType() == PortType.Control ? controlInput(inputDefine) : (IPort)valueInput(inputDefine));
            }

            // 已经不存在的节点
            // 断开连线
            foreach (var notExistPort in inputList.Except(inputPorts))
            {
                // Ports left out of the rebuilt list lose all their graph connections before the
                // list is replaced.
                graph.disconnectAll(notExistPort);
            }
            inputList.Clear();
            inputList.AddRange(inputPorts);
        }

        private void DefinitionOutputs()
        {
            ControlOutput controlOutput(PortDefine portDefine)
            {
                return outputList
                    .OfType<ControlOutput>()
                    .FirstOrDefault(n => n.define.Equals(portDefine))
                            ?? new ControlOutput(this, portDefine);
            }
            ValueOutput valueOutput(PortDefine portDefine)
            {
                return outputList
                    .OfType<ValueOutput>()
                    .FirstOrDefault(r => r.define.Equals(portDefine))
                            ?? new ValueOutput(this, portDefine);
            }

            // The action port is placed first again, matching the order the constructor uses.
            var outputPorts = new System.Collections.Generic.List<IPort> { controlOutput(actionPortDefine) };
            foreach (var outputDefine in getOutputDefines())
            {
                outputPorts.Add(outputDefine.GetPortType() == PortType.Control ? controlOutput(outputDefine) : (IPort)valueOutput(outputDefine));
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

        protected virtual System.Collections.Generic.IEnumerable<PortDefine> getOutputDefines()
        {
            // In this class only PlayerEnter and PlayerExit expose an extra output, a Player value
            // port. Any other logic type has just the action port.
            switch (logicType)
            {
                case GameRuleLogicType.PlayerEnter:
                case GameRuleLogicType.PlayerExit:
                    yield return playerPortDefine;
                    break;
            }
        }

        protected virtual System.Collections.Generic.IEnumerable<PortDefine> getInputDefines()
        {
            // No inputs by default. An override can add some, and both the constructor and
            // DefinitionInputs read this method.
            yield break;
        }
    }
}
