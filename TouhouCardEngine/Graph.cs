using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using TouhouCardEngine.Interfaces;

namespace TouhouCardEngine
{
    public enum PortType
    {
        Control,
        Value
    }

    /// <summary>
    /// The kind, name and type of a node's port.
    /// </summary>
    public class PortDefine : IEquatable<PortDefine>
    {
        public PortType portType;
        public Type type;
        public string name;
        public string displayName;
        public string[] displayNameArgs;
        public bool isParams;
        public bool isHidden;
        public static PortDefine Value(Type type, string name, string displayName = null, bool isParams = false, bool isHidden = false)
        {
            return new PortDefine { portType = PortType.Value, type = type, name = name, displayName = displayName ?? name, isParams = isParams, isHidden = isHidden };
        }
        public static PortDefine Value(Type type, string name, bool isParams, bool isHidden) => Value(type, name, name, isParams, isHidden);
        public static PortDefine Control(string name, string displayName = null)
        {
            return new PortDefine { portType = PortType.Control, name = name, displayName = displayName ?? name };
        }
        public PortType GetPortType() => portType;
        public bool Equals(PortDefine other) => other is not null && other.portType == portType && other.name == name && other.type == type;
        public override bool Equals(object obj) => obj is PortDefine other && Equals(other);
        public override int GetHashCode() => HashCode.Combine(portType, name, type);
        public override string ToString() => name;
    }

    public interface IPort : ITraversable
    {
        Node node { get; }
        PortDefine define { get; }
        string name { get; }
    }

    public abstract class Port : IPort
    {
        protected Port(Node node, PortDefine define, int paramIndex = -1)
        {
            this.node = node;
            this.define = define;
            this.paramIndex = paramIndex;
        }
        public Node node { get; }
        public PortDefine define { get; }
        public string name => define.name;
        public int paramIndex { get; }
        public override string ToString() => $"{node}.{name}{(paramIndex >= 0 ? "[" + paramIndex + "]" : "")}";
    }
    public class ControlInput : Port
    {
        public ControlInput(Node node, PortDefine define, int paramIndex = -1) : base(node, define, paramIndex) { }
    }
    public class ControlOutput : Port
    {
        public ControlOutput(Node node, PortDefine define, int paramIndex = -1) : base(node, define, paramIndex) { }
        public ControlInput getConnectedInputPort() => node?.graph?.connections.FirstOrDefault(c => c.output == this).input as ControlInput;
    }
    public class ValueInput : Port
    {
        public ValueInput(Node node, PortDefine define, int paramIndex = -1) : base(node, define, paramIndex) { }
        public ValueOutput getConnectedOutputPort() => node?.graph?.connections.FirstOrDefault(c => c.input == this).output as ValueOutput;
        /// <summary>
        /// The input gives a value when it is joined to an output or has a default value.
        /// </summary>
        public bool hasValue() => getConnectedOutputPort() != null || node.hasInputDefaultValue(name, paramIndex);
    }
    public class ValueOutput : Port
    {
        public ValueOutput(Node node, PortDefine define, int paramIndex = -1) : base(node, define, paramIndex) { }
    }

    /// <summary>
    /// A default value typed into a node's input.
    /// </summary>
    [Serializable]
    public class SerializableInputDefaultValue
    {
        public string name;
        public int paramIndex = -1;
        public object value;
        public SerializableInputDefaultValue Clone() => new SerializableInputDefaultValue
        {
            name = name,
            paramIndex = paramIndex,
            value = value is ICloneable cloneable ? cloneable.Clone() : value is PileNameRange range ? new PileNameRange(range) : value is PileNameCollection piles ? new PileNameCollection(piles) : value is EffectTagCollection tags ? new EffectTagCollection(tags) : value
        };
    }

