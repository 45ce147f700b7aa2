/*
 * An action written as a graph, in MessagePack form: its id, kind, category and names, its
 * inputs, constants and outputs by name and type name, and its graph. Reading it back gives the
 * define with the graph's nodes made but neither defined nor joined, since the graph may use
 * actions of its card pool that are read after it.
 */
using MessagePack;
using System;
using System.Collections.Generic;
using System.Linq;
using TouhouCardEngine;

namespace Game
{
    [Serializable]
    [MessagePackObject(keyAsPropertyName: false)]
    public class SerializableActionDefine
    {
        [Key(0)]
        public int id;
        [Key(1)]
        public NodeDefineType type;
        [Key(2)]
        public string category;
        [Key(3)]
        public string editorName;
        /// <summary>
        /// May come back null from data; toGeneratedActionDefine then gives the define an empty
        /// array instead.
        /// </summary>
        [Key(4)]
        public string[] obsoleteNames;
        [Key(5)]
        public List<SerializablePortDefine> inputs = new List<SerializablePortDefine>();
        [Key(6)]
        public List<SerializablePortDefine> consts = new List<SerializablePortDefine>();
        [Key(7)]
        public List<SerializablePortDefine> outputs = new List<SerializablePortDefine>();
        /// <summary>
        /// Holds both nodes and joints, but toGeneratedActionDefine reads back only the nodes.
        /// </summary>
        [Key(8)]
        public SerializableActionNodeGraph graph;

        public SerializableActionDefine()
        {
        }
        /// <summary>
        /// Copies each port list into a new list of SerializablePortDefine, so later changes to the
        /// define's lists do not reach this object.
        /// </summary>
        public SerializableActionDefine(GeneratedActionDefine define)
        {
            id = define.defineId;
            type = define.type;
            category = define.category;
            editorName = define.editorName;
            obsoleteNames = define.obsoleteNames;
            inputs = define.inputs.Select(p => new SerializablePortDefine(p)).ToList();
            consts = define.consts.Select(p => new SerializablePortDefine(p)).ToList();
            outputs = define.outputs.Select(p => new SerializablePortDefine(p)).ToList();
            graph = new SerializableActionNodeGraph(define.graph);
        }

        public GeneratedActionDefine toGeneratedActionDefine(TypeFinder typeFinder)
        {
            // The define gets the bare nodes, so ports that come from node defines do not exist
            // yet and no joints can be found.
            var define = new GeneratedActionDefine(graph.createNodes(), 0, id, type, category, editorName)
            {
                obsoleteNames = obsoleteNames ?? new string[0]
            };
            // Ports are added in their stored order. typeFinder turns each stored type name back
            // into a Type.
            define.inputs.AddRange(inputs.Select(p => p.toPortDefine(typeFinder)));
            define.consts.AddRange(consts.Select(p => p.toPortDefine(typeFinder)));
            define.outputs.AddRange(outputs.Select(p => p.toPortDefine(typeFinder)));
            return define;
        }
    }

    [Serializable]
    [MessagePackObject(keyAsPropertyName: false)]
    public class SerializablePortDefine
    {
        [Key(0)]
        public PortType portType;
        [Key(1)]
        public string typeName;
        [Key(2)]
        public string name;
        [Key(3)]
        public string displayName;
        [Key(4)]
        public bool isParams;

        public SerializablePortDefine()
        {
        }
        public SerializablePortDefine(PortDefine define)
        {
            portType = define.portType;
            // Only the full name of the type is kept, and it is null for a port without a type. On
            // reading, the Type comes back only if typeFinder can find it by that name.
            typeName = define.type?.FullName;
            name = define.name;
            displayName = define.displayName;
            isParams = define.isParams;
        }

        public PortDefine toPortDefine(TypeFinder typeFinder)
        {
            // A control port is rebuilt from its name and display name alone, so its stored
            // typeName and isParams are not used.
            if (portType == PortType.Control)
                return PortDefine.Control(name, displayName);
            // A null typeName gives a value port with a null type, and typeFinder is not called.
            return PortDefine.Value(typeName == null ? null : typeFinder(typeName), name, displayName, isParams);
        }
    }
}
