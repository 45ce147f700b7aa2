using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using System.Threading.Tasks;
using TouhouCardEngine.Interfaces;

namespace TouhouCardEngine
{
    /// <summary>
    /// What a node define does: a function gives values, an action runs between control ports,
    /// an event trigger action is an action that raises an event of its own.
    /// </summary>
    public enum NodeDefineType
    {
        Function,
        Action,
        EventTriggerAction
    }

    /// <summary>
    /// Names a parameter or return value of a node method. A constant is chosen in the editor and has no port,
    /// a params parameter takes any number of inputs, an out parameter is a value the node hands on.
    /// </summary>
    [AttributeUsage(AttributeTargets.Parameter | AttributeTargets.ReturnValue, AllowMultiple = false, Inherited = false)]
    public class ActionNodeParamAttribute : Attribute
    {
        public ActionNodeParamAttribute(string paramName, bool isConst = false, bool isParams = false, bool isOut = false)
        {
            this.paramName = paramName;
            this.isConst = isConst;
            this.isParams = isParams;
            this.isOut = isOut;
        }
        public string paramName { get; }
        public bool isConst { get; }
        public bool isParams { get; }
        public bool isOut { get; }
    }

    /// <summary>
    /// Marks a static method as a node function of the editor, with its id, category and name.
    /// </summary>
    [AttributeUsage(AttributeTargets.Method, AllowMultiple = false, Inherited = false)]
    public class ActionNodeMethodAttribute : Attribute
    {
        public ActionNodeMethodAttribute(int defineId, string category, string methodName, NodeDefineType type, params string[] obsoleteNames)
        {
            this.defineId = defineId;
            this.category = category;
            this.methodName = methodName;
            this.type = type;
            this.obsoleteNames = obsoleteNames ?? new string[0];
        }
        public int defineId { get; }
        public string category { get; }
        public string methodName { get; }
        public NodeDefineType type { get; }
        public string[] obsoleteNames { get; }
    }

    /// <summary>
    /// The events that a node method raises.
    /// </summary>
    [AttributeUsage(AttributeTargets.Method, AllowMultiple = false, Inherited = false)]
    public class EventNodeAttribute : Attribute
    {
        public EventNodeAttribute(params Type[] eventTypes) => this.eventTypes = eventTypes;
        public Type[] eventTypes { get; }
    }

    public interface IPortMeta
    {
    }
    /// <summary>
    /// An attribute of a node parameter that gives its port more to tell the editor.
    /// </summary>
    public abstract class NodeParamMetaAttribute : Attribute
    {
        public abstract IPortMeta toPortMeta();
    }

    /// <summary>
    /// Points at an action define by its card pool and id.
    /// </summary>
    [Serializable]
    public class ActionReference : IEquatable<ActionReference>
    {
        public long cardPoolId;
        public int defineId;
        public ActionReference() { }
        public ActionReference(long cardPoolId, int defineId)
        {
            this.cardPoolId = cardPoolId;
            this.defineId = defineId;
        }
        public bool Equals(ActionReference other) => other is not null && other.cardPoolId == cardPoolId && other.defineId == defineId;
        public override bool Equals(object obj) => obj is ActionReference other && Equals(other);
        public override int GetHashCode() => HashCode.Combine(cardPoolId, defineId);
        public static bool operator ==(ActionReference a, ActionReference b) => a is null ? b is null : a.Equals(b);
        public static bool operator !=(ActionReference a, ActionReference b) => !(a == b);
        public override string ToString() => $"{cardPoolId}:{defineId}";
    }

    /// <summary>
    /// What an action node does, with the ports that it has.
    /// </summary>
    public abstract class ActionDefine
    {
        public const string enterPortName = "enter";
        public const string exitPortName = "exit";
        public const string returnPortName = "return";
        protected ActionDefine(long cardPoolId, int defineId, NodeDefineType type, string category, string editorName)
        {
            this.cardPoolId = cardPoolId;
            this.defineId = defineId;
            this.type = type;
            this.category = category;
            this.editorName = editorName;
        }
        public long cardPoolId { get; set; }
        public int defineId { get; set; }
        public NodeDefineType type { get; set; }
        public string category { get; set; }
        public string editorName { get; set; }
        public string[] obsoleteNames { get; set; } = new string[0];
        public List<PortDefine> inputs { get; } = new List<PortDefine>();
        public List<PortDefine> consts { get; } = new List<PortDefine>();
        public List<PortDefine> outputs { get; } = new List<PortDefine>();
        public ActionReference getReference() => new ActionReference(cardPoolId, defineId);
        public bool isAction => type != NodeDefineType.Function;
        /// <summary>
        /// Does the work: inputs and consts are read in the order of their defines, the values
        /// returned are those of the value outputs in their order.
        /// </summary>
        public abstract Task<object[]> execute(Flow flow, ActionNode node, object[] inputs, object[] consts);
        public override string ToString() => editorName;
    }

