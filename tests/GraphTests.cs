/*
 * Builds effect and rule graphs from the action defines that ActionDefineHelper reads off
 * EffectEditorLibrary's methods, wires them by port name, and runs them in TestCards games or in a
 * bare Flow. Each test covers one entry kind (active, event, passive, aura or game-rule) or a
 * library node such as the all-elements condition, the card filter, this turn's event records or
 * card snapshots. library, node and addToCurrentPlayer are internal so CardPoolTests can build its
 * graphs the same way.
 */
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using Game;
using TouhouCardEngine;
using TouhouHeartstone;
using Xunit;
using static Tests.TestCards;

namespace Tests
{
    /// <summary>
    /// Effects and rules written as graphs of the effect editor's own nodes, run in games.
    /// </summary>
    public class GraphTests
    {
        /// <summary>
        /// Read once for the class; nodes are matched against it by editor name, or by define id
        /// for the filter.
        /// </summary>
        internal static readonly ActionDefine[] library = ActionDefineHelper.getMethodActionDefines(typeof(EffectEditorLibrary));
        internal static ActionNode node(ActionGraph graph, string editorName)
        {
            // First throws if no define has that editor name, so a missing library name fails the
            // test here.
            var node = new ActionNode(graph.getUniqueNodeId(), library.First(d => d.editorName == editorName));
            graph.addNode(node);
            return node;
        }
        /// <summary>
        /// Feeds from's return value into the named value input of to.
        /// </summary>
        static void value(ActionGraph graph, Node from, Node to, string input) => graph.connect(from.getOutputPort<ValueOutput>(ActionDefine.returnPortName), to.getInputPort<ValueInput>(input));
        /// <summary>
        /// Adds a node that gives the current player the count more of the gem or max gem, run from the control output.
        /// </summary>
        internal static void addToCurrentPlayer(ActionGraph graph, ControlOutput from, string editorName, int count)
        {
            var add = node(graph, editorName);
            value(graph, node(graph, "获取当前回合的玩家"), add, "player");
            add.setInputDefaultValue("count", count);
            graph.connect(from, add.getInputPort<ControlInput>(ActionDefine.enterPortName));
        }
        /// <summary>
        /// A servant define costing 1, with attack 1 and life 3, that carries the given effects.
        /// </summary>
        static CardDefine servantWith(int id, params Effect[] effects) => new CardDefine(POOL, id, DEFINE.SERVANT, new Dictionary<string, object>
        {
            { DEFINE.COST, 1 }, { DEFINE.ATTACK, 1 }, { DEFINE.LIFE, 3 }
        }, effects);

        [Fact]
        public async Task activeEffectGraphRunsWhenTheCardIsUsed()
        {
            // The active entry is defined before its action port is taken. Using the spell runs
            // the graph, which adds 3 gem; the test expects 4 after the spell's cost of 1.
            var graph = new ActionGraph();
            var entry = graph.createActiveEntryNode();
            entry.Define();
            addToCurrentPlayer(graph, entry.getActionOutputPort(), "增加当前灵力值", 3);
            var spell = new CardDefine(POOL, 20, DEFINE.SPELL, new Dictionary<string, object> { { DEFINE.COST, 1 } }, new GeneratedActiveEffect(graph));

            var game = await startGame(1, deck(spell, 5), deck(Servant, 5), spell);
            var first = game.players[0];
            Assert.True(await game.use(first, first.getHand().First(), 0));
            Assert.Equal(4, first.getGem());
        }

        [Fact]
        public async Task eventEffectGraphRunsWhenItsEventHappens()
        {
            // At each turn end, while the card is on the field, the current player draws the first
            // card of their deck.
            var graph = new ActionGraph();
            var entry = graph.createEventEntryNode(new TurnEndEventDefine(), EventTriggerTimeType.After);
            entry.setPiles("Field");
            var deckCards = node(graph, "获取玩家牌库中的卡牌");
            value(graph, node(graph, "获取当前回合的玩家"), deckCards, "player");
            var top = node(graph, "获取第一个元素");
            value(graph, deckCards, top, "array");
            var draw = node(graph, "抽目标卡牌");
            value(graph, top, draw, "targetCard");
            graph.connect(entry.getActionOutputPort(), draw.getInputPort<ControlInput>(ActionDefine.enterPortName));
            // A second effect on the same event, held in the hand, is disabled when the card is played and leaves the first one be.
            var inHand = new ActionGraph();
            inHand.createEventEntryNode(new TurnEndEventDefine(), EventTriggerTimeType.After).setPiles("Hand");
            var drawer = servantWith(21, new GeneratedEventEffect(graph), new GeneratedEventEffect(inHand));

            var game = await startGame(1, deck(drawer, 8), deck(Servant, 8), drawer);
            var first = game.players[0];
            // The drawer is still in hand at this first turn end, and the test expects 4 cards.
            await game.turnEnd(first);
            Assert.Equal(4, first.getHand().count);
            await game.turnEnd(game.players[1]);
            Assert.True(await game.use(first, first.getHand().First(), 0));
            await game.turnEnd(first);
            // With the drawer now on the field, the turn end draws one card back after it was
            // played, giving 5.
            Assert.Equal(5, first.getHand().count);
        }

