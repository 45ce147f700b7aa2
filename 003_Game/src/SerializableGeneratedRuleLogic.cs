/*
 * Base for stored rule logic, holding pool id, id, name and the action graph. The Union tags 0 and
 * 1 let MessagePack record which subclass it wrote and restore that subclass. Each subclass
 * creates its own logic object in deserialize, then calls initLogic to copy the shared fields.
 */
using MessagePack;
using System;
using TouhouCardEngine;
using TouhouHeartstone;

namespace Game
{
    [Serializable]
    [MessagePackObject(keyAsPropertyName: false)]
    [Union(0, typeof(SerializableGeneratedRuleGameLogic))]
    [Union(1, typeof(SerializableGeneratedRuleEventLogic))]
    public abstract class SerializableGeneratedRuleLogic
    {
        [Key(0)]
        public long cardPoolId;
        [Key(1)]
        public int id;
        [Key(2)]
        public string name;
        [Key(3)]
        public SerializableActionNodeGraph graph;

        public SerializableGeneratedRuleLogic() { }

        public SerializableGeneratedRuleLogic(GeneratedRuleLogic logic)
        {
            // The graph is converted here; the subclasses add their own field after this base
            // constructor runs.
            graph = new SerializableActionNodeGraph(logic.graph);
            
            cardPoolId = logic.cardPoolId;
            id = logic.id;
            name = logic.name;
        }

        public abstract GeneratedRuleLogic deserialize(INodeDefiner nodeDefiner);

        protected void initLogic(GeneratedRuleLogic logic)
        {
            logic.cardPoolId = cardPoolId;
            logic.id = id;
            logic.name = name;
        }
    }

    public static class GeneratedRuleLogicHelper
    {
        public static SerializableGeneratedRuleLogic ToSerializable(this GeneratedRuleLogic logic) => logic switch
        {
            GeneratedRuleEventLogic eventLogic => new SerializableGeneratedRuleEventLogic(eventLogic),
            GeneratedRuleGameLogic gameLogic => new SerializableGeneratedRuleGameLogic(gameLogic),
            _ => throw new NotSupportedException($"无法保存规则逻辑{logic}"),
        };
    }
}
