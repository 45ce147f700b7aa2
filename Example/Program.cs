/*
 * Plays a two-player game from the console with the example card pool. Both players are created
 * before `tablesOf` runs, because it maps `game.players` to one table scene each. The main loop
 * then repeats: it runs frames until animations finish, picks the scene that needs input, prints
 * what that table shows, reads a command and passes it to `execute`. `execute` turns commands into
 * pointer events and button clicks on components found by their path in the scene. `show` reads
 * the texts and active states of those same components back.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using Game.BattleTable;
using TMPro;
using TouhouCardEngine;
using TouhouHeartstone;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;

namespace Example
{
    /// <summary>
    /// A game between two players on the battle table, played by one person with typed commands. The program does the
    /// host's part: it builds a table for each player, runs their frames, and turns each command into the pointer
    /// events and clicks the table's own components take; after each step it prints what the table shows.
    /// </summary>
    public static class Program
    {
        /// <summary>
        /// Printed once at start and again whenever `execute` returns false, so an unknown or
        /// malformed command only shows the list again.
        /// </summary>
        const string HELP = "命令：keep | replace 1 2 … | play N [目标] | attack 随从序号或master 目标 | skill [目标] | pick N | hover 目标 | deck | close | end | surrender | rate N up或down | accept | quit\n目标：master（对方英雄）、eN（对方第N个随从）、sN（己方第N个随从）";

        public static async Task Main()
        {
            var game = createGame();
            // Both players get the same master and the same 30-card deck; the game's shuffle
            // option is what makes their draws differ.
            await game.createPlayer(1, "先手", Cards.master, deck());
            await game.createPlayer(2, "后手", Cards.master, deck());
            var scenes = tablesOf(game);
            // The start task is discarded rather than awaited, so the game runs on while this loop
            // advances frames and feeds it commands; its result is never observed here.
            _ = game.start();
            Console.WriteLine(HELP);
            while (true)
            {
                runFrames(scenes);
                // While the game runs, a scene still showing the start dialog comes first
                // (mulligan), then the current player's scene, then the first scene. After the
                // game ends, only a scene with its rating dialog active is chosen.
                var current = game.isRunning ? scenes.FirstOrDefault(s => s.find<StartDialog>("_ui/_startDialog").isShowing) ?? scenes.FirstOrDefault(s => THHGame.getCurrentPlayer(game) == s.table.player) ?? scenes[0]
                    : scenes.FirstOrDefault(s => s.find<CardRatingDialog>("_cardRatingDialog").gameObject.activeSelf);
                // No scene needs input once the game is over and no rating dialog is open, so the
                // program ends.
                if (current == null)
                    break;
                Console.WriteLine(show(current));
                Console.Write("> ");
                var line = Console.ReadLine();
                // `ReadLine` returns null when input ends, which also ends the program.
                if (line == null || line.Trim() == "quit")
                    break;
                // Empty entries are removed, so `play   2  e1` splits into `play`, `2`, `e1`.
                if (!execute(current, line.Split(' ', StringSplitOptions.RemoveEmptyEntries)))
                    Console.WriteLine(HELP);
            }
        }

        /// <summary>
        /// Runs the tables' frames until their animations have played, telling each animation as it starts.
        /// </summary>
        static void runFrames(TableScene[] scenes)
        {
            // Each frame advances every table by 0.1 s, so the 100-frame cap allows at most 10 s
            // of table time per call. Animations still queued after that are left for the next
            // call.
            Time.deltaTime = 0.1f;
            // An animation stays first in the queue for many frames; the set makes each one print
            // only once.
            var told = new HashSet<Game.BattleTable.TableAnimation>();
            for (int frame = 0; frame < 100; frame++)
            {
                foreach (var scene in scenes)
                {
                    scene.table.update(Time.deltaTime);
                    // Only the animation at the head of each table's queue is checked, and only if
                    // it is a table effect animation.
                    if (scene.table.animations.FirstOrDefault() is Game.Animations.TableEffectAnim anim && told.Add(anim))
                        Console.WriteLine($"{scene.table.player}的桌面播放「{anim.define.name}」：{characterName(scene, anim.sourceCardId)} → {characterName(scene, anim.targetCardId)}");
                }
                // Returns as soon as every table's queue is empty, usually well before the cap.
                if (scenes.All(s => s.table.animations.Count == 0))
                    return;
            }
        }
        static string characterName(TableScene scene, int cardId)
        {
            var transform = scene.table.getCardTransform(cardId);
            // A card with no transform on the table prints as 无.
            return transform == null ? "无" : characterName(scene, transform.position);
        }
        /// <summary>
        /// The character the table shows at the place.
        /// </summary>
        static string characterName(TableScene scene, Vector3 position)
        {
            // Characters are matched by exact position, so a character still moving when this
            // runs, or any unmatched place, gives `?`. Field indices are turned into 1-based
            // names, so index 0 becomes `s1`.
            if (scene.find<Master>("_selfMaster").transform.position.Equals(position))
                return "己方英雄";
            if (scene.find<Master>("_enemyMaster").transform.position.Equals(position))
                return "对方英雄";
            var self = System.Array.FindIndex(scene.find<Field>("_selfField").ToArray(), s => s.transform.position.Equals(position));
            if (self >= 0)
                return $"s{self + 1}";
            var enemy = System.Array.FindIndex(scene.find<Field>("_enemyField").ToArray(), s => s.transform.position.Equals(position));
            return enemy >= 0 ? $"e{enemy + 1}" : "?";
        }
        /// <summary>
        /// A table for each player of the game, showing the game to that player.
        /// </summary>
        public static TableScene[] tablesOf(CardEngine game)
        {
            // Scenes follow the order of `game.players`, so `scenes[0]` is the first player's
            // table, which `Main` falls back to.
            return game.players.Select(player =>
            {
                var scene = new TableScene();
                scene.table.setGame(game, player, Cards.main.card);
                return scene;
            }).ToArray();
        }
        static CardEngine createGame()
        {
            // The seed comes from the tick count, so each run shuffles differently.
            var option = new HearthstoneOption { shuffle = true, startGem = 1, randomSeed = Environment.TickCount };
            return THHGame.createGame(option, Cards.all);
        }
        /// <summary>
        /// Five copies of each of the six cards make a 30-card deck. The master, skill and coin are
        /// never in it.
        /// </summary>
        static IEnumerable<CardDefine> deck() => Enumerable.Range(0, 5).SelectMany(_ => new[] { Cards.fairy, Cards.guard, Cards.spirit, Cards.gohei, Cards.peek, Cards.ambush });

        /// <summary>
        /// Turns a command into what a person does on the table: clicks, and drags that end on a character.
        /// </summary>
        public static bool execute(TableScene scene, string[] words)
        {
            // A blank line matches no command and returns false, which prints the help.
            if (words.Length == 0)
                return false;
            var mulliganDialog = scene.find<MulliganDialog>("_ui/_startDialog/_customMulliganDialog");
            switch (words[0])
            {
                // `keep` and `replace` share one path: each following number clicks that 1-based
                // mulligan item, then accept is clicked. `keep` with no numbers just accepts.
                case "keep":
                case "replace":
                    foreach (var word in words.Skip(1))
                        mulliganDialog.getItem(int.Parse(word) - 1)?.OnPointerClick(new PointerEventData());
                    scene.find<Button>("_ui/_startDialog/_customMulliganDialog/_acceptButton").onClick.Invoke();
                    return true;
                // The `when` guards make a command with too few words skip its case and reach the
                // final `return false`.
                case "play" when words.Length >= 2:
                    var hands = scene.find<HandList>("_selfHandList");
                    int index = int.Parse(words[1]) - 1;
                    if (index < 0 || index >= hands.count)
                        return false;
                    // Playing ends a drag of the hand card at screen point (0, 100) over the
                    // target. For example, `play 2 e1` drags the second card onto the first enemy
                    // servant; with no target word, `pointerEnter` is null.
                    hands[index].card.OnEndDrag(new PointerEventData { position = new Vector2(0, 100), pointerEnter = target(scene, words.Skip(2).FirstOrDefault()) });
                    return true;
                case "attack" when words.Length >= 3:
                    // The same event is used for both the drag and its end. The view is printed
                    // between them so the aim shown mid-drag can be seen.
                    var drag = new PointerEventData { pointerEnter = target(scene, words[2]) };
                    // An invalid servant number gives a null attacker, so both handler casts are
                    // null and nothing happens, yet the command still counts as done.
                    var attacker = words[1] == "master" ? scene.find<Master>("_selfMaster") : (Component)servant(scene.find<Field>("_selfField"), words[1]);
                    (attacker as IDragHandler)?.OnDrag(drag);
                    Console.WriteLine(show(scene));
                    (attacker as IEndDragHandler)?.OnEndDrag(drag);
                    return true;
                case "pick" when words.Length >= 2:
                    var picked = choices(scene);
                    // The 1-based pick is checked against the active discover items, the same list
                    // `show` numbers.
                    if (!int.TryParse(words[1], out var pick) || pick < 1 || pick > picked.Length)
                        return false;
                    picked[pick - 1].card.OnPointerClick(new PointerEventData());
                    return true;
                case "skill":
                    var skill = scene.find<Skill>("_selfSkill");
                    // With a target word the skill ends a drag on it; without one it is clicked.
                    if (words.Length >= 2)
                        ((IEndDragHandler)skill).OnEndDrag(new PointerEventData { pointerEnter = target(scene, words[1]) });
                    else
                        ((IPointerClickHandler)skill).OnPointerClick(new PointerEventData());
                    return true;
                case "surrender":
                    scene.find<Button>("_ui/_surrenderButton").onClick.Invoke();
                    return true;
                case "deck":
                    ((IPointerClickHandler)scene.find<Game.BattleTable.Deck>("_selfDeck")).OnPointerClick(new PointerEventData());
                    return true;
                case "close":
                    scene.find<Button>("_ui/_pilePanel/_closeButton").onClick.Invoke();
                    return true;
                case "hover" when words.Length >= 2:
                    (target(scene, words[1])?.GetComponent<Servant>() as IPointerEnterHandler)?.OnPointerEnter(new PointerEventData());
                    return true;
                case "rate" when words.Length >= 3:
                    // Any word other than `up` picks the downvote button.
                    var button = words[2] == "up" ? "_upvoteButton" : "_downvoteButton";
                    var item = scene.find<CardRatingDialog>("_cardRatingDialog").getItem(int.Parse(words[1]) - 1);
                    if (item == null)
                        return false;
                    item.GetComponentsInChildren<Button>().First(b => b.gameObject.name == button).onClick.Invoke();
                    return true;
                case "accept":
                    scene.find<Button>("_cardRatingDialog/_acceptButton").onClick.Invoke();
                    return true;
                case "end":
                    scene.find<Button>("_turnEndButton").onClick.Invoke();
                    return true;
            }
            return false;
        }
        /// <summary>
        /// `master` always means the enemy master. `eN` and `sN` pick the Nth enemy or own servant,
        /// and any other word gives null.
        /// </summary>
        static GameObject target(TableScene scene, string word)
        {
            if (word == null)
                return null;
            if (word == "master")
                return scene.find<Master>("_enemyMaster").gameObject;
            if (word.StartsWith("e"))
                return servant(scene.find<Field>("_enemyField"), word.Substring(1))?.gameObject;
            if (word.StartsWith("s"))
                return servant(scene.find<Field>("_selfField"), word.Substring(1))?.gameObject;
            return null;
        }
        static Servant servant(Field field, string number)
        {
            // Returns null unless the number parses and lies in 1 to the field's count; with three
            // servants, `s0` and `s4` both give null.
            return int.TryParse(number, out var n) && n >= 1 && n <= field.Count ? field[n - 1] : null;
        }

        /// <summary>
        /// What the table shows to the player.
        /// </summary>
        public static string show(TableScene scene)
        {
            var lines = new List<string> { $"—— {scene.table.player} 的桌面 ——" };
            var startDialog = scene.find<StartDialog>("_ui/_startDialog");
            if (startDialog.isShowing)
            {
                var dialog = scene.find<MulliganDialog>("_ui/_startDialog/_customMulliganDialog");
                // Reads up to ten mulligan items and stops at the first missing one.
                var items = Enumerable.Range(0, 10).Select(dialog.getItem).TakeWhile(i => i != null).ToArray();
                lines.Add("换牌：" + string.Join("  ", items.Select((item, i) => $"{i + 1}.{face(item.card)}")));
            }
            var discover = scene.find<DiscoverDialog>("_discoverDialog");
            if (discover.IsActive())
                lines.Add("发现：" + string.Join("  ", choices(scene).Select((item, i) => $"{i + 1}.{face(item.card)}")));
            // Enemy secrets show only as a count, while the player's own secrets are listed by
            // face further down.
            lines.Add($"对方英雄 生命{scene.find<Master>("_enemyMaster").lifeNumber.text}  手牌{scene.find<HandList>("_enemyHandList").count}张  陷阱{secrets(scene, "_enemyMaster").Length}张");
            lines.Add("对方场上：" + string.Join("  ", scene.find<Field>("_enemyField").Select((s, i) => $"e{i + 1}.{s.attackNumber.text}/{s.lifeNumber.text}")));
            lines.Add("己方场上：" + string.Join("  ", scene.find<Field>("_selfField").Select((s, i) => $"s{i + 1}.{s.attackNumber.text}/{s.lifeNumber.text}")));
            lines.Add($"己方英雄 生命{scene.find<Master>("_selfMaster").lifeNumber.text}  灵力{scene.find<TextMeshPro>("_selfGem/_gemText").text}  陷阱：{string.Join("  ", secrets(scene, "_selfMaster").Select(secret => face(secret.card)))}");
            var skill = scene.find<Skill>("_selfSkill");
            // Whether the skill can be used is read from the animator's `isCanUse` flag, not from
            // the game state.
            lines.Add($"技能 花费{skill.costNumber.text}  {(skill.animator.GetBool("isCanUse") ? "可用" : "不可用")}");
            var item = scene.find<Item>("_selfItem");
            if (item.gameObject.activeSelf)
                lines.Add($"道具 {item.attackNumber.text}/{item.durabilityNumber.text}");
            if (scene.find<Fatigue>("_selfFatigue").gameObject.activeSelf)
                lines.Add("疲劳：" + scene.find<TextMeshPro>("_selfFatigue/_desc").text);
            var pilePanel = scene.find<PilePanel>("_ui/_pilePanel");
            // Only the active pile panel items are listed, so the list matches what the panel
            // shows.
            if (pilePanel.isShowing)
                lines.Add("牌库：" + string.Join("  ", pilePanel.GetComponentsInChildren<PilePanelItem>().Where(i => i.gameObject.activeSelf).Select(i => face(i.card))));
            var hands = scene.find<HandList>("_selfHandList");
            lines.Add("手牌：" + string.Join("  ", Enumerable.Range(0, hands.count).Select(i => $"{i + 1}.{face(hands[i].card)}")));
            var selectionTarget = scene.find<Game.BattleTable.UI.SelectionTarget>("_selectionTarget");
            if (selectionTarget.gameObject.activeSelf)
                lines.Add("瞄准：" + characterName(scene, selectionTarget.transform.position));
            var keywordPopUp = scene.find<Game.BattleTable.UI.KeywordPopUp>("_keywordPopUp");
            if (keywordPopUp.gameObject.activeSelf)
                lines.Add("关键词：" + string.Join("  ", keywordPopUp.GetComponentsInChildren<Game.BattleTable.UI.KeywordPopUpItem>().Where(i => i.gameObject.activeSelf).Select(i => i.GetComponentsInChildren<TextMeshProUGUI>().First().text).Where(t => !string.IsNullOrEmpty(t))));
            if (scene.find<GameObject>("_ui/_gameResultDialog").activeSelf)
                lines.Add(scene.table.isWinner ? "你赢了！" : "你输了。");
            var rating = scene.find<CardRatingDialog>("_cardRatingDialog");
            // Reads up to 30 rating items, the size of the deck, and stops at the first missing
            // one.
            if (rating.gameObject.activeSelf)
                lines.Add("为卡组里的卡评价：" + string.Join("  ", Enumerable.Range(0, 30).Select(rating.getItem).TakeWhile(i => i != null).Select((item, i) => $"{i + 1}.{face(item.card)}{vote(item)}")));
            return string.Join(Environment.NewLine, lines);
        }
        /// <summary>
        /// Only active discover items count, in child order, so the numbers printed match those
        /// `pick` accepts.
        /// </summary>
        static DiscoverItem[] choices(TableScene scene) => scene.find<DiscoverDialog>("_discoverDialog").GetComponentsInChildren<DiscoverItem>().Where(item => item.gameObject.activeSelf).ToArray();
        /// <summary>
        /// The secrets that the master shows.
        /// </summary>
        public static Secret[] secrets(TableScene scene, string master) => scene.find<Master>(master).HeadSlots.GetComponentsInChildren<Secret>().Where(secret => secret.gameObject.activeSelf).ToArray();
        /// <summary>
        /// The vote the rated card shows: the side whose image is lit.
        /// </summary>
        static string vote(RatingCardItem item)
        {
            var images = item.GetComponentsInChildren<Image>();
            var up = images.First(i => i.gameObject.name == "_upvoteImage");
            var down = images.First(i => i.gameObject.name == "_downvoteImage");
            // Equal colours mean no vote. Otherwise a green upvote image shows `[赞]`, and any
            // other difference shows `[踩]`.
            return up.color.Equals(down.color) ? "" : up.color.Equals(Color.green) ? "[赞]" : "[踩]";
        }
        static string face(TableCard card)
        {
            // The servant face is used if active, else the item face if active, else the spell
            // face.
            CardFace face = card.servantFace.gameObject.activeSelf ? card.servantFace : card.itemFace.gameObject.activeSelf ? card.itemFace : (CardFace)card.spellFace;
            var text = $"{face.nameText.text}({face.costPropNumber.text})";
            if (face is ServantCardFace servant)
                text += $"{servant.attackPropNumber.text}/{servant.lifePropNumber.text}";
            return text;
        }
    }
}