        [Fact]
        public async Task passiveEffectGraphRunsWhenItsCardEntersItsPile()
        {
            var graph = new ActionGraph();
            // A passive entry's enable port runs when its card enters one of its piles, here the
            // field, and raises the current player's max gem by 2.
            var entry = graph.createPassiveEntryNode();
            entry.Define();
            entry.setPiles("Field");
            addToCurrentPlayer(graph, entry.getEnableActionPort(), "增加灵力上限", 2);
            var passive = servantWith(22, new GeneratedPassiveEffect(graph));

            var game = await startGame(1, deck(passive, 5), deck(Servant, 5), passive);
            var first = game.players[0];
            Assert.True(await game.use(first, first.getHand().First(), 0));
            Assert.Equal(4, first.getMaxGem());
        }

        [Fact]
        public async Task auraGivesItsBuffToTheCardsInRangeWhileItHolds()
        {
            // The aura holds on the field and reaches cards on the field; with a condition fixed
            // at true, it gives each a +1 attack buff. The servant played first goes from 2 to 3
            // when the aura card joins it at position 1.
            var graph = new ActionGraph();
            var entry = graph.createAuraEntryNode();
            entry.setPiles("Field");
            entry.setRanges("Field");
            entry.setInputDefaultValue(AuraEntryNode.conditionName, true);
            entry.setInputDefaultValue(AuraEntryNode.buffDefineName, new BuffDefine(1, new AttackModifier(1)));
            var aura = servantWith(23, new GeneratedAura(graph));

            var game = await startGame(2, new[] { Servant, aura, Servant }, deck(Servant, 5), aura);
            var first = game.players[0];
            var servant = first.getHand().First(c => c.define == Servant);
            Assert.True(await game.use(first, servant, 0));
            Assert.Equal(2, servant.getAttack(game));
            Assert.True(await game.use(first, first.getHand().First(c => c.define == aura), 1));
            Assert.Equal(3, servant.getAttack(game));
        }

        [Fact]
        public async Task ruleLogicGraphsRunForEveryPlayerAndTurn()
        {
            // An event rule adds 5 gem after every turn start, and a player-enter rule creates a
            // pile named Extra for the player passed to its entry.
            var graph = new ActionGraph();
            var entry = graph.createEventRuleEntryNode(new TurnStartEventDefine(), EventTriggerTimeType.After);
            addToCurrentPlayer(graph, entry.getActionOutputPort(), "增加当前灵力值", 5);
            var playerEnter = new GeneratedRuleGameLogic(GameRuleLogicType.PlayerEnter);
            var createPile = node(playerEnter.graph, "创建牌堆");
            playerEnter.graph.connect(playerEnter.entryNode.getOutputPort<ValueOutput>(GameRuleEntryNode.playerPortName), createPile.getInputPort<ValueInput>("player"));
            createPile.setInputDefaultValue("pileName", "Extra");
            playerEnter.graph.connect(playerEnter.entryNode.getActionOutputPort(), createPile.getInputPort<ControlInput>(ActionDefine.enterPortName));
            var rule = new GeneratedRule(new GeneratedRuleLogic[] { new GeneratedRuleEventLogic(entry.triggerTime, graph), playerEnter });

            var option = new HearthstoneOption { shuffle = false, startGem = 1 };
            var game = THHGame.createGame(option, new[] { Master, Skill, Coin, Servant }, null, rule);
            await game.createPlayer(1, "先手", Master, deck(Servant, 5));
            await game.createPlayer(2, "后手", Master, deck(Servant, 5));
            var run = game.start();
            foreach (var request in game.answers.getRequests())
                game.answers.answer(request, new Card[0]);
            await run;
            // Each player gets the Extra pile, and the first player ends with 7 gem.
            Assert.All(game.players, p => Assert.NotNull(p.getPile("Extra")));
            Assert.Equal(7, game.players[0].getGem());

            // A cloned event logic's entry can define its ports again and still gives an action
            // output. A rule entry that overrides getInputDefines gets one value input for each
            // define it yields.
            var cloned = rule.logics.OfType<GeneratedRuleEventLogic>().Single().Clone().entryNode;
            cloned.Define();
            Assert.NotNull(cloned.getActionOutputPort());
            var withInput = new RuleEntryWithInput();
            withInput.Define();
            Assert.Single(withInput.getInputPorts<ValueInput>());
        }
        class RuleEntryWithInput : GameRuleEntryNode
        {
            public RuleEntryWithInput() : base(1, GameRuleLogicType.GameStart) { }
            protected override IEnumerable<PortDefine> getInputDefines()
            {
                yield return PortDefine.Value(typeof(int), "value");
            }
        }