    /// <summary>
    /// A node function of a library, found by its ActionNodeMethodAttribute. Its parameters are filled from
    /// the flow (the game, the flow, the node, the card, buff, event and effect that run it), from the
    /// node's inputs and constants, and a control or out parameter becomes an output of the node, as does a value
    /// after a control or a value the function reads anew: the element it hands to them.
    /// </summary>
    public class MethodActionDefine : ActionDefine
    {
        public MethodActionDefine(ActionNodeMethodAttribute attribute, MethodInfo method)
            : base(0, attribute.defineId, attribute.type, attribute.category, attribute.methodName)
        {
            this.method = method;
            obsoleteNames = attribute.obsoleteNames;
            if (isAction)
            {
                inputs.Add(PortDefine.Control(enterPortName));
                outputs.Add(PortDefine.Control(exitPortName));
            }
            bool afterControl = false;
            foreach (var param in method.GetParameters())
            {
                var attr = param.GetCustomAttribute<ActionNodeParamAttribute>();
                if (attr == null)
                    continue;
                var paramType = param.IsOut ? param.ParameterType.GetElementType() : param.ParameterType;
                if (paramType == typeof(ControlInput))
                {
                    afterControl = true;
                    outputs.Add(PortDefine.Control(param.Name, attr.paramName));
                    continue;
                }
                if (paramType.IsGenericType && paramType.GetGenericTypeDefinition() == typeof(NodeValueRef<>))
                {
                    paramType = paramType.GetGenericArguments()[0];
                    inputs.Add(PortDefine.Value(paramType, param.Name, attr.paramName, attr.isParams, false));
                    afterControl = true;
                    continue;
                }
                var define = PortDefine.Value(paramType, param.Name, attr.paramName, attr.isParams, false);
                if (attr.isConst)
                    consts.Add(define);
                else if (attr.isOut || afterControl || param.IsOut)
                    outputs.Add(define);
                else
                    inputs.Add(define);
            }
            var returnType = method.ReturnType;
            if (returnType.IsGenericType && returnType.GetGenericTypeDefinition() == typeof(Task<>))
                returnType = returnType.GetGenericArguments()[0];
            if (returnType != typeof(void) && returnType != typeof(Task))
            {
                var attr = method.ReturnParameter.GetCustomAttribute<ActionNodeParamAttribute>();
                outputs.Insert(isAction ? 1 : 0, PortDefine.Value(returnType, returnPortName, attr?.paramName ?? returnPortName));
            }
        }
        public MethodInfo method { get; }
        public override async Task<object[]> execute(Flow flow, ActionNode node, object[] inputs, object[] consts)
        {
            var parameters = method.GetParameters();
            var args = new object[parameters.Length];
            for (int i = 0; i < parameters.Length; i++)
            {
                var param = parameters[i];
                var type = param.ParameterType;
                int index;
                if ((index = this.inputs.FindIndex(d => d.name == param.Name)) >= 0)
                    args[i] = type.IsGenericType && type.GetGenericTypeDefinition() == typeof(NodeValueRef<>) ? inputs[index] : convert(inputs[index], type);
                else if ((index = this.consts.FindIndex(d => d.name == param.Name)) >= 0)
                    args[i] = convert(consts[index], type);
                else if (type == typeof(ControlInput))
                    args[i] = node.getOutputPort<ControlOutput>(param.Name)?.getConnectedInputPort();
                else if (this.outputs.Any(d => d.name == param.Name))
                    args[i] = type.IsValueType ? Activator.CreateInstance(type) : null;
                else
                    args[i] = getEnvArgument(flow, node, type);
            }
            object result = method.Invoke(null, args);
            foreach (var param in parameters.Where(p => p.IsOut))
                flow.setValue(node.getOutputPort<ValueOutput>(param.Name), args[param.Position]);
            if (result is Task task)
            {
                await task;
                var resultProp = task.GetType().GetProperty("Result");
                result = method.ReturnType.IsGenericType ? resultProp?.GetValue(task) : null;
            }
            return outputs.Select(d => d.name == returnPortName ? result : null).ToArray();
        }
        static object getEnvArgument(Flow flow, ActionNode node, Type type)
        {
            if (type.IsInstanceOfType(flow))
                return flow;
            if (type.IsInstanceOfType(node))
                return node;
            if (type.IsInstanceOfType(flow.env.game))
                return flow.env.game;
            if (flow.env.card != null && type.IsInstanceOfType(flow.env.card))
                return flow.env.card;
            if (flow.env.buff != null && type.IsInstanceOfType(flow.env.buff))
                return flow.env.buff;
            if (flow.env.eventArg != null && type.IsInstanceOfType(flow.env.eventArg))
                return flow.env.eventArg;
            if (flow.env.effect != null && type.IsInstanceOfType(flow.env.effect))
                return flow.env.effect;
            return type.IsValueType ? Activator.CreateInstance(type) : null;
        }
        static object convert(object value, Type type)
        {
            if (value == null)
                return type.IsValueType ? Activator.CreateInstance(type) : null;
            if (type.IsInstanceOfType(value))
                return value;
            if (type.IsArray && value is Array array)
            {
                var elementType = type.GetElementType();
                var result = Array.CreateInstance(elementType, array.Length);
                for (int i = 0; i < array.Length; i++)
                    result.SetValue(convert(array.GetValue(i), elementType), i);
                return result;
            }
            if (type.IsArray && !(value is string))
            {
                var result = Array.CreateInstance(type.GetElementType(), 1);
                result.SetValue(convert(value, type.GetElementType()), 0);
                return result;
            }
            var implicitCast = type.GetMethods(BindingFlags.Public | BindingFlags.Static)
                .FirstOrDefault(m => m.Name == "op_Implicit" && m.ReturnType == type && m.GetParameters()[0].ParameterType.IsInstanceOfType(value));
            if (implicitCast != null)
                return implicitCast.Invoke(null, new[] { value });
            if (typeof(NodeConstProxyString).IsAssignableFrom(type) && value is string name)
            {
                var proxy = (NodeConstProxyString)Activator.CreateInstance(type);
                proxy.value = name;
                return proxy;
            }
            if (type.IsEnum)
                return Enum.ToObject(type, value);
            try
            {
                return Convert.ChangeType(value, type);
            }
            catch (Exception)
            {
                return type.IsValueType ? Activator.CreateInstance(type) : null;
            }
        }
    }

