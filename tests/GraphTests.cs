using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using TouhouCardEngine;
using TouhouHeartstone;
using Xunit;
using static Tests.TestCards;

namespace Tests
{
    public class GraphTests
    {
        [Fact]
        public async Task eventEffectGraphRunsWhenItsEventHappens()
        {
            var graph = new ActionGraph();
            var entry = graph.createEventEntryNode(new TurnEndEventDefine(), EventTriggerTimeType.After);
            entry.setPiles("Field");
            var self = new ActionNode(graph.getUniqueNodeId(), TestNodes.defines.First(d => d.editorName == "该卡牌"));
            graph.addNode(self);
            var damage = new ActionNode(graph.getUniqueNodeId(), TestNodes.defines.First(d => d.editorName == "造成伤害"));
            graph.addNode(damage);
            damage.setInputDefaultValue("value", 1);
            graph.connect(entry.getActionOutputPort(), damage.getInputPort<ControlInput>(ActionDefine.enterPortName));
            graph.connect(self.getOutputPort<ValueOutput>(ActionDefine.returnPortName), damage.getInputPort<ValueInput>("target"));
            var hurtsItself = new CardDefine(POOL, 10, DEFINE.SERVANT, new Dictionary<string, object>
            {
                { DEFINE.COST, 1 }, { DEFINE.ATTACK, 1 }, { DEFINE.LIFE, 3 }
            }, new GeneratedEventEffect(graph));

            var game = await startGame(1, deck(hurtsItself, 5), deck(Servant, 5), hurtsItself);
            var first = game.players[0];
            var servant = first.getHand().First();
            await game.turnEnd(first);
            Assert.Equal(3, servant.getCurrentLife(game));
            await game.turnEnd(game.players[1]);
            Assert.True(await game.use(first, servant, 0));
            await game.turnEnd(first);
            Assert.Equal(2, servant.getCurrentLife(game));
        }
    }
}
