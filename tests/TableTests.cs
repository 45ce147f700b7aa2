/*
 * Plays whole games on the battle table the way the example's console commands do. startOnTables
 * builds a game from the example's card set, takes the TableScenes from Program.tablesOf and
 * starts the game. Each test then sends text commands through Program.execute and reads the
 * table's components back by their scene paths. After every command, update steps every scene's
 * table by one frame, so each assertion sees both players' views. The assertions compare what the
 * tables show (names, numbers, active objects) with the engine's players.
 */
using System.Linq;
using System.Threading.Tasks;
using Example;
using Game.BattleTable;
using TouhouCardEngine;
using TouhouHeartstone;
using UnityEngine;
using Xunit;

namespace Tests
{
    /// <summary>
    /// Games played on the battle table through its own components, as the example's commands do.
    /// The host's frame time is one for all, so these run apart from the other tests that set it.
    /// </summary>
    [Collection("frames")]
    public class TableTests
    {
        /// <summary>
        /// Shuffle is off, so each deck keeps the order it is written in. Player ids are i + 1,
        /// counting from 1.
        /// </summary>
        static async Task<(CardEngine game, TableScene[] scenes)> startOnTables(params CardDefine[][] decks)
        {
            var game = THHGame.createGame(new HearthstoneOption { shuffle = false, startGem = 1 }, Cards.all);
            for (int i = 0; i < decks.Length; i++)
                await game.createPlayer(i + 1, "玩家" + (i + 1), Cards.master, decks[i]);
            // Tables are taken before start is called. Start is left unawaited because the game
            // waits for the keep or replace commands sent later.
            var scenes = Program.tablesOf(game);
            _ = game.start();
            // One frame lets the tables show the start dialog before the test looks at it.
            update(scenes);
            return (game, scenes);
        }
        static void update(TableScene[] scenes)
        {
            // The same 0.1 second is set globally and passed to each table, so components reading
            // either one see the same frame length.
            Time.deltaTime = 0.1f;
            foreach (var scene in scenes)
                scene.table.update(0.1f);
        }
        static void command(TableScene[] scenes, int player, string line)
        {
            // Execute takes the line's words. A false result fails the test at once, so every
            // command used here must be accepted by the console even when the game refuses the
            // move behind it.
            Assert.True(Program.execute(scenes[player], line.Split(' ')));
            update(scenes);
        }
        /// <summary>
        /// The number the table gives a card of the hand, by the name on its face.
        /// </summary>
        static int handNumberOf(TableScene scene, string name)
        {
            var hands = scene.find<HandList>("_selfHandList");
            // Hand numbers count from 1, as the commands expect: a match at index 2 returns 3.
            // First throws if no hand card shows that name.
            return Enumerable.Range(0, hands.count).First(i => nameOf(hands[i].card) == name) + 1;
        }
        /// <summary>
        /// The name on the face the card shows.
        /// </summary>
        static string nameOf(TableCard card)
        {
            // First picks the first active face among servant, spell and item, and throws when
            // none is active.
            return new CardFace[] { card.servantFace, card.spellFace, card.itemFace }.First(f => f.gameObject.activeSelf).nameText.text;
        }

