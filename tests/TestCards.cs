/*
 * Defines the small card set that RulesTests builds its games from. Helpers make servants,
 * target-damage spells and plain decks, and startGame creates a two-player game in which both
 * players keep their starting hands. Spells are action graphs whose damage step comes from
 * TestNodes.defines, which C# fills before the class's first use.
 */
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using TouhouCardEngine;
using TouhouHeartstone;
using Game;

namespace Tests
{
    /// <summary>
    /// Cards for the tests, and a game of two players started from a HearthstoneOption.
    /// </summary>
    static class TestCards
    {
        public const long POOL = 1;
        /// <summary>
        /// The master carries 30 life and names 1001, the Skill below, as its skill by id.
        /// </summary>
        public static readonly CardDefine Master = new CardDefine(POOL, 1000, DEFINE.MASTER, new Dictionary<string, object> { { DEFINE.LIFE, 30 }, { DEFINE.CARD_PROP_SKILL_ID, 1001 } });
        public static readonly CardDefine Skill = new CardDefine(POOL, 1001, DEFINE.SKILL, new Dictionary<string, object> { { DEFINE.COST, 2 } });
        /// <summary>
        /// Coin's id 148 is the one RulesTests expects as the second player's extra card.
        /// </summary>
        public static readonly CardDefine Coin = new CardDefine(POOL, 148, DEFINE.SPELL, new Dictionary<string, object> { { DEFINE.COST, 0 } });
        public static readonly CardDefine Servant = servant(1, 1, 2, 3);
        public static readonly CardDefine Taunt = servant(2, 1, 2, 5, KEYWORD.TAUNT);
        public static readonly CardDefine Fireball = spell(3, 2, 6);

        /// <summary>
        /// Keywords are stored as given, so a servant with none gets an empty array.
        /// </summary>
        public static CardDefine servant(int id, int cost, int attack, int life, params string[] keywords)
        {
            return new CardDefine(POOL, id, DEFINE.SERVANT, new Dictionary<string, object>
            {
                { DEFINE.COST, cost }, { DEFINE.ATTACK, attack }, { DEFINE.LIFE, life }, { DEFINE.KEYWORDS, keywords }
            });
        }
        /// <summary>
        /// A spell that deals damage to the one target it asks for, written as a graph.
        /// </summary>
        public static CardDefine spell(int id, int cost, int damage)
        {
            var graph = new ActionGraph();
            var entry = graph.createActiveEntryNode();
            // The target checker makes the entry ask for a target; RulesTests checks that using
            // the spell without one is refused.
            entry.AddTargetChecker(new TargetChecker());
            entry.Define();
            // The damage node is found by its editor name among TestNodes.defines, and First
            // throws if it is missing.
            var node = new ActionNode(graph.getUniqueNodeId(), TestNodes.defines.First(d => d.editorName == "造成伤害"));
            graph.addNode(node);
            // The node's value input defaults to the spell's damage, for example 6 for Fireball.
            node.setInputDefaultValue("value", damage);
            graph.connect(entry.getActionOutputPort(), node.getInputPort<ControlInput>(ActionDefine.enterPortName));
            // The entry's target port 0, the first chosen target, feeds the node's target input.
            graph.connect(entry.getOutputPort<ValueOutput>(ActiveEntryNode.getTargetPortName(0)), node.getInputPort<ValueInput>("target"));
            return new CardDefine(POOL, id, DEFINE.SPELL, new Dictionary<string, object> { { DEFINE.COST, cost } }, new GeneratedActiveEffect(graph));
        }

        public static async Task<CardEngine> startGame(int startGem, CardDefine[] deck0, CardDefine[] deck1, params CardDefine[] defines)
        {
            var option = new HearthstoneOption { shuffle = false, startGem = startGem };
            // Distinct keeps a single copy when a test passes a card that is already in the base
            // set.
            var game = THHGame.createGame(option, defines.Concat(new[] { Master, Skill, Coin, Servant, Taunt, Fireball }).Distinct(), new ConsoleLogger());
            await game.createPlayer(1, "先手", Master, deck0);
            await game.createPlayer(2, "后手", Master, deck1);
            var run = game.start();
            // Every mulligan request is answered with no cards, so both players keep their
            // starting hands before run is awaited.
            foreach (var request in game.answers.getRequests())
                game.answers.answer(request, new Card[0]);
            await run;
            return game;
        }
        public static CardDefine[] deck(CardDefine define, int count) => Enumerable.Repeat(define, count).ToArray();
    }

    /// <summary>
    /// A damage node for the test cards, which the editor's library does not hold, found by its attribute as the library's are.
    /// </summary>
    static class TestNodes
    {
        /// <summary>
        /// Built once from those methods of TestNodes that carry THHActionMethod.
        /// </summary>
        public static readonly ActionDefine[] defines = ActionDefineHelper.getMethodActionDefines(typeof(TestNodes));
        [THHActionMethod(209901, "测试", "造成伤害")]
        public static Task damage(CardEngine game, Card card, [ActionNodeParam("目标")] Card target, [ActionNodeParam("伤害")] int value)
        {
            // Damage is dealt from the played card, the spell, to the chosen target.
            return target.damage(game, card, value);
        }
    }
}
