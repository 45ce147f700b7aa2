using System.Collections.Generic;
using System.Linq;
using Game;
using TouhouCardEngine;
using TouhouHeartstone;
using UI;

namespace Example
{
    /// <summary>
    /// The example's card pool: a master and its skill, the coin, two servants, an item, two spells and a secret written as
    /// graphs of the effect editor's nodes (one gives gems, one lets the player discover a card of the deck and draw it, and
    /// the secret draws its owner a card when the opponent's turn starts), with the skins that name them. It is saved and read back through the card manager, as the game
    /// loads its pools.
    /// </summary>
    public static class Cards
    {
        const long POOL = 1;
        const string GAIN_GEM_ANIMATION_KEY = "AnimRef0_gainGem";
        static readonly ActionDefine[] library = ActionDefineHelper.getMethodActionDefines(typeof(EffectEditorLibrary));
        public static readonly MainManager main = new MainManager();
        public static readonly CardPool pool = main.card.loadCardPool(POOL, main.card.saveCardPool(create()));
        public static readonly CardDefine[] all = pool.cardDefineList.ToArray();
        public static CardDefine master => find(1000);
        public static CardDefine fairy => find(1);
        public static CardDefine guard => find(2);
        public static CardDefine spirit => find(3);
        public static CardDefine gohei => find(4);
        public static CardDefine peek => find(5);
        public static CardDefine ambush => find(6);
        static CardDefine find(int id) => all.First(d => d.id == id);