        [Fact]
        public async Task startHandsAreReplacedServantsPlayedAndCharactersAttackedOnTheTable()
        {
            // Six fairies, then two guards, then two fairies. Shuffle is off, so the start hand
            // and the mulligan dialog follow this order.
            var deck = Enumerable.Repeat(Cards.fairy, 6).Concat(new[] { Cards.guard, Cards.guard, Cards.fairy, Cards.fairy }).ToArray();
            var (game, scenes) = await startOnTables(deck, deck);
            var mulligan = scenes[0].find<MulliganDialog>("_ui/_startDialog/_customMulliganDialog");
            Assert.True(scenes[0].find<StartDialog>("_ui/_startDialog").isShowing);
            Assert.Equal("守卫", mulligan.getItem(2).card.servantFace.nameText.text);

            // replace 3 swaps the third mulligan item, and the hand list still ends at four,
            // matching the engine's hand.
            command(scenes, 0, "replace 3");
            command(scenes, 1, "keep");
            Assert.False(scenes[0].find<StartDialog>("_ui/_startDialog").isShowing);
            var first = game.players[0];
            Assert.Equal(4, scenes[0].find<HandList>("_selfHandList").count);
            Assert.Equal(first.getHand().count, scenes[0].find<HandList>("_selfHandList").count);

            Assert.True(scenes[0].find<TurnTipImage>("_ui/_turnTipImage").gameObject.activeSelf);
            var hands = scenes[0].find<HandList>("_selfHandList");
            // handNumberOf is 1-based, so one is taken off to index the list.
            var fairy = hands[handNumberOf(scenes[0], "小妖精") - 1];
            ((UnityEngine.EventSystems.IPointerEnterHandler)fairy.card).OnPointerEnter(new UnityEngine.EventSystems.PointerEventData());
            Assert.Equal("小妖精", scenes[0].find<Game.BattleTable.UI.CardPopUpTable>("_ui/_cardPopUp").GetComponentsInChildren<ServantCardFace>().Single().nameText.text);
            command(scenes, 0, "play " + handNumberOf(scenes[0], "小妖精"));
            var field = scenes[0].find<Field>("_selfField");
            Assert.Equal(1, field.Count);
            Assert.Equal("1/2", field[0].attackNumber.text + "/" + field[0].lifeNumber.text);
            // The other player's table shows the same servant on its enemy field.
            Assert.Equal(1, scenes[1].find<Field>("_enemyField").Count);

            // The command is accepted, but the field stays at one servant and the hand at three,
            // the count left after the fairy was played.
            command(scenes, 0, "play " + handNumberOf(scenes[0], "守卫"));
            Assert.Equal(1, field.Count);
            Assert.Equal(3, scenes[0].find<HandList>("_selfHandList").count);

            command(scenes, 0, "end");
            command(scenes, 1, "play " + handNumberOf(scenes[1], "守卫"));
            command(scenes, 1, "end");
            // Dragging the servant over the enemy master only moves the selection target onto the
            // master's position; the attack itself comes from the command that follows.
            var enemyMaster = scenes[0].find<Master>("_enemyMaster");
            ((UnityEngine.EventSystems.IDragHandler)field[0]).OnDrag(new UnityEngine.EventSystems.PointerEventData { pointerEnter = enemyMaster.gameObject });
            var selectionTarget = scenes[0].find<Game.BattleTable.UI.SelectionTarget>("_selectionTarget");
            Assert.True(selectionTarget.gameObject.activeSelf);
            Assert.Equal(enemyMaster.transform.position, selectionTarget.transform.position);
            // The attack command hides the selection target. The enemy master's life still reads
            // 30 while the enemy has its servant on the field.
            command(scenes, 0, "attack 1 master");
            Assert.False(selectionTarget.gameObject.activeSelf);
            Assert.Equal("30", scenes[0].find<Master>("_enemyMaster").lifeNumber.text);
            // e1 names the first enemy servant. The fairy's dead animation starts while the fairy
            // is still counted on the field.
            command(scenes, 0, "attack 1 e1");
            Assert.True(field[0].animator.GetBool("isDead"));
            // Program.show still lists s1 on the line beginning 己方场上 at this point, so the text
            // view keeps the dying servant too.
            Assert.Contains("s1", Program.show(scenes[0]).Split('\n').Single(l => l.StartsWith("己方场上")));
            // Up to 100 frames run until the table has no animations left; the cap ends the loop
            // even if an animation never finishes.
            for (int frame = 0; frame < 100 && scenes[0].table.animations.Count > 0; frame++)
                update(scenes);
            Assert.Equal(0, field.Count);
            var enemyServant = scenes[0].find<Field>("_enemyField")[0];
            Assert.Equal("2/2", enemyServant.attackNumber.text + "/" + enemyServant.lifeNumber.text);
            ((UnityEngine.EventSystems.IPointerEnterHandler)enemyServant).OnPointerEnter(new UnityEngine.EventSystems.PointerEventData());
            var keywordPopUp = scenes[0].find<Game.BattleTable.UI.KeywordPopUp>("_keywordPopUp");
            Assert.True(keywordPopUp.gameObject.activeSelf);
            Assert.Contains("守卫", keywordPopUp.GetComponentsInChildren<Game.BattleTable.UI.KeywordPopUpItem>().Select(i => i.GetComponentsInChildren<TMPro.TextMeshProUGUI>().First().text));
        }