    /// <summary>
    /// Finds the node functions of the given classes by their ActionNodeMethodAttribute.
    /// </summary>
    public static class ActionDefineHelper
    {
        public static MethodActionDefine[] getMethodActionDefines(params Type[] types)
        {
            return types.SelectMany(t => t.GetMethods(BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.Static))
                .Select(m => (method: m, attr: m.GetCustomAttribute<ActionNodeMethodAttribute>()))
                .Where(p => p.attr != null)
                .Select(p => new MethodActionDefine(p.attr, p.method))
                .ToArray();
        }
    }

    /// <summary>
    /// A node that runs an action define: an action runs when control comes into it and goes on from its exit,
    /// a function runs when one of its values is asked for.
    /// </summary>
    public class ActionNode : Node
    {
        public ActionNode(int id, ActionDefine define) : this(id, define.getReference(), define.editorName)
        {
            Define(define);
        }
        /// <summary>
        /// A node read back from saved data: it knows its define by reference and name until it is defined.
        /// </summary>
        public ActionNode(int id, ActionReference defineRef, string defineName)
        {
            this.id = id;
            this.defineRef = defineRef;
            this.defineName = defineName;
        }
        public void Define(ActionDefine define)
        {
            this.define = define;
            if (define == null)
                return;
            foreach (var input in define.inputs)
            {
                if (!inputList.Any(p => p.define.Equals(input)))
                    inputList.Add(getOrCreateInputPort(input));
            }
            foreach (var output in define.outputs)
            {
                if (!outputList.Any(p => p.define.Equals(output)))
                    outputList.Add(getOrCreateOutputPort(output));
            }
        }
        public ActionDefine define { get; private set; }
        public string defineName { get; }
        public ActionReference defineRef { get; set; }
        public void setConst(string name, object value) => propDict[name] = value;
        public object getConst(string name) => propDict.TryGetValue(name, out var value) ? value : null;
        public override async Task<ControlOutput> run(Flow flow)
        {
            await execute(flow);
            return getOutputPort<ControlOutput>(ActionDefine.exitPortName);
        }
        public override async Task<object> getValue(Flow flow, ValueOutput output)
        {
            if (!define.isAction)
                await execute(flow);
            return flow.getCachedValue(output);
        }
        async Task execute(Flow flow)
        {
            var inputs = new List<object>();
            foreach (var input in define.inputs.Where(d => d.portType == PortType.Value))
            {
                var type = define is MethodActionDefine methodDefine ? methodDefine.method.GetParameters().FirstOrDefault(p => p.Name == input.name)?.ParameterType : null;
                if (type != null && type.IsGenericType && type.GetGenericTypeDefinition() == typeof(NodeValueRef<>))
                {
                    inputs.Add(Activator.CreateInstance(type, getInputPort<ValueInput>(input.name)));
                }
                else if (input.isParams)
                {
                    var ports = inputList.OfType<ValueInput>().Where(p => p.define.Equals(input)).OrderBy(p => p.paramIndex).ToArray();
                    var values = new object[ports.Length];
                    for (int i = 0; i < ports.Length; i++)
                        values[i] = await flow.getValue(ports[i]);
                    inputs.Add(values);
                }
                else
                    inputs.Add(await flow.getValue(getInputPort<ValueInput>(input.name)));
            }
            var consts = define.consts.Select(d => getConst(d.name)).ToArray();
            var allInputs = new object[define.inputs.Count];
            int valueIndex = 0;
            for (int i = 0; i < define.inputs.Count; i++)
                allInputs[i] = define.inputs[i].portType == PortType.Value ? inputs[valueIndex++] : null;
            var results = await define.execute(flow, this, allInputs, consts);
            for (int i = 0; i < define.outputs.Count && i < results.Length; i++)
            {
                if (define.outputs[i].portType != PortType.Value || define.outputs[i].name != ActionDefine.returnPortName)
                    continue;
                flow.setValue(getOutputPort<ValueOutput>(define.outputs[i].name), results[i]);
            }
        }
        public override Node Clone()
        {
            var node = new ActionNode(id, defineRef, defineName) { posX = posX, posY = posY };
            node.Define(define);
            foreach (var pair in propDict)
                node.propDict[pair.Key] = pair.Value;
            foreach (var input in inputList.OfType<ValueInput>().Where(p => p.paramIndex >= 0))
                node.inputList.Add(new ValueInput(node, input.define, input.paramIndex));
            foreach (var value in inputDefaultValueList)
                node.inputDefaultValueList.Add(value.Clone());
            return node;
        }
    }

