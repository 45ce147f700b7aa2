/*
 * Extension methods on ActionGraph for creating and finding entry nodes, defining nodes after
 * load, and measuring the layout. Each create method takes a unique id from the graph, sets the
 * position and the graph back-reference, and adds the node. Active, passive, event and event-rule
 * entries also default their "condition" input to true, so an unconnected condition passes. Each
 * find method returns the first node of its kind, or null.
 */
using System.Collections.Generic;
using System;
using System.Linq;
using TouhouCardEngine;
using TouhouCardEngine.Interfaces;
using UnityEngine;

namespace TouhouHeartstone
{
    public static class THHActionGraph
    {
        /// <summary>
        /// Bounding box over node positions, with top holding the largest Y. Example: nodes at
        /// (0,0), (10,5) and (4,-3) give left 0, bottom -3, width 10 and height 8. An empty graph
        /// leaves the sentinels in place, so left is float.MaxValue and width overflows to negative
        /// infinity.
        /// </summary>
        public static Rect evaluateGraphRect(this ActionGraph graph)
        {
            float right = float.MinValue;
            float left = float.MaxValue;
            float top = float.MinValue;
            float bottom = float.MaxValue;
            foreach (var i in graph.nodes)
            {
                right = Math.Max(i.posX, right);
                left = Math.Min(i.posX, left);
                top = Math.Max(i.posY, top);
                bottom = Math.Min(i.posY, bottom);
            }
            var width = right - left;
            var height = top - bottom;
            return new Rect(left, bottom, width, height);
        }

        /// <summary>
        /// Unlike the other entry kinds, the id is passed through the constructor rather than an
        /// initializer.
        /// </summary>
        public static ActiveEntryNode createActiveEntryNode(this ActionGraph graph, float posX = 0, float posY = 0)
        {
            var id = graph.getUniqueNodeId();

            ActiveEntryNode node = new ActiveEntryNode(id) { posX = posX, posY = posY, graph = graph };

            graph.addNode(node);
            node.setInputDefaultValue("condition", true);
            return node;
        }

        public static PassiveEntryNode createPassiveEntryNode(this ActionGraph graph, float posX = 0, float posY = 0)
        {
            var id = graph.getUniqueNodeId();

            PassiveEntryNode node = new PassiveEntryNode() { id = id, posX = posX, posY = posY, graph = graph };

            graph.addNode(node);
            node.setInputDefaultValue("condition", true);
            return node;
        }
        public static EventEntryNode createEventEntryNode(this ActionGraph graph, EventTriggerTime triggerTime, float posX = 0, float posY = 0)
        {
            var id = graph.getUniqueNodeId();

            EventEntryNode node = new EventEntryNode(triggerTime) { id = id, posX = posX, posY = posY, graph = graph };

            graph.addNode(node);
            node.setInputDefaultValue("condition", true);
            return node;
        }
        /// <summary>
        /// 根据eventDefine和type创建一个EventEntryNode
        /// </summary>
        public static EventEntryNode createEventEntryNode(this ActionGraph graph, EventDefine eventDefine, EventTriggerTimeType type, float posX = 0, float posY = 0)
        {
            // With no define, the node gets a trigger time on EventReference(0, null) and neither
            // setEventDefine nor Define is called. Otherwise the trigger time is built from the
            // define and type, and the node is then given the define and defined.
            if (eventDefine == null)
                return graph.createEventEntryNode(new EventTriggerTime(new EventReference(0, null)), posX, posY);
            var time = new EventTriggerTime(eventDefine, type);
            var node = graph.createEventEntryNode(time, posX, posY);
            node.setEventDefine(eventDefine, type);
            node.Define();
            return node;
        }
        /// <summary>
        /// Aura entries get no "condition" default.
        /// </summary>
        public static AuraEntryNode createAuraEntryNode(this ActionGraph graph, float posX = 0, float posY = 0)
        {
            var id = graph.getUniqueNodeId();

            AuraEntryNode node = new AuraEntryNode() { id = id, posX = posX, posY = posY, graph = graph };

            graph.addNode(node);
            return node;
        }

