using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;

namespace TouhouCardEngine
{
    /// <summary>
    /// An action written as a graph in a card pool. Its entry node hands on the values given to the node,
    /// its return node takes the values the action gives back. An event-trigger action does its work inside
    /// an event of its own, so that triggers can answer it.
    /// </summary>
    public class GeneratedActionDefine : ActionDefine
    {
        public GeneratedActionDefine(ActionGraph graph, long cardPoolId, int defineId, NodeDefineType type, string category, string editorName)
            : base(cardPoolId, defineId, type, category, editorName)
        {
            this.graph = graph;
        }
        public ActionGraph graph { get; set; }
        /// <summary>
        /// The event an event-trigger action raises.
        /// </summary>
        public EventDefine eventDefine { get; set; }
        public override async Task<object[]> execute(Flow flow, ActionNode node, object[] inputs, object[] consts)
        {
            var arguments = new Dictionary<string, object>();
            for (int i = 0; i < this.inputs.Count; i++)
            {
                if (this.inputs[i].portType == PortType.Value)
                    arguments[this.inputs[i].name] = inputs[i];
            }
            for (int i = 0; i < this.consts.Count; i++)
                arguments[this.consts[i].name] = consts[i];
            Dictionary<string, object> results;
            if (type == NodeDefineType.EventTriggerAction && eventDefine != null)
            {
                var arg = new EventArg(flow.env.game, eventDefine);
                foreach (var pair in arguments)
                    arg.setVar(pair.Key, pair.Value);
                await flow.env.game.triggers.doEvent(arg);
                results = outputs.ToDictionary(d => d.name, d => arg.getVar(d.name));
            }
            else
                results = await run(new FlowEnv(flow.env.game, flow.env.card, flow.env.buff, flow.env.eventArg, flow.env.effect), arguments);
            foreach (var output in outputs.Where(d => d.portType == PortType.Value))
                flow.setValue(node.getOutputPort<ValueOutput>(output.name), results[output.name]);
            return outputs.Select(d => d.portType == PortType.Value ? results[d.name] : null).ToArray();
        }
        /// <summary>
        /// Runs the graph with the arguments given to its entry node, and gives what its return node takes, by name.
        /// </summary>
        public async Task<Dictionary<string, object>> run(FlowEnv env, IDictionary<string, object> arguments)
        {
            foreach (var pair in arguments)
                env.SetArgument(pair.Key, pair.Value);
            var flow = new Flow(env);
            var entry = graph.nodes.OfType<GeneratedActionEntryNode>().FirstOrDefault();
            if (entry != null)
            {
                if (isAction)
                    await flow.run(entry.getOutputPort<ControlOutput>(exitPortName));
                else
                    await entry.run(flow);
            }
            var returnNode = graph.nodes.OfType<GeneratedActionReturnNode>().FirstOrDefault();
            var results = new Dictionary<string, object>();
            foreach (var output in outputs.Where(d => d.portType == PortType.Value))
                results[output.name] = await flow.getValue(returnNode?.getInputPort<ValueInput>(output.name));
            return results;
        }
    }

    /// <summary>
    /// Where the graph of a generated action begins: it hands on the values and constants given to the action.
    /// </summary>
    public class GeneratedActionEntryNode : Node
    {
        public void Define(GeneratedActionDefine define)
        {
            if (define.isAction)
                outputList.Add(getOrCreateOutputPort(PortDefine.Control(ActionDefine.exitPortName)));
            foreach (var port in define.inputs.Concat(define.consts).Where(d => d.portType == PortType.Value))
                outputList.Add(getOrCreateOutputPort(port));
        }
        public override Task<ControlOutput> run(Flow flow)
        {
            foreach (var port in outputList.OfType<ValueOutput>())
                flow.setValue(port, flow.env.GetArgument(port.name));
            return Task.FromResult(getOutputPort<ControlOutput>(ActionDefine.exitPortName));
        }
        public override Node Clone() => new GeneratedActionEntryNode { id = id, posX = posX, posY = posY };
    }

    /// <summary>
    /// Where the graph of a generated action ends: its inputs are the values the action gives back.
    /// </summary>
    public class GeneratedActionReturnNode : Node
    {
        public void Define(GeneratedActionDefine define)
        {
            if (define.isAction)
                inputList.Add(getOrCreateInputPort(PortDefine.Control(ActionDefine.enterPortName)));
            foreach (var port in define.outputs.Where(d => d.portType == PortType.Value))
                inputList.Add(getOrCreateInputPort(port));
        }
        public override Task<ControlOutput> run(Flow flow) => Task.FromResult<ControlOutput>(null);
        public override Node Clone()
        {
            var node = new GeneratedActionReturnNode { id = id, posX = posX, posY = posY };
            foreach (var value in inputDefaultValueList)
                node.inputDefaultValueList.Add(value.Clone());
            return node;
        }
    }

    /// <summary>
    /// The event of an event-trigger action: its variables are the action's values, and its work is the action's graph.
    /// </summary>
    public class GeneratedEventDefine : EventDefine
    {
        public GeneratedEventDefine(GeneratedActionDefine actionDefine)
        {
            this.actionDefine = actionDefine;
            cardPoolId = actionDefine.cardPoolId;
            eventName = actionDefine.editorName;
            beforeVariableInfos = actionDefine.inputs.Concat(actionDefine.consts).Where(d => d.portType == PortType.Value)
                .Select(d => new EventVariableInfo { name = d.name, type = d.type }).ToArray();
            afterVariableInfos = beforeVariableInfos.Concat(actionDefine.outputs.Where(d => d.portType == PortType.Value)
                .Select(d => new EventVariableInfo { name = d.name, type = d.type })).ToArray();
        }
        public GeneratedActionDefine actionDefine { get; }
        public override async Task execute(Interfaces.IEventArg arg)
        {
            var eventArg = (EventArg)arg;
            var arguments = beforeVariableInfos.ToDictionary(v => v.name, v => eventArg.getVar(v.name));
            var results = await actionDefine.run(new FlowEnv(eventArg.game, null, null, eventArg), arguments);
            foreach (var pair in results)
                eventArg.setVar(pair.Key, pair.Value);
        }
    }

    public static class GeneratedActionHelper
    {
        /// <summary>
        /// Gives the entry and return nodes of the action's graph the ports of its values.
        /// </summary>
        public static void DefineGeneratedActionDefine(this ActionGraph graph, GeneratedActionDefine define)
        {
            foreach (var entry in graph.nodes.OfType<GeneratedActionEntryNode>())
                entry.Define(define);
            foreach (var returnNode in graph.nodes.OfType<GeneratedActionReturnNode>())
                returnNode.Define(define);
        }
    }
}