        [Fact]
        public async Task conditionIsWorkedOutAnewForEachElement()
        {
            // The element output feeds the is-null check, whose result is the all-elements node's
            // condition. [null, null] gives true and [null, 1] gives false, so the condition is
            // worked out for each element in turn; each array is asked through a new Flow.
            var graph = new ActionGraph();
            var all = node(graph, "是否所有元素都满足条件");
            var isNull = node(graph, "是否不存在");
            graph.connect(all.getOutputPort<ValueOutput>("element"), isNull.getInputPort<ValueInput>("value"));
            value(graph, isNull, all, "condition");
            var flow = new Flow(new FlowEnv(null));

            all.setInputDefaultValue("array", new object[] { null, null });
            Assert.True(flow.getValue<bool>(all.getOutputPort<ValueOutput>(ActionDefine.returnPortName)));
            flow = new Flow(new FlowEnv(null));
            all.setInputDefaultValue("array", new object[] { null, 1 });
            Assert.False(flow.getValue<bool>(all.getOutputPort<ValueOutput>(ActionDefine.returnPortName)));

            // The first player's deck holds three Servants, one Taunt, then five Servants. The
            // filter node's filteringCard output goes into a contains check against the single
            // Taunt card, and card_filter run with that as its condition gives back only that
            // card.
            var game = await startGame(1, deck(Servant, 3).Append(Taunt).Concat(deck(Servant, 5)).ToArray(), deck(Servant, 5));
            var filter = new ActionNode(graph.getUniqueNodeId(), library.First(d => d.defineId == -7));
            graph.addNode(filter);
            var contains = node(graph, "包含");
            var master = game.players[0].getMaster();
            var taunt = master.owner.getDeck().First(c => c.define == Taunt);
            contains.setInputDefaultValue("collection", new object[] { taunt });
            graph.connect(filter.getOutputPort<ValueOutput>("filteringCard"), contains.getInputPort<ValueInput>("element"));
            var condition = new ControlInput(contains, PortDefine.Control("条件"));
            Assert.Equal(new[] { taunt }, await master.card_filter(condition, filter, game, new Flow(new FlowEnv(game))));
        }

        [Fact]
        public async Task eventsOfThisTurnBeginWithItsTurnStart()
        {
            // After the first player's turn ends, the first event recorded for the new turn is its
            // turn start, both in the trigger records and through the library node.
            var game = await startGame(1, deck(Servant, 5), deck(Servant, 5));
            await game.turnEnd(game.players[0]);
            Assert.IsType<TurnStartEventDefine>(game.triggers.getEventsThisTurn()[0].define);
            Assert.IsType<TurnStartEventDefine>(EffectEditorLibrary.getEventRecordsThisTurn(game)[0].eventArg.define);
        }

        [Fact]
        public async Task nodesGiveNothingForAMissingCollection()
        {
            // A null card list gives null from the select node, and a null second collection gives
            // an empty intersection.
            Assert.Null(await EffectEditorLibrary.selectOneFromManyCardsRuleObsolete(null, null, null, 1));
            Assert.Empty(EffectEditorLibrary.intersect(new object[] { 1 }, null));
        }

        [Fact]
        public async Task snapshotsGiveTheCardAsItWasAroundAnEvent()
        {
            // The second player's master takes 4 damage and then 1. Both snapshots are tied to the
            // first damage event: life was 30 before it and 26 after it, while the master now has
            // 25.
            var game = await startGame(1, deck(Servant, 5), deck(Servant, 5));
            var master = game.players[1].getMaster();
            var damage = await master.damage(game, null, 4);
            await master.damage(game, null, 1);
            Assert.Equal(30, EffectEditorLibrary.getCardSnapshotLife(game, EffectEditorLibrary.getSnapshotOfCardBeforeEvent(game, master, damage)));
            Assert.Equal(26, EffectEditorLibrary.getCardSnapshotLife(game, EffectEditorLibrary.getSnapshotOfCardAfterEvent(game, master, damage)));
            Assert.Equal(25, master.getCurrentLife(game));
        }
    }
}