        /// <summary>
        /// Game rule entries get no "condition" default; the type goes into the constructor
        /// alongside the id.
        /// </summary>
        public static GameRuleEntryNode createGameRuleEntryNode(this ActionGraph graph, GameRuleLogicType type, float posX = 0, float posY = 0)
        {
            var id = graph.getUniqueNodeId();

            GameRuleEntryNode node = new GameRuleEntryNode(id, type) { posX = posX, posY = posY, graph = graph };

            graph.addNode(node);
            return node;
        }
        public static EventRuleEntryNode createEventRuleEntryNode(this ActionGraph graph, EventTriggerTime triggerTime, float posX = 0, float posY = 0)
        {
            var id = graph.getUniqueNodeId();
            EventRuleEntryNode node = new EventRuleEntryNode(triggerTime) { id = id, posX = posX, posY = posY, graph = graph};
            graph.addNode(node);
            node.setInputDefaultValue("condition", true);
            return node;
        }
        /// <summary>
        /// 根据eventDefine和type创建一个EventRuleEntryNode
        /// </summary>
        public static EventRuleEntryNode createEventRuleEntryNode(this ActionGraph graph, EventDefine eventDefine, EventTriggerTimeType type, float posX = 0, float posY = 0)
        {
            // Same branching as the EventEntryNode overload, but it builds an EventRuleEntryNode.
            if (eventDefine == null)
                return graph.createEventRuleEntryNode(new EventTriggerTime(new EventReference(0, null)), posX, posY);
            var time = new EventTriggerTime(eventDefine, type);
            var node = graph.createEventRuleEntryNode(time, posX, posY);
            node.setEventDefine(eventDefine, type);
            node.Define();
            return node;
        }


        /// <summary>
        /// Returns null when no node has the id, and the first match if ids repeat.
        /// </summary>
        public static Node findNodeById(this ActionGraph graph, int id)
        {
            return graph.nodes.FirstOrDefault((n) => n.id == id);
        }
        public static ActiveEntryNode findActiveEntryNode(this ActionGraph graph)
        {
            return graph.nodes.OfType<ActiveEntryNode>().FirstOrDefault();
        }
        public static PassiveEntryNode findPassiveEntryNode(this ActionGraph graph)
        {
            return graph.nodes.OfType<PassiveEntryNode>().FirstOrDefault();
        }
        public static EventEntryNode findEventEntryNode(this ActionGraph graph, string triggerTimeName)
        {
            // Matches on the trigger time's name string and returns the first match.
            return graph.nodes.OfType<EventEntryNode>().FirstOrDefault(p => p.triggerTime.getTimeName() == triggerTimeName);
        }
        public static EventEntryNode findEventEntryNode(this ActionGraph graph)
        {
            return graph.nodes.OfType<EventEntryNode>().FirstOrDefault();
        }
        

        public static AuraEntryNode findAuraEntryNode(this ActionGraph graph)
        {
            return graph.nodes.OfType<AuraEntryNode>().FirstOrDefault();
        }

        public static EventRuleEntryNode findEventRuleEntryNode(this ActionGraph graph)
        {
            return graph.nodes.OfType<EventRuleEntryNode>().FirstOrDefault();
        }
        /// <summary>
        /// Defines the nodes of a graph read back from saved data: an action node gets its define,
        /// an event entry node its event, and each entry node its ports.
        /// </summary>
        public static void DefineNodes(this ActionGraph graph, INodeDefiner nodeDefiner)
        {
            // Cases are tried in order, and a node matching none of them is left undefined. Event
            // entries look up their define by the stored event reference and keep their stored
            // trigger type.
            foreach (var node in graph.nodes)
            {
                switch (node)
                {
                    case ActionNode actionNode:
                        actionNode.Define(nodeDefiner.findActionDefine(actionNode.defineRef, actionNode.defineName));
                        break;
                    case EventEntryNode eventEntry:
                        eventEntry.setEventDefine(nodeDefiner.findEventDefine(eventEntry.triggerTime.eventRef), eventEntry.triggerTime.type);
                        eventEntry.Define();
                        break;
                    case EventRuleEntryNode ruleEntry:
                        ruleEntry.setEventDefine(nodeDefiner.findEventDefine(ruleEntry.triggerTime.eventRef), ruleEntry.triggerTime.type);
                        ruleEntry.Define();
                        break;
                    case ActiveEntryNode activeEntry:
                        activeEntry.Define();
                        break;
                    case PassiveEntryNode passiveEntry:
                        passiveEntry.Define();
                        break;
                    case GameRuleEntryNode gameRuleEntry:
                        gameRuleEntry.Define();
                        break;
                }
            }
        }
        /// <summary>
        /// Appends as given, with no check for duplicates or for nodes missing from the graph.
        /// </summary>
        public static void AddConnections(this ActionGraph graph, IEnumerable<NodeConnection> connections) => graph.connections.AddRange(connections);
    }

}