        [Fact]
        public async Task spellsItemsMasterAttacksDiscoveryAndThePilePanelOnTheTable()
        {
            var deck = Enumerable.Repeat(Cards.fairy, 6).Concat(new[] { Cards.guard, Cards.spirit, Cards.peek, Cards.gohei }).ToArray();
            var (game, scenes) = await startOnTables(deck, deck);
            command(scenes, 0, "keep");
            command(scenes, 1, "keep");
            var first = game.players[0];

            // The item shows attack 1 and durability 2, and the other table shows it as the enemy
            // item.
            command(scenes, 0, "play " + handNumberOf(scenes[0], "御币"));
            Assert.True(scenes[0].find<Item>("_selfItem").gameObject.activeSelf);
            Assert.Equal("1/2", scenes[0].find<Item>("_selfItem").attackNumber.text + "/" + scenes[0].find<Item>("_selfItem").durabilityNumber.text);
            Assert.True(scenes[1].find<Item>("_enemyItem").gameObject.activeSelf);
            // attack master master makes the own master, armed with the item, hit the enemy
            // master: 30 - 1 = 29 on both views.
            command(scenes, 0, "attack master master");
            Assert.Equal("29", scenes[0].find<Master>("_enemyMaster").lifeNumber.text);
            Assert.Equal("29", scenes[1].find<Master>("_selfMaster").lifeNumber.text);

            // The discover dialog's first card name is kept, because pick counts from 1 and pick 1
            // must put that card last in the hand.
            command(scenes, 0, "play " + handNumberOf(scenes[0], "窥视"));
            var discover = scenes[0].find<DiscoverDialog>("_discoverDialog");
            Assert.True(discover.IsActive());
            var chosen = nameOf(discover.getCard(0));
            command(scenes, 0, "pick 1");
            Assert.False(discover.IsActive());
            var hands = scenes[0].find<HandList>("_selfHandList");
            Assert.Equal(first.getHand().count, hands.count);
            Assert.Equal(chosen, nameOf(hands[hands.count - 1].card));

            command(scenes, 0, "end");
            command(scenes, 1, "end");
            // Two more turn ends pass before the card named 灵力之泉 is played.
            command(scenes, 0, "play " + handNumberOf(scenes[0], "灵力之泉"));
            Assert.Equal("4/3", scenes[0].find<TMPro.TextMeshPro>("_selfGem/_gemText").text);

            // The deck command opens the pile panel, whose active items must equal the cards left
            // in the engine's deck; close hides it again.
            command(scenes, 0, "deck");
            var pilePanel = scenes[0].find<PilePanel>("_ui/_pilePanel");
            Assert.True(pilePanel.isShowing);
            Assert.Equal(first.getDeck().count, pilePanel.GetComponentsInChildren<PilePanelItem>().Count(i => i.gameObject.activeSelf));
            command(scenes, 0, "close");
            Assert.False(pilePanel.isShowing);
        }

        [Fact]
        public async Task fatigueAndTheGamesEndAreShownOnTheTable()
        {
            // Both decks are empty, so fatigue shows from the first turn along with its damage
            // text.
            var (game, scenes) = await startOnTables(new CardDefine[0], new CardDefine[0]);
            command(scenes, 0, "keep");
            command(scenes, 1, "keep");
            Assert.True(scenes[0].find<Fatigue>("_selfFatigue").gameObject.activeSelf);
            Assert.Equal("没有牌了，你受到了1点伤害！", scenes[0].find<TMPro.TextMeshPro>("_selfFatigue/_desc").text);
            // Scene 0 and scene 1 end turns in turn, starting with scene 0, for as long as the
            // game runs; each empty draw costs life until a master falls.
            for (int turn = 0; game.isRunning; turn++)
                command(scenes, turn % 2, "end");
            Assert.True(scenes[0].find<GameObject>("_ui/_gameResultDialog").activeSelf);
            // Player one loses, and the rating dialog has no item 0 because the deck held no cards
            // to rate.
            Assert.False(scenes[0].table.isWinner);
            Assert.True(scenes[1].table.isWinner);
            var rating = scenes[0].find<CardRatingDialog>("_cardRatingDialog");
            Assert.True(rating.gameObject.activeSelf);
            Assert.Null(rating.getItem(0));
        }

        [Fact]
        public async Task surrenderEndsTheGameAndTheDecksCardsAreRated()
        {
            // Only player one has cards: two fairies and a guard.
            var (game, scenes) = await startOnTables(new[] { Cards.fairy, Cards.guard, Cards.fairy }, new CardDefine[0]);
            command(scenes, 0, "keep");
            command(scenes, 1, "keep");
            var surrender = scenes[0].find<UnityEngine.UI.Button>("_ui/_surrenderButton");
            Assert.True(surrender.gameObject.activeSelf);
            command(scenes, 0, "surrender");
            Assert.False(game.isRunning);
            Assert.False(scenes[0].table.isWinner);
            Assert.True(scenes[1].table.isWinner);
            Assert.False(surrender.gameObject.activeSelf);
            var rating = scenes[0].find<CardRatingDialog>("_cardRatingDialog");
            Assert.True(rating.gameObject.activeSelf);
            // The assertions fit one rating item per distinct card: three cards of two kinds give
            // items 0 and 1, and no item 2.
            Assert.NotNull(rating.getItem(1));
            Assert.Null(rating.getItem(2));
            // Rate counts items from 1, so rate 2 is the guard's item (getItem index 1) and rate 1
            // is the fairy's. Down stores false and up stores true in the table's ratings.
            command(scenes, 0, "rate 2 down");
            command(scenes, 0, "rate 1 up");
            Assert.False(scenes[0].table.ratings[Cards.guard]);
            Assert.True(scenes[0].table.ratings[Cards.fairy]);
            command(scenes, 0, "accept");
            Assert.False(rating.gameObject.activeSelf);
        }

