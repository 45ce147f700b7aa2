/*
 * A node graph in MessagePack form: each node by its kind, id and place, with what it stands for
 * (an action by reference and name, an entry node by its event trigger time, rule logic type or
 * target types), its constants and its typed-in default values; each joint by the ids of its nodes
 * and the names of its ports. Reading it back makes the nodes, defines them through a node definer
 * and then joins them, so a joint finds the ports that the defines give.
 */
using MessagePack;
using System;
using System.Collections.Generic;
using System.Linq;
using TouhouCardEngine;
using TouhouHeartstone;

namespace Game
{
    [Serializable]
    [MessagePackObject(keyAsPropertyName: false)]
    public class SerializableActionNodeGraph
    {
        [Key(0)]
        public List<SerializableActionNode> nodes = new List<SerializableActionNode>();
        [Key(1)]
        public List<SerializableNodeConnection> connections = new List<SerializableNodeConnection>();

        public SerializableActionNodeGraph()
        {
        }
        public SerializableActionNodeGraph(ActionGraph graph)
        {
            nodes = graph.nodes.Select(n => new SerializableActionNode(n)).ToList();
            connections = graph.connections.Select(c => new SerializableNodeConnection(c)).ToList();
        }

        public ActionGraph toActionGraph(INodeDefiner nodeDefiner)
        {
            var graph = createNodes();
            graph.DefineNodes(nodeDefiner);
            graph.AddConnections(GetConnections(graph));
            return graph;
        }
        /// <summary>
        /// The graph with its nodes, neither defined nor joined.
        /// </summary>
        public ActionGraph createNodes()
        {
            var graph = new ActionGraph();
            foreach (var node in nodes)
                graph.addNode(node.toNode());
            return graph;
        }
        /// <summary>
        /// The joints between the nodes of the defined graph; a joint whose node or port is gone is left out.
        /// </summary>
        public NodeConnection[] GetConnections(ActionGraph graph)
        {
            return connections.Select(c => c.toConnection(graph)).Where(c => c.output != null && c.input != null).ToArray();
        }
    }

    [Serializable]
    [MessagePackObject(keyAsPropertyName: false)]
    public class SerializableActionNode
    {
        [Key(0)]
        public string type;
        [Key(1)]
        public int id;
        [Key(2)]
        public float posX;
        [Key(3)]
        public float posY;
        [Key(4)]
        public ActionReference defineRef;
        [Key(5)]
        public string defineName;
        [Key(6)]
        public EventTriggerTime triggerTime;
        [Key(7)]
        public GameRuleLogicType logicType;
        [Key(8)]
        public string[] targetTypes;
        [Key(9)]
        public Dictionary<string, object> consts;
        [Key(10)]
        public List<SerializableInputDefaultValue> defaultValues;

        public SerializableActionNode()
        {
        }
        public SerializableActionNode(Node node)
        {
            type = node.GetType().Name;
            id = node.id;
            posX = node.posX;
            posY = node.posY;
            consts = new Dictionary<string, object>(node.propDict);
            defaultValues = node.inputDefaultValueList.Select(v => v.Clone()).ToList();
            switch (node)
            {
                case ActionNode actionNode:
                    defineRef = actionNode.defineRef;
                    defineName = actionNode.define?.editorName ?? actionNode.defineName;
                    break;
                case EventEntryNode eventEntry:
                    triggerTime = eventEntry.triggerTime;
                    break;
                case EventRuleEntryNode ruleEntry:
                    triggerTime = ruleEntry.triggerTime;
                    break;
                case GameRuleEntryNode gameRuleEntry:
                    logicType = gameRuleEntry.logicType;
                    break;
                case ActiveEntryNode activeEntry:
                    targetTypes = activeEntry.targetCheckerList.Select(c => c.targetType).ToArray();
                    break;
            }
        }

        /// <summary>
        /// The node, not yet defined: it has the ports its kind always has and none that its define gives.
        /// </summary>
        public Node toNode()
        {
            Node node;
            switch (type)
            {
                case nameof(ActionNode):
                    node = new ActionNode(id, defineRef, defineName);
                    break;
                case nameof(EventEntryNode):
                    node = new EventEntryNode(triggerTime);
                    break;
                case nameof(EventRuleEntryNode):
                    node = new EventRuleEntryNode(triggerTime);
                    break;
                case nameof(GameRuleEntryNode):
                    node = new GameRuleEntryNode(id, logicType);
                    break;
                case nameof(ActiveEntryNode):
                    var activeEntry = new ActiveEntryNode(id);
                    foreach (var targetType in targetTypes ?? new string[0])
                        activeEntry.AddTargetChecker(new TargetChecker(targetType));
                    node = activeEntry;
                    break;
                case nameof(PassiveEntryNode):
                    node = new PassiveEntryNode();
                    break;
                case nameof(AuraEntryNode):
                    node = new AuraEntryNode();
                    break;
                case nameof(GeneratedActionEntryNode):
                    node = new GeneratedActionEntryNode();
                    break;
                case nameof(GeneratedActionReturnNode):
                    node = new GeneratedActionReturnNode();
                    break;
                default:
                    throw new NotSupportedException($"无法读取节点类型{type}");
            }
            node.id = id;
            node.posX = posX;
            node.posY = posY;
            if (consts != null)
            {
                foreach (var pair in consts)
                    node.propDict[pair.Key] = pair.Value;
            }
            if (defaultValues != null)
                node.inputDefaultValueList.AddRange(defaultValues);
            return node;
        }
    }

    [Serializable]
    [MessagePackObject(keyAsPropertyName: false)]
    public class SerializableNodeConnection
    {
        [Key(0)]
        public int outputNodeId;
        [Key(1)]
        public string outputName;
        [Key(2)]
        public int inputNodeId;
        [Key(3)]
        public string inputName;
        [Key(4)]
        public int inputParamIndex = -1;

        public SerializableNodeConnection()
        {
        }
        public SerializableNodeConnection(NodeConnection connection)
        {
            outputNodeId = connection.output.node.id;
            outputName = connection.output.name;
            inputNodeId = connection.input.node.id;
            inputName = connection.input.name;
            inputParamIndex = (connection.input as Port)?.paramIndex ?? -1;
        }

        /// <summary>
        /// A joint to a params input makes that input of the node where it is missing.
        /// </summary>
        public NodeConnection toConnection(ActionGraph graph)
        {
            var output = graph.findNodeById(outputNodeId)?.outputList.FirstOrDefault(p => p.name == outputName);
            var inputNode = graph.findNodeById(inputNodeId);
            IPort input = inputNode?.inputList.FirstOrDefault(p => p.name == inputName && (p as Port)?.paramIndex == inputParamIndex);
            if (input == null && inputNode != null && inputParamIndex >= 0)
            {
                var define = inputNode.inputList.FirstOrDefault(p => p.name == inputName)?.define;
                if (define != null)
                {
                    var paramsInput = inputNode.getOrCreateParamsValueInput(define, inputParamIndex);
                    inputNode.inputList.Add(paramsInput);
                    input = paramsInput;
                }
            }
            return new NodeConnection { output = output, input = input };
        }
    }
}
