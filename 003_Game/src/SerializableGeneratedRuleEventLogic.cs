/*
 * Stored form of rule logic tied to an event trigger time, kept under key 4 after the base class's
 * keys 0 to 3. Loading rebuilds the graph through the given node definer, creates the logic from
 * trigger time and graph, then copies pool id, id and name.
 */
using MessagePack;
using System;
using TouhouCardEngine;
using TouhouHeartstone;

namespace Game
{
    [Serializable]
    [MessagePackObject(keyAsPropertyName: false)]
    public class SerializableGeneratedRuleEventLogic : SerializableGeneratedRuleLogic
    {
        [Key(4)]
        public EventTriggerTime triggerTime;

        public SerializableGeneratedRuleEventLogic() { }

        public SerializableGeneratedRuleEventLogic(GeneratedRuleEventLogic logic) : base(logic)
        {
            triggerTime = logic.triggerTime;
        }

        public override GeneratedRuleLogic deserialize(INodeDefiner nodeDefiner)
        {
            ActionGraph graph = this.graph.toActionGraph(nodeDefiner);
            GeneratedRuleEventLogic logic = new GeneratedRuleEventLogic(triggerTime, graph);
            initLogic(logic);
            return logic;
        }
    }
}