        [Fact]
        public async Task theSkillIsUsedOnceATurn()
        {
            var deck = Enumerable.Repeat(Cards.spirit, 10).ToArray();
            var (game, scenes) = await startOnTables(deck, deck);
            command(scenes, 0, "keep");
            command(scenes, 1, "keep");
            command(scenes, 0, "end");
            command(scenes, 1, "end");
            command(scenes, 0, "play 1");
            var skill = scenes[0].find<Skill>("_selfSkill");
            var gem = scenes[0].find<TMPro.TextMeshPro>("_selfGem/_gemText");
            // The gem text is current over maximum: the skill's cost of 2 takes 4/3 to 2/3, and
            // its animator flag then turns off.
            Assert.Equal(("4/3", "2", true), (gem.text, skill.costNumber.text, skill.animator.GetBool("isCanUse")));
            command(scenes, 0, "skill");
            Assert.Equal(("2/3", false), (gem.text, skill.animator.GetBool("isCanUse")));
            // A second skill command is still accepted but changes nothing, so the gems stay at
            // 2/3.
            command(scenes, 0, "skill");
            Assert.Equal("2/3", gem.text);
        }

        [Fact]
        public async Task aSecretShowsOnItsMasterUntilItTriggers()
        {
            var deck = Enumerable.Repeat(Cards.fairy, 9).Append(Cards.ambush).ToArray();
            var (game, scenes) = await startOnTables(deck, deck);
            command(scenes, 0, "keep");
            command(scenes, 1, "keep");
            command(scenes, 0, "play " + handNumberOf(scenes[0], "伏兵"));
            // Program.secrets reads the secrets shown on the named master object. The one secret
            // appears on player one's own master and on the other table's enemy master.
            var secret = Program.secrets(scenes[0], "_selfMaster").Single();
            Assert.Equal("伏兵", nameOf(secret.card));
            Assert.Single(Program.secrets(scenes[1], "_enemyMaster"));
            ((UnityEngine.EventSystems.IPointerEnterHandler)secret).OnPointerEnter(new UnityEngine.EventSystems.PointerEventData());
            Assert.Equal("伏兵", scenes[0].find<Game.BattleTable.UI.CardPopUpTable>("_ui/_cardPopUp").GetComponentsInChildren<SpellCardFace>().Single().nameText.text);
            var hand = game.players[0].getHand().count;
            // Ending the turn sets the secret off: it leaves both masters, and player one's hand
            // grows by one.
            command(scenes, 0, "end");
            Assert.Empty(Program.secrets(scenes[0], "_selfMaster"));
            Assert.Empty(Program.secrets(scenes[1], "_enemyMaster"));
            Assert.Equal(hand + 1, game.players[0].getHand().count);
        }

        [Fact]
        public async Task attacksDamageAndSkinAnimationsPlayFromTheirSourceToTheirTarget()
        {
            var deck = Enumerable.Repeat(Cards.fairy, 7).Concat(new[] { Cards.spirit, Cards.gohei, Cards.fairy }).ToArray();
            var (game, scenes) = await startOnTables(deck, deck);
            command(scenes, 0, "keep");
            command(scenes, 1, "keep");
            var first = game.players[0].getMaster();
            var second = game.players[1].getMaster();
            var table = scenes[0].table;

            command(scenes, 0, "play " + handNumberOf(scenes[0], "御币"));
            command(scenes, 0, "attack master master");
            // The attack leaves three table effects, one named 攻击 and two named 伤害. The first runs
            // from the attacking master to the enemy master, and at least one of the other two
            // runs the same way.
            var animations = table.animations.OfType<Game.Animations.TableEffectAnim>().ToArray();
            Assert.Equal(new[] { "攻击", "伤害", "伤害" }, animations.Select(a => a.define.name));
            Assert.Equal((first.id, second.id), (animations[0].sourceCardId, animations[0].targetCardId));
            Assert.Contains(animations.Skip(1), a => a.sourceCardId == first.id && a.targetCardId == second.id);
            for (int frame = 0; frame < 100 && table.animations.Count > 0; frame++)
                update(scenes);
            Assert.Empty(table.animations);
            // Every effect kept from before must report finished once the table's animation list
            // is empty.
            Assert.True(animations.All(a => a.effect.isFinished()));

            command(scenes, 0, "play " + handNumberOf(scenes[0], "灵力之泉"));
            // Playing 灵力之泉 starts exactly one animation, an event effect named 光弹, running from
            // player one's master to player two's.
            var skinAnimation = Assert.IsType<Game.Animations.EventEffectAnim>(table.animations.Single());
            Assert.Equal("光弹", skinAnimation.define.name);
            Assert.Equal((first.id, second.id), (skinAnimation.sourceCardId, skinAnimation.targetCardId));
        }
    }
}