    /// <summary>
    /// One step of a graph: reads its value inputs, does its work, and names the control output to go on from.
    /// </summary>
    public abstract class Node : ITraversable
    {
        public int id;
        public float posX;
        public float posY;
        public ActionGraph graph;
        public List<IPort> inputList = new List<IPort>();
        public List<IPort> outputList = new List<IPort>();
        public Dictionary<string, object> propDict = new Dictionary<string, object>();
        public List<SerializableInputDefaultValue> inputDefaultValueList = new List<SerializableInputDefaultValue>();
        public IEnumerable<IPort> inputPorts => inputList;
        public IEnumerable<IPort> outputPorts => outputList;
        public abstract Task<ControlOutput> run(Flow flow);
        public abstract Node Clone();
        /// <summary>
        /// Works out what a value output gives; nodes that only pass values from run have nothing to add.
        /// </summary>
        public virtual Task<object> getValue(Flow flow, ValueOutput output) => Task.FromResult(flow.getCachedValue(output));

        public T getInputPort<T>(string name) where T : IPort => inputList.OfType<T>().FirstOrDefault(p => p.name == name);
        public T getOutputPort<T>(string name) where T : IPort => outputList.OfType<T>().FirstOrDefault(p => p.name == name);
        public T[] getInputPorts<T>() where T : IPort => inputList.OfType<T>().ToArray();
        public T[] getOutputPorts<T>() where T : IPort => outputList.OfType<T>().ToArray();

        public bool hasInputDefaultValue(string name, int paramIndex = -1) => inputDefaultValueList.Any(v => v.name == name && v.paramIndex == paramIndex);
        public object getInputDefaultValue(string name, int paramIndex = -1) => inputDefaultValueList.FirstOrDefault(v => v.name == name && v.paramIndex == paramIndex)?.value;
        public T getInputDefaultValue<T>(string name, int paramIndex = -1) => PropHelper.convert<T>(getInputDefaultValue(name, paramIndex));
        public void setInputDefaultValue(string name, object value, int paramIndex = -1)
        {
            var item = inputDefaultValueList.FirstOrDefault(v => v.name == name && v.paramIndex == paramIndex);
            if (item == null)
                inputDefaultValueList.Add(new SerializableInputDefaultValue { name = name, paramIndex = paramIndex, value = value });
            else
                item.value = value;
        }

        public IPort getOrCreateInputPort(PortDefine define)
        {
            return inputList.FirstOrDefault(p => p.define.Equals(define) && (p as Port)?.paramIndex < 0)
                ?? (define.portType == PortType.Control ? new ControlInput(this, define) : (IPort)new ValueInput(this, define));
        }
        public IPort getOrCreateOutputPort(PortDefine define)
        {
            return outputList.FirstOrDefault(p => p.define.Equals(define))
                ?? (define.portType == PortType.Control ? new ControlOutput(this, define) : (IPort)new ValueOutput(this, define));
        }
        public ValueInput getOrCreateParamsValueInput(PortDefine define, int index)
        {
            return inputList.OfType<ValueInput>().FirstOrDefault(p => p.define.Equals(define) && p.paramIndex == index)
                ?? new ValueInput(this, define, index);
        }
        public override string ToString() => $"{GetType().Name}({id})";
    }

    /// <summary>
    /// A joint from an output port to an input port.
    /// </summary>
    public struct NodeConnection
    {
        public IPort output;
        public IPort input;
    }

    /// <summary>
    /// The nodes of an effect or rule and the joints between their ports.
    /// </summary>
    public class ActionGraph
    {
        public List<Node> nodes = new List<Node>();
        public List<NodeConnection> connections = new List<NodeConnection>();
        public int getUniqueNodeId() => nodes.Count == 0 ? 1 : nodes.Max(n => n.id) + 1;
        public void addNode(Node node)
        {
            node.graph = this;
            nodes.Add(node);
        }
        /// <summary>
        /// Joins an output to an input. A value input and a control output have one joint at most.
        /// </summary>
        public void connect(IPort output, IPort input)
        {
            connections.RemoveAll(c => (input is ValueInput && c.input == input) || (output is ControlOutput && c.output == output));
            connections.Add(new NodeConnection { output = output, input = input });
        }
        public void disconnectAll(IPort port) => connections.RemoveAll(c => c.input == port || c.output == port);
        public ActionGraph Clone()
        {
            var graph = new ActionGraph();
            foreach (var node in nodes)
                graph.addNode(node.Clone());
            foreach (var c in connections)
            {
                var output = graph.nodes.FirstOrDefault(n => n.id == c.output.node.id)?.outputList.FirstOrDefault(p => p.define.Equals(c.output.define));
                var input = graph.nodes.FirstOrDefault(n => n.id == c.input.node.id)?.inputList.FirstOrDefault(p => p.define.Equals(c.input.define) && (p as Port).paramIndex == (c.input as Port).paramIndex);
                if (output != null && input != null)
                    graph.connections.Add(new NodeConnection { output = output, input = input });
            }
            return graph;
        }
    }

