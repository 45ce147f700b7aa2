/*
 * Stored form of a game rule logic, keeping its type enum as an int under key 4. Loading casts the
 * int back to GameRuleLogicType, rebuilds the graph with the given node definer, creates the logic
 * from both and lets initLogic fill pool id, id and name.
 */
using MessagePack;
using System;
using TouhouCardEngine;
using TouhouHeartstone;

namespace Game
{
    [Serializable]
    [MessagePackObject(keyAsPropertyName: false)]
    public class SerializableGeneratedRuleGameLogic : SerializableGeneratedRuleLogic
    {
        [Key(4)]
        public int type;

        public SerializableGeneratedRuleGameLogic() { }

        public SerializableGeneratedRuleGameLogic(GeneratedRuleGameLogic logic) : base(logic)
        {
            type = (int)logic.type;
        }

        public override GeneratedRuleLogic deserialize(INodeDefiner nodeDefiner)
        {
            GameRuleLogicType realType = (GameRuleLogicType) type;
            ActionGraph graph = this.graph.toActionGraph(nodeDefiner);
            GeneratedRuleGameLogic logic = new GeneratedRuleGameLogic(realType, graph);
            initLogic(logic);
            return logic;
        }
    }
}
