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
        /// <summary>
        /// What the node of the input gave when its actions were last asked for as a condition.
        /// </summary>
        public object value;
        public T getValue<T>() => PropHelper.convert<T>(value);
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
    public interface IValuePort : IPort
    {
    }
    public class ValueOutput : Port, IValuePort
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
        public FlowScope parentScope => parent;
        public bool isTerminated { get; private set; }
        /// <summary>
        /// Stops what is left of the actions run in this scope.
        /// </summary>
        public void terminate() => isTerminated = true;
        public void setScopeVariable(string name, object value) => variables[name] = value;
        public bool tryGetScopeVariable(string name, out object value) => variables.TryGetValue(name, out value);
        readonly Dictionary<string, object> variables = new Dictionary<string, object>();
    }

    /// <summary>
    /// Which pool of port values a graph's run reads and writes now.
    /// </summary>
    public class GraphScope
    {
        public int poolIndex;
    }

    /// <summary>
    /// The values of a flow's ports, kept by scope. A temporary pool, made for a value worked out again and again,
    /// keeps what is worked out in it apart and reads the rest from the pool it was made on.
    /// </summary>
    public class VariableScopesPool
    {
        internal VariableScopesPool(Flow flow, int poolIndex, VariableScopesPool basePool)
        {
            this.flow = flow;
            this.poolIndex = poolIndex;
            this.basePool = basePool;
        }
        public int poolIndex { get; }
        public void setValueWithoutCopy(IValuePort port, object value, FlowScope scope = null)
        {
            if (port is not ValueOutput output)
                return;
            scope ??= flow.currentScope;
            if (!values.TryGetValue(scope, out var scopeValues))
                values[scope] = scopeValues = new Dictionary<ValueOutput, object>();
            scopeValues[output] = value;
        }
        public bool tryGetValue(ValueOutput port, FlowScope scope, out object value)
        {
            for (; scope != null; scope = scope.parent)
            {
                if (values.TryGetValue(scope, out var scopeValues) && scopeValues.TryGetValue(port, out value))
                    return true;
            }
            value = null;
            return basePool != null && basePool.tryGetValue(port, flow.currentScope, out value);
        }
        /// <summary>
        /// Copies the value that the port has in the scope, or in a scope around it, into the other scope.
        /// </summary>
        public void copyValueRecursive(FlowScope from, FlowScope to, ValueOutput port)
        {
            if (tryGetValue(port, from, out var value))
                setValueWithoutCopy(port, value, to);
        }
        public void ReturnTempVariableScopesPool() => flow.returnPool(this);
        readonly Flow flow;
        readonly VariableScopesPool basePool;
        readonly Dictionary<FlowScope, Dictionary<ValueOutput, object>> values = new Dictionary<FlowScope, Dictionary<ValueOutput, object>>();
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
            pools[0] = new VariableScopesPool(this, 0, null);
        }
        public Flow(CardEngine game, ICard card, IBuff buff, EventArg eventArg, Effect effect) : this(new FlowEnv(game, card, buff, eventArg, effect))
        {
        }
        public FlowEnv env { get; }
        public FlowScope currentScope { get; private set; }
        public GraphScope currentGraphScope { get; } = new GraphScope();
        public VariableScopesPool variableScopesPool => pools[currentGraphScope.poolIndex];
        public VariableScopesPool CreateTempVariableScopesPool()
        {
            var pool = new VariableScopesPool(this, ++lastPoolIndex, variableScopesPool);
            pools[pool.poolIndex] = pool;
            return pool;
        }
        internal void returnPool(VariableScopesPool pool) => pools.Remove(pool.poolIndex);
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
        public void setValue(IValuePort port, object value, FlowScope scope = null) => variableScopesPool.setValueWithoutCopy(port, value, scope);
        public object getCachedValue(ValueOutput port) => variableScopesPool.tryGetValue(port, currentScope, out var value) ? value : null;
        public async Task<object> getValue(ValueInput input)
        {
            if (input == null)
                return null;
            var output = input.getConnectedOutputPort();
            if (output == null)
                return input.node.getInputDefaultValue(input.name, input.paramIndex);
            return await evaluate(output);
        }
        /// <summary>
        /// The value the output has, worked out by its node when the flow has none for it yet.
        /// </summary>
        public async Task<object> evaluate(ValueOutput output)
        {
            if (output == null)
                return null;
            if (variableScopesPool.tryGetValue(output, currentScope, out var value))
                return value;
            return await output.node.getValue(this, output);
        }
        public object getValue(ValueOutput output) => evaluate(output).Result;
        public async Task<T> getValue<T>(ValueInput input) => PropHelper.convert<T>(await getValue(input));
        public T getValue<T>(ValueOutput output) => PropHelper.convert<T>(getValue(output));
        public void setFlowVariable(string name, object value) => variables[name] = value;
        public object getFlowVariable(string name) => variables.TryGetValue(name, out var value) ? value : null;
        public object getVar(Node node, string name) => getFlowVariable(name);
        /// <summary>
        /// Runs the nodes joined after the output, one after another, until no output goes on.
        /// An entry node, which no control comes into, runs first to set the values it hands on.
        /// </summary>
        public async Task run(ControlOutput output)
        {
            if (output != null && !output.node.inputList.OfType<ControlInput>().Any())
                await output.node.run(this);
            while (output != null && !isTerminated())
            {
                var next = output.getConnectedInputPort();
                if (next == null)
                    return;
                output = await next.node.run(this);
            }
        }
        bool isTerminated()
        {
            for (var scope = currentScope; scope != null; scope = scope.parent)
            {
                if (scope.isTerminated)
                    return true;
            }
            return false;
        }
        readonly Dictionary<string, object> variables = new Dictionary<string, object>();
        readonly Dictionary<int, VariableScopesPool> pools = new Dictionary<int, VariableScopesPool>();
        int lastPoolIndex;
    }
}