    /// <summary>
    /// What a flow runs with: the game, card, buff, event and effect, and named arguments.
    /// </summary>
    public class FlowEnv
    {
        public FlowEnv(CardEngine game, ICard card = null, IBuff buff = null, IEventArg eventArg = null, Effect effect = null)
        {
            this.game = game;
            this.card = card as Card;
            this.buff = buff as Buff;
            this.eventArg = eventArg as EventArg;
            this.effect = effect;
        }
        public CardEngine game { get; }
        public Card card { get; }
        public Buff buff { get; }
        public EventArg eventArg { get; }
        public Effect effect { get; }
        public object GetArgument(string name) => name != null && arguments.TryGetValue(name, out var value) ? value : null;
        public void SetArgument(string name, object value) => arguments[name] = value;
        readonly Dictionary<string, object> arguments = new Dictionary<string, object>();
    }

    /// <summary>
    /// Values set while a loop or branch runs; they are dropped when the scope is left.
    /// </summary>
    public class FlowScope
    {
        public FlowScope parent;
        public Dictionary<ValueOutput, object> values = new Dictionary<ValueOutput, object>();
    }

    /// <summary>
    /// One run of a graph: it goes from a control output along the joints, node by node,
    /// and reads each value input from the output it is joined to or from its default value.
    /// </summary>
    public class Flow
    {
        public Flow(FlowEnv env)
        {
            this.env = env;
            currentScope = new FlowScope();
        }
        public Flow(CardEngine game, ICard card, IBuff buff, EventArg eventArg, Effect effect) : this(new FlowEnv(game, card, buff, eventArg, effect))
        {
        }
        public FlowEnv env { get; }
        public FlowScope currentScope { get; private set; }
        public FlowScope EnterScope()
        {
            currentScope = new FlowScope { parent = currentScope };
            return currentScope;
        }
        public void ExitScope()
        {
            if (currentScope.parent != null)
                currentScope = currentScope.parent;
        }
        public void setValue(ValueOutput port, object value, FlowScope scope = null)
        {
            (scope ?? currentScope).values[port] = value;
        }
        public object getCachedValue(ValueOutput port)
        {
            for (var scope = currentScope; scope != null; scope = scope.parent)
            {
                if (scope.values.TryGetValue(port, out var value))
                    return value;
            }
            return null;
        }
        bool hasCachedValue(ValueOutput port)
        {
            for (var scope = currentScope; scope != null; scope = scope.parent)
            {
                if (scope.values.ContainsKey(port))
                    return true;
            }
            return false;
        }
        public async Task<object> getValue(ValueInput input)
        {
            if (input == null)
                return null;
            var output = input.getConnectedOutputPort();
            if (output == null)
                return input.node.getInputDefaultValue(input.name, input.paramIndex);
            if (hasCachedValue(output))
                return getCachedValue(output);
            return await output.node.getValue(this, output);
        }
        public async Task<T> getValue<T>(ValueInput input) => PropHelper.convert<T>(await getValue(input));
        public void setFlowVariable(string name, object value) => variables[name] = value;
        public object getFlowVariable(string name) => variables.TryGetValue(name, out var value) ? value : null;
        /// <summary>
        /// Runs the nodes joined after the output, one after another, until no output goes on.
        /// An entry node, which no control comes into, runs first to set the values it hands on.
        /// </summary>
        public async Task run(ControlOutput output)
        {
            if (output != null && !output.node.inputList.OfType<ControlInput>().Any())
                await output.node.run(this);
            while (output != null)
            {
                var next = output.getConnectedInputPort();
                if (next == null)
                    return;
                output = await next.node.run(this);
            }
        }
        readonly Dictionary<string, object> variables = new Dictionary<string, object>();
    }
}
