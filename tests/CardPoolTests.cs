/*
 * Round-trips the game's saved forms through MessagePack with CardManager's serializer options and
 * checks what comes back. The cases are a rule's event logic that still runs in a game, a card
 * pool info whose localized texts come back sorted, a colour target, and a whole card pool loaded
 * by a separate MainManager. That pool's actions, events, buffs and cards must still work in play.
 * GraphTests supplies the nodes the graphs are built from, and TestCards supplies the games they
 * run in.
 */
using System.Collections.Generic;
using System.Linq;
using Game;
using TouhouCardEngine;
using TouhouHeartstone;
using Xunit;

namespace Tests
{
    /// <summary>
    /// Card pools as the game saves and loads them, and the names their events have in the editor.
    /// </summary>
    public class CardPoolTests
    {
        /// <summary>
        /// Each event gives its editor name, and each name gives two trigger-time names in the same
        /// order, one with 时 for when it happens and one with 后 for after. TestEventDefine comes
        /// out as Test, its class name without EventDefine.
        /// </summary>
        [Fact]
        public void eventsAndTriggerTimesHaveTheirEditorNames()
        {
            var main = new MainManager();
            var events = new EventDefine[] { new TurnStartEventDefine(), new DamageEventDefine(), new SetArmorEventDefine(), new TestEventDefine() };
            Assert.Equal(new[] { "回合开始", "伤害", "护甲改变", "Test" }, events.getEventTypeNamesForEditor(main));
            Assert.Equal(new[] { "回合开始时", "回合开始后", "伤害时", "伤害后", "护甲改变时", "护甲改变后", "Test时", "Test后" }, events.getEventTriggerTimes().getEventTriggerTimeNamesForEditor(main));
        }
        [Fact]
        public async System.Threading.Tasks.Task ruleLogicSavedAndReadBackRunsInAGame()
        {
            // The rule adds 5 gem to the current player after each turn start. It is serialized,
            // read back, and rebuilt with a THHNodeDefiner that looks up action and event
            // references in a fresh MainManager's card manager, so the game runs only what
            // survived the round trip.
            var graph = new ActionGraph();
            var entry = graph.createEventRuleEntryNode(new TurnStartEventDefine(), EventTriggerTimeType.After);
            GraphTests.addToCurrentPlayer(graph, entry.getActionOutputPort(), "增加当前灵力值", 5);

            var bytes = MessagePack.MessagePackSerializer.Serialize(new GeneratedRuleEventLogic(entry.triggerTime, graph).ToSerializable(), CardManager.serializerOptions);
            var saved = MessagePack.MessagePackSerializer.Deserialize<SerializableGeneratedRuleLogic>(bytes, CardManager.serializerOptions);
            var main = new MainManager();
            var definer = new THHNodeDefiner((actRef, name) => main.card.getLocalActionDefine(actRef), eventRef => main.card.getLocalEventDefine(eventRef, true));
            var rule = new GeneratedRule(new[] { saved.deserialize(definer) });

            // Shuffling is off so decks keep their order; with startGem 1 the test expects 7 gem,
            // the same as GraphTests gets from this rule before it is saved.
            var option = new HearthstoneOption { shuffle = false, startGem = 1 };
            var game = THHGame.createGame(option, new[] { TestCards.Master, TestCards.Skill, TestCards.Coin, TestCards.Servant }, null, rule);
            await game.createPlayer(1, "先手", TestCards.Master, TestCards.deck(TestCards.Servant, 5));
            await game.createPlayer(2, "后手", TestCards.Master, TestCards.deck(TestCards.Servant, 5));
            var run = game.start();
            // Every request pending after start is answered with no cards, so the start can finish
            // and run can be awaited.
            foreach (var request in game.answers.getRequests())
                game.answers.answer(request, new Card[0]);
            await run;
            Assert.Equal(7, game.players[0].getGem());
        }
        [Fact]
        public void cardPoolInfoSavedAndReadBackKeepsItsTextsInDictionaryOrder()
        {
            // Texts are added as 猪, 啊, 不, and only the first gets an English translation. After
            // the round trip they come back as 啊, 不, 猪, which is their pinyin order a, bu, zhu and
            // not code-point order, where 不 (U+4E0D) would lead. The translation moves with its
            // text to index 2.
            var info = new CardPoolInfo { cardPoolId = 7, cardPoolNameKey = "卡池", dependencyRefs = new[] { new CardPoolReference { cardPoolId = 1 } } };
            foreach (var text in new[] { "猪", "啊", "不" })
                info.localizedStrings.Add(new LocalizedString(text));
            info.localizedStrings[0].setTranslation("en", "pig");

            var bytes = MessagePack.MessagePackSerializer.Serialize(new SerializableCardPoolInfo(info), CardManager.serializerOptions);
            var read = MessagePack.MessagePackSerializer.Deserialize<SerializableCardPoolInfo>(bytes, CardManager.serializerOptions).toInfo();
            Assert.Equal(new[] { "啊", "不", "猪" }, read.localizedStrings.Select(s => s.value));
            Assert.Equal("pig", read.localizedStrings[2].getTranslation("en"));
            Assert.Equal(1, read.dependencyRefs.Single().cardPoolId);

            // A colour target's index survives its own serializable form.
            var target = new Game.Animations.ColorTarget { path = "光", index = 2 };
            bytes = MessagePack.MessagePackSerializer.Serialize(new SerializableColorTarget(target), CardManager.serializerOptions);
            Assert.Equal(2, MessagePack.MessagePackSerializer.Deserialize<SerializableColorTarget>(bytes, CardManager.serializerOptions).deserialize().index);
        }
        [Fact]
        public async System.Threading.Tasks.Task savedCardPoolLoadsWithItsActionsAndEventsJoinedAndItsDeckPlays()
        {
            // Pool 9 holds action define 1. Its graph is entered from the action's entry node and
            // feeds the count input to the add-gem node for the current turn's player.
            const long POOL = 9;
            var actionGraph = new ActionGraph();
            var action = new GeneratedActionDefine(actionGraph, POOL, 1, NodeDefineType.EventTriggerAction, "测试", "获得灵力");
            action.inputs.AddRange(new[] { PortDefine.Control(ActionDefine.enterPortName), PortDefine.Value(typeof(int), "count") });
            action.outputs.Add(PortDefine.Control(ActionDefine.exitPortName));
            var actionEntry = new GeneratedActionEntryNode { id = actionGraph.getUniqueNodeId() };
            actionGraph.addNode(actionEntry);
            actionGraph.DefineGeneratedActionDefine(action);
            var addGem = GraphTests.node(actionGraph, "增加当前灵力值");
            actionGraph.connect(GraphTests.node(actionGraph, "获取当前回合的玩家").getOutputPort<ValueOutput>(ActionDefine.returnPortName), addGem.getInputPort<ValueInput>("player"));
            actionGraph.connect(actionEntry.getOutputPort<ValueOutput>("count"), addGem.getInputPort<ValueInput>("count"));
            actionGraph.connect(actionEntry.getOutputPort<ControlOutput>(ActionDefine.exitPortName), addGem.getInputPort<ControlInput>(ActionDefine.enterPortName));

            // The spell's graph runs that action with count 3 when the card is used. It also holds
            // a node pointing at action 99, which the pool does not have.
            var spellGraph = new ActionGraph();
            var spellEntry = spellGraph.createActiveEntryNode();
            spellEntry.Define();
            var gain = new ActionNode(spellGraph.getUniqueNodeId(), action);
            spellGraph.addNode(gain);
            gain.setInputDefaultValue("count", 3);
            spellGraph.connect(spellEntry.getActionOutputPort(), gain.getInputPort<ControlInput>(ActionDefine.enterPortName));
            spellGraph.addNode(new ActionNode(spellGraph.getUniqueNodeId(), new ActionReference(POOL, 99), "不存在的动作"));
            // Buff 1 adds 2 attack.
            var buff = new GeneratedBuffDefine { id = 1 };
            buff.propModifierList.Add(new AttackModifier(2));
            var cardPool = new CardPool
            {
                cardDefineList = new List<CardDefine>
                {
                    new CardDefine(POOL, 40, DEFINE.SPELL, new Dictionary<string, object> { { DEFINE.COST, 1 } }, new GeneratedActiveEffect(spellGraph)),
                    TestCards.servant(41, 1, 2, 5, KEYWORD.TAUNT),
                },
                actionDefineList = new List<GeneratedActionDefine> { action },
                buffDefineList = new List<GeneratedBuffDefine> { buff },
            };

            // One MainManager saves the pool and another loads it. The loaded pool has one event
            // define, made for the EventTriggerAction action. The spell's action node is joined to
            // the very action instance the loaded pool holds. The node for the missing action is
            // kept with a null define rather than stopping the load.
            var loaded = new MainManager().card.loadCardPool(POOL, new MainManager().card.saveCardPool(cardPool));
            var loadedEvent = loaded.eventDefineList.Single();
            var loadedSpell = loaded.cardDefineList.Single(c => c.id == 40);
            var loadedServant = loaded.cardDefineList.Single(c => c.id == 41);
            var nodes = ((GeneratedActiveEffect)loadedSpell.getEffects().Single()).graph.nodes.OfType<ActionNode>().ToArray();
            Assert.Same(loaded.actionDefineList.Single(), nodes.Single(n => n.defineRef.defineId == 1).define);
            Assert.Null(nodes.Single(n => n.defineRef.defineId == 99).define);

            // TestCards.servant(41, 1, 2, 5, TAUNT) is a servant with attack 2, and its taunt must
            // survive loading.
            var game = await TestCards.startGame(1, new[] { loadedServant, loadedSpell, loadedSpell, loadedSpell }, TestCards.deck(TestCards.Servant, 5), loadedSpell, loadedServant);
            var first = game.players[0];
            var servant = first.getHand().First(c => c.define == loadedServant);
            Assert.True(servant.hasKeyword(game, KEYWORD.TAUNT));
            // Using the spell runs the loaded action: the test expects gem 4, and the action's
            // event is recorded once with the count 3 given in the spell graph.
            Assert.True(await game.use(first, first.getHand().First(c => c.define == loadedSpell), 0));
            Assert.Equal(4, first.getGem());
            Assert.Equal(3, game.triggers.getRecordedEventsOfDefine(loadedEvent).Single().getVar("count"));
            // The loaded buff's +2 on the servant's attack of 2 gives 4, and a deck holding a pool
            // 9 card reports pool 9 as the pool it needs.
            await servant.addBuff(game, new Buff(loaded.buffDefineList.Single()));
            Assert.Equal(4, servant.getAttack(game));
            Assert.Equal(new[] { POOL }, new Deck(null, new[] { loadedServant.getDefineRef() }).getCardPools());
        }
        /// <summary>
        /// An event whose execute does nothing, used only for its editor names.
        /// </summary>
        class TestEventDefine : EventDefine
        {
            public override System.Threading.Tasks.Task execute(TouhouCardEngine.Interfaces.IEventArg arg) => System.Threading.Tasks.Task.CompletedTask;
        }
    }
}