    /// <summary>
    /// Finds the defines that the nodes of a graph read back from saved data stand for.
    /// </summary>
    public interface INodeDefiner
    {
        ActionDefine findActionDefine(ActionReference actRef, string name);
        EventDefine findEventDefine(EventReference eventRef);
    }

    /// <summary>
    /// A value input that the node method reads when and as often as it likes, each time worked out anew in the flow's scope.
    /// </summary>
    public class NodeValueRef<T>
    {
        public NodeValueRef(ValueInput input)
        {
            this.input = input;
        }
        public ValueInput input { get; }
        public ValueOutput outputPort => input?.getConnectedOutputPort();
        public async Task<T> getValue(Flow flow, FlowScope scope = null)
        {
            if (input == null)
                return default;
            return await flow.getValue<T>(input);
        }
    }

    /// <summary>
    /// A key and value handed to a map.
    /// </summary>
    public class Pair
    {
        public object key;
        public object value;
    }

    /// <summary>
    /// A map of keys to values built by graph nodes.
    /// </summary>
    public class GraphMap
    {
        public Dictionary<object, object> dict = new Dictionary<object, object>();
        public void SetMap(object key, object value)
        {
            if (key != null)
                dict[key] = value;
        }
        public void RemoveMap(object key)
        {
            if (key != null)
                dict.Remove(key);
        }
        public bool HasMap(object key) => key != null && dict.ContainsKey(key);
        public object GetMapValue(object key) => key != null && dict.TryGetValue(key, out var value) ? value : null;
        public object[] GetMapKeys() => dict.Keys.ToArray();
        public object[] GetMapValues() => dict.Values.ToArray();
    }
}
namespace TouhouCardEngine
{
    /// <summary>
    /// A name chosen in the editor from a list (a pile, keyword, tag, type, event variable); it reads as its string.
    /// </summary>
    public class NodeConstProxyString
    {
        public string value;
        public static implicit operator string(NodeConstProxyString proxy) => proxy?.value;
        public override string ToString() => value;
    }
    public class PileName : NodeConstProxyString { }
    public class KeywordName : NodeConstProxyString { }
    public class CardTagName : NodeConstProxyString { }
    public class CardType : NodeConstProxyString { }
    public class EffectTag : NodeConstProxyString { }
    public class TypeName : NodeConstProxyString { }
    public class EventVarName : NodeConstProxyString { }
}