        static CardPool create()
        {
            var cardPool = new CardPool
            {
                cardDefineList = new List<CardDefine>
                {
                    new CardDefine(POOL, 1000, DEFINE.MASTER, new Dictionary<string, object> { { DEFINE.LIFE, 30 }, { DEFINE.CARD_PROP_SKILL_ID, 1001 } }),
                    new CardDefine(POOL, 1001, DEFINE.SKILL, new Dictionary<string, object> { { DEFINE.COST, 2 } }),
                    new CardDefine(POOL, 148, DEFINE.SPELL, new Dictionary<string, object> { { DEFINE.COST, 0 } }, gainGem(1)),
                    servant(1, 1, 1, 2),
                    servant(2, 2, 2, 3, KEYWORD.TAUNT),
                    new CardDefine(POOL, 3, DEFINE.SPELL, new Dictionary<string, object> { { DEFINE.COST, 1 } }, gainGem(2)),
                    new CardDefine(POOL, 4, DEFINE.ITEM, new Dictionary<string, object> { { DEFINE.COST, 1 }, { DEFINE.ATTACK, 1 }, { DEFINE.LIFE, 2 } }),
                    new CardDefine(POOL, 5, DEFINE.SPELL, new Dictionary<string, object> { { DEFINE.COST, 1 } }, discoverFromDeck()),
                    new CardDefine(POOL, 6, DEFINE.SPELL, new Dictionary<string, object> { { DEFINE.COST, 1 }, { DEFINE.KEYWORDS, new[] { KEYWORD.TRAP } } }, drawOnOpponentTurn()),
                },
            };
            cardPool.cardSkinList.AddRange(new[]
            {
                skin(1000, "灵梦", "博丽神社的巫女"), skin(1001, "梦想封印", "技能"), skin(148, "幸运币", "获得1点灵力"),
                skin(1, "小妖精", ""), skin(2, "守卫", "嘲讽"), spiritSkin(),
                skin(4, "御币", ""), skin(5, "窥视", "从牌库中发现一张牌并抽取"), skin(6, "伏兵", "陷阱：对方的回合开始时，抽一张牌"),
            });
            return cardPool;
        }
        static CardDefine servant(int id, int cost, int attack, int life, params string[] keywords)
        {
            return new CardDefine(POOL, id, DEFINE.SERVANT, new Dictionary<string, object>
            {
                { DEFINE.COST, cost }, { DEFINE.ATTACK, attack }, { DEFINE.LIFE, life }, { DEFINE.KEYWORDS, keywords }
            });
        }
        /// <summary>
        /// A spell effect that gives the player whose turn it is the count of gems.
        /// </summary>
        static Effect gainGem(int count)
        {
            var graph = new ActionGraph();
            var entry = graph.createActiveEntryNode();
            entry.Define();
            var addGem = node(graph, 201008);
            SkinAnimationRef.setNodeKey(addGem, GAIN_GEM_ANIMATION_KEY);
            var currentPlayer = node(graph, 101005);
            graph.connect(currentPlayer.getOutputPort<ValueOutput>(ActionDefine.returnPortName), addGem.getInputPort<ValueInput>("player"));
            addGem.setInputDefaultValue("count", count);
            graph.connect(entry.getActionOutputPort(), addGem.getInputPort<ControlInput>(ActionDefine.enterPortName));
            return new GeneratedActiveEffect(graph);
        }
        /// <summary>
        /// A spell effect that lets the player whose turn it is choose one of three cards of the deck, and draw it.
        /// </summary>
        static Effect discoverFromDeck()
        {
            var graph = new ActionGraph();
            var entry = graph.createActiveEntryNode();
            entry.Define();
            var currentPlayer = node(graph, 101005);
            var deckCards = node(graph, 101008);
            graph.connect(currentPlayer.getOutputPort<ValueOutput>(ActionDefine.returnPortName), deckCards.getInputPort<ValueInput>("player"));
            var select = node(graph, 201016);
            graph.connect(currentPlayer.getOutputPort<ValueOutput>(ActionDefine.returnPortName), select.getInputPort<ValueInput>("player"));
            graph.connect(deckCards.getOutputPort<ValueOutput>(ActionDefine.returnPortName), select.getInputPort<ValueInput>("cards"));
            select.setInputDefaultValue("count", 3);
            var draw = node(graph, 201003);
            graph.connect(select.getOutputPort<ValueOutput>(ActionDefine.returnPortName), draw.getInputPort<ValueInput>("targetCard"));
            graph.connect(entry.getActionOutputPort(), select.getInputPort<ControlInput>(ActionDefine.enterPortName));
            graph.connect(select.getOutputPort<ControlOutput>(ActionDefine.exitPortName), draw.getInputPort<ControlInput>(ActionDefine.enterPortName));
            return new GeneratedActiveEffect(graph);
        }
        /// <summary>
        /// A secret's effect: when the next turn, the opponent's, starts, the opponent of the player whose turn it is draws the
        /// last card of the deck.
        /// </summary>
        static Effect drawOnOpponentTurn()
        {
            var graph = new ActionGraph();
            var entry = graph.createEventEntryNode(new TurnStartEventDefine(), EventTriggerTimeType.After);
            entry.setPiles("Head");
            entry.setTags(EFFECTTAG.EVENT_TRAP);
            var currentPlayer = node(graph, 101005);
            var owner = node(graph, 101003);
            graph.connect(currentPlayer.getOutputPort<ValueOutput>(ActionDefine.returnPortName), owner.getInputPort<ValueInput>("player"));
            var deckCards = node(graph, 101008);
            graph.connect(owner.getOutputPort<ValueOutput>(ActionDefine.returnPortName), deckCards.getInputPort<ValueInput>("player"));
            var top = node(graph, 111025);
            graph.connect(deckCards.getOutputPort<ValueOutput>(ActionDefine.returnPortName), top.getInputPort<ValueInput>("array"));
            var draw = node(graph, 201003);
            graph.connect(top.getOutputPort<ValueOutput>(ActionDefine.returnPortName), draw.getInputPort<ValueInput>("targetCard"));
            graph.connect(entry.getActionOutputPort(), draw.getInputPort<ControlInput>(ActionDefine.enterPortName));
            return new GeneratedEventEffect(graph);
        }
        /// <summary>
        /// A node of the effect editor's library, by the id of its define.
        /// </summary>
        static ActionNode node(ActionGraph graph, int defineId)
        {
            var node = new ActionNode(graph.getUniqueNodeId(), library.First(d => d.defineId == defineId));
            graph.addNode(node);
            return node;
        }
        /// <summary>
        /// The spring's skin plays the table's light bullet from the player's master to the opponent's when it gives gems.
        /// </summary>
        static CardSkinData spiritSkin()
        {
            var skin = Cards.skin(3, "灵力之泉", "获得2点灵力");
            skin.addAnimRef(new SkinAnimationRef(GAIN_GEM_ANIMATION_KEY, new DefineReference(0, 1)) { sourcePosition = SkinPositionType.Player, targetPosition = SkinPositionType.Opponent });
            return skin;
        }
        static CardSkinData skin(int id, string name, string desc) => new CardSkinData { id = id, nameKey = name, descKey = desc };
    }
}
