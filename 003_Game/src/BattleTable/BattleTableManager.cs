/*
 * The battle table: it shows a game of the rules on its components and hands the player's input
 * from them to the game. Each frame the host calls update: the table asks the player the game's
 * questions in its dialogs (the start hand to replace, a card to discover), shows the events that
 * have happened since the last frame (turn tips, damage and healing, fatigue, the game's end),
 * and makes the hands, fields, masters, items and gems show the game as it stands. A click on the
 * deck shows its cards in the pile panel, a card of the hand under the pointer pops up, and a
 * servant under the pointer shows its keywords by their names. The player's skill shows its cost and
 * whether it can be used now; the secrets and missions in each player's head show on that player's
 * master, the player's own with their faces, popping up under the pointer. While the game runs the
 * player may surrender, and the opponent wins. When the game ends the player may
 * rate the cards of the deck they brought, up or down.
 * The table plays its animations one after another, a step each frame: an attack's and a
 * damage's from their source to their target, and those that a card's skin names for the nodes of
 * its effect, for each event that such a node raised (the node's EventNode attribute names them).
 * The host gives the table the animation defines it has, with the ones for attacks and damage. A card dragged out of the hand is
 * used, at the end of the field, on the character it is dropped on; the skill is used when clicked,
 * or on the character it is dragged to; a servant or master dragged
 * over a character marks it with the selection target, and dropped on it, attacks it; the
 * turn-end button ends the turn. What the game refuses stays as
 * it was. A servant that dies stays on its field, marked dead, until the animations queued before
 * its death have played. Effects find the cards they go between by the transforms that show them.
 */
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using Game.Animations;
using Game.BattleTable.UI;
using TouhouCardEngine;
using TouhouCardEngine.Interfaces;
using TouhouHeartstone;
using UI;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;

namespace Game.BattleTable
{
    public class BattleTableManager : MonoBehaviour, IVFXTable
    {
        [SerializeField]
        private TableUI _ui;
        [SerializeField]
        private HandList _selfHandList;
        [SerializeField]
        private HandList _enemyHandList;
        [SerializeField]
        private Field _selfField;
        [SerializeField]
        private Field _enemyField;
        [SerializeField]
        private Master _selfMaster;
        [SerializeField]
        private Master _enemyMaster;
        [SerializeField]
        private Item _selfItem;
        [SerializeField]
        private Item _enemyItem;
        [SerializeField]
        private Gem _selfGem;
        [SerializeField]
        private Skill _selfSkill;
        [SerializeField]
        private Deck _selfDeck;
        [SerializeField]
        private Fatigue _selfFatigue;
        [SerializeField]
        private DiscoverDialog _discoverDialog;
        [SerializeField]
        private Button _turnEndButton;
        [SerializeField]
        private KeywordPopUp _keywordPopUp;
        [SerializeField]
        private SelectionTarget _selectionTarget;
        [SerializeField]
        private CardRatingDialog _cardRatingDialog;

        public CardEngine game { get; private set; }
        public Player player { get; private set; }

        /// <summary>
        /// Shows the game to the player on the table, and hands the player's input from the table to the game.
        /// </summary>
        public void setGame(CardEngine game, Player player, CardManager cardManager = null)
        {
            this.game = game;
            this.player = player;
            this.cardManager = cardManager;
            _selfHandList.onHandItemEndDrag += onHandItemEndDrag;
            _selfField.onServantDrag += (servant, field, eventData) => aim(eventData);
            _selfMaster.onDrag += (master, eventData) => aim(eventData);
            _selfField.onServantEndDrag += (servant, field, eventData) => attack(cardOf(servant), eventData);
            _selfMaster.onEndDrag += (master, eventData) => attack(cardOf(master), eventData);
            _selectionTarget.addNumber(1);
            _selectionTarget.gameObject.SetActive(false);
            _selfSkill.onClick += (skill, eventData) => useSkill(null);
            _selfSkill.onEndDrag += (skill, eventData) =>
            {
                var target = characterOf(eventData.pointerEnter);
                if (target != null)
                    useSkill(target);
            };
            _turnEndButton.onClick.AddListener(() => _ = game.turnEnd(player));
            _ui.onSurrender += () => _ = THHGame.gameEnd(game, new[] { game.getOpponent(player) });
            _ui.showSurrenderButton(true);
            _selfDeck.onClick += (deck, eventData) => showPile(player.getDeck());
            _ui.PilePanel.onCloseButtonClicked += () => _ui.PilePanel.setActive(false);
            _ui.PilePanel.setActive(false);
            _selfFatigue.setActive(false);
            _ui.CardPopUp.initTable(this);
            _ui.CardPopUp.hide();
            _selfHandList.onHandItemPointerEnter += (item, handList, eventData) => popUp(cardOf(item));
            _selfHandList.onHandItemPointerExit += (item, handList, eventData) => _ui.CardPopUp.hide();
            _selfMaster.HeadSlots.onItemPointerEnter += (secret, headSlots) => popUp(cardOf(secret));
            _selfMaster.HeadSlots.onItemPointerExit += (secret, headSlots) => _ui.CardPopUp.hide();
            _selfField.onServantPointerEnter += (servant, field, eventData) => showKeywords(cardOf(servant));
            _enemyField.onServantPointerEnter += (servant, field, eventData) => showKeywords(cardOf(servant));
            _selfField.onServantPointerExit += (servant, field, eventData) => _keywordPopUp.gameObject.SetActive(false);
            _enemyField.onServantPointerExit += (servant, field, eventData) => _keywordPopUp.gameObject.SetActive(false);
            _keywordPopUp.gameObject.SetActive(false);
            _cardRatingDialog.onItemVoteClick += onRatingVote;
            _cardRatingDialog.onAccept += () => _cardRatingDialog.setActive(false);
            _cardRatingDialog.setActive(false);
            _ui.StartDialog.setCustomMode();
            var mulliganDialog = _ui.StartDialog.getMulliganDialog();
            mulliganDialog.onItemClicked += onMulliganItemClicked;
            mulliganDialog.onAccept += onMulliganAccept;
            _discoverDialog.onItemClicked += onDiscoverItemClicked;
            _ui.StartDialog.setActive(false);
            _discoverDialog.setActive(false);
            _ui.GameResultDialog.gameObject.SetActive(false);
            remember(player.getMaster(), _selfMaster);
            remember(game.getOpponent(player).getMaster(), _enemyMaster);
        }
        /// <summary>
        /// Called by the host each frame.
        /// </summary>
        public void update(float deltaTime)
        {
            if (game == null)
                return;
            showRequests();
            showEvents();
            showPiles();
            playAnimations();
            removeDead();
            _selfMaster.updateMaster(deltaTime);
            _enemyMaster.updateMaster(deltaTime);
            _selfHandList.updateHand(deltaTime);
            _enemyHandList.updateHand(deltaTime);
            _selfField.updateField(deltaTime);
            _enemyField.updateField(deltaTime);
        }

        #region Questions
        void showRequests()
        {
            foreach (var request in game.answers.getRequests(player.id).Where(r => !shownRequests.Contains(r)))
            {
                shownRequests.Add(request);
                if (request.type == THHGame.REQUEST_INIT_REPLACE)
                {
                    var dialog = _ui.StartDialog.getMulliganDialog();
                    dialog.clearChoices();
                    foreach (var option in request.options.OfType<Card>())
                    {
                        var item = dialog.addChoice();
                        item.setMarkVisible(false);
                        showDefine(item.card, option.define);
                    }
                    replacing.Clear();
                    mulliganRequest = request;
                    _ui.StartDialog.setActive(true);
                    dialog.setActive(true);
                }
                else if (request.type == THHGame.REQUEST_SELECT)
                {
                    _discoverDialog.clearChoices();
                    _discoverDialog.setTitleText(request.title);
                    foreach (var option in request.options)
                    {
                        var define = option as CardDefine ?? (option as Card)?.define;
                        var item = _discoverDialog.addChoice();
                        if (define != null)
                            showDefine(item.card, define);
                    }
                    discoverRequest = request;
                    _discoverDialog.setActive(true);
                }
            }
        }
        /// <summary>
        /// A start card clicked is marked to be replaced, or clicked again, kept.
        /// </summary>
        void onMulliganItemClicked(int index)
        {
            if (mulliganRequest == null || index < 0 || index >= mulliganRequest.options.Length)
                return;
            if (!replacing.Remove(index))
                replacing.Add(index);
            _ui.StartDialog.getMulliganDialog().getItem(index).setMarkVisible(replacing.Contains(index));
        }
        void onMulliganAccept()
        {
            if (mulliganRequest == null)
                return;
            var replaced = replacing.Select(i => mulliganRequest.options[i]).Cast<Card>().ToArray();
            game.answers.answer(mulliganRequest, replaced);
            mulliganRequest = null;
            _ui.StartDialog.setActive(false);
        }
        void onDiscoverItemClicked(int index)
        {
            if (discoverRequest == null || index < 0 || index >= discoverRequest.options.Length)
                return;
            game.answers.answer(discoverRequest, discoverRequest.options[index]);
            discoverRequest = null;
            _discoverDialog.setActive(false);
        }
        #endregion

        #region Events
        void showEvents()
        {
            var records = game.triggers.getRecordedEvents(true);
            for (; shownEventCount < records.Length; shownEventCount++)
            {
                var arg = records[shownEventCount] as EventArg;
                switch (arg.define)
                {
                    case TurnStartEventDefine _:
                        _ui.TurnTipImage.setFriendly(arg.getVar<Player>(TurnStartEventDefine.VAR_PLAYER) == player);
                        _ui.TurnTipImage.setActive(true);
                        _ui.TurnTipImage.play();
                        break;
                    case DamageEventDefine _:
                        enqueue(arg, damageAnimation, arg.getVar<Card>(DamageEventDefine.VAR_DAMAGE_SOURCE), arg.getVar<Card>(DamageEventDefine.VAR_TARGET));
                        getCharacter(arg.getVar<Card>(DamageEventDefine.VAR_TARGET), out var damagedServant, out var damagedMaster);
                        damagedServant?.showDamageText(arg.getVar<int>(DamageEventDefine.VAR_DAMAGE_VALUE));
                        damagedMaster?.showDamageText(arg.getVar<int>(DamageEventDefine.VAR_DAMAGE_VALUE));
                        break;
                    case HealEventDefine _:
                        getCharacter(arg.getVar<Card>(HealEventDefine.VAR_CARD), out var healedServant, out var healedMaster);
                        healedServant?.showHealText(arg.getVar<int>(HealEventDefine.VAR_VALUE));
                        healedMaster?.showHealText(arg.getVar<int>(HealEventDefine.VAR_VALUE));
                        break;
                    case FatigueEventDefine _:
                        if (arg.getVar<Player>(FatigueEventDefine.VAR_PLAYER) == player)
                        {
                            _selfFatigue.setDamage(arg.getVar<int>(FatigueEventDefine.VAR_FATIGUE), lang);
                            _selfFatigue.setActive(true);
                        }
                        break;
                    case AttackEventDefine _:
                        enqueue(arg, attackAnimation, arg.getVar<Card>(AttackEventDefine.VAR_CARD), arg.getVar<Card>(AttackEventDefine.VAR_TARGET_CARD));
                        break;
                    case EffectTriggerEventDefine _:
                        enqueueSkinAnimations(arg);
                        break;
                    case GameEndEventDefine _:
                        _ui.GameResultDialog.gameObject.SetActive(true);
                        _ui.showSurrenderButton(false);
                        isWinner = arg.getVar<Player[]>(GameEndEventDefine.VAR_WINNERS)?.Contains(player) ?? false;
                        showRating();
                        break;
                }
            }
        }
        /// <summary>
        /// Whether the player won the game that has ended.
        /// </summary>
        public bool isWinner { get; private set; }
        #endregion

        #region Animations
        /// <summary>
        /// The animations for an attack and for damage, from their source to their target.
        /// </summary>
        public AnimationDefine attackAnimation;
        public AnimationDefine damageAnimation;
        public void addAnimationDefine(AnimationDefine define) => animationDefines.Add(define);
        public AnimationDefine getAnimationDefine(DefineReference defineRef) => animationDefines.FirstOrDefault(d => d.getDefineRef() == defineRef);
        /// <summary>
        /// The animations to play, the one playing first.
        /// </summary>
        public IReadOnlyList<TableAnimation> animations => animationQueue;
        void enqueue(EventArg arg, AnimationDefine define, Card source, Card target)
        {
            if (define != null)
                enqueue(arg, new TableEffectAnim(define, source?.id ?? -1, target?.id ?? -1));
        }
        /// <summary>
        /// An event ends after the events it raised, but its animation plays before theirs.
        /// </summary>
        void enqueue(EventArg arg, TableAnimation animation)
        {
            int first = playing.Count > 0 ? 1 : 0;
            int index = animationQueue.FindIndex(first, a => isRaisedBy(animationEvents[a], arg));
            animationQueue.Insert(index < 0 ? animationQueue.Count : index, animation);
            animationEvents[animation] = arg;
        }
        void enqueueSkinAnimations(EventArg effectArg)
        {
            var card = effectArg.getVar<Card>(EffectTriggerEventDefine.VAR_CARD);
            var skin = card == null ? null : getSkin(card.define);
            if (skin == null || !(effectArg.getVar<Effect>(EffectTriggerEventDefine.VAR_EFFECT) is GeneratedEffect effect))
                return;
            foreach (var node in effect.graph.nodes.OfType<ActionNode>())
            {
                var animRef = node.getNodeAnimationRef(skin);
                var define = animRef == null ? null : getAnimationDefine(animRef.animRef);
                var eventTypes = (node.define as MethodActionDefine)?.method.GetCustomAttribute<EventNodeAttribute>()?.eventTypes;
                if (define == null || eventTypes == null)
                    continue;
                foreach (var raised in effectArg.getAllChildEvents().Where(e => eventTypes.Any(t => t.IsInstanceOfType(e.define))))
                    enqueue(raised, new EventEffectAnim(define, raised, effectArg, animRef));
            }
        }
        static bool isRaisedBy(EventArg raised, EventArg arg)
        {
            for (var parent = raised.parent; parent != null; parent = parent.parent)
            {
                if (parent == arg)
                    return true;
            }
            return false;
        }
        /// <summary>
        /// Runs a step of the first animation, going into the steps it hands on, and takes the next when it ends.
        /// </summary>
        void playAnimations()
        {
            if (playing.Count == 0 && animationQueue.Count > 0)
                playing.Push(animationQueue[0].update(this));
            while (playing.Count > 0)
            {
                if (!playing.Peek().MoveNext())
                {
                    playing.Pop();
                    if (playing.Count == 0)
                    {
                        animationEvents.Remove(animationQueue[0]);
                        animationQueue.RemoveAt(0);
                    }
                }
                else if (playing.Peek().Current is IEnumerator nested)
                    playing.Push(nested);
                else
                    break;
            }
        }
        readonly List<AnimationDefine> animationDefines = new List<AnimationDefine>();
        readonly List<TableAnimation> animationQueue = new List<TableAnimation>();
        readonly Stack<IEnumerator> playing = new Stack<IEnumerator>();
        readonly Dictionary<TableAnimation, EventArg> animationEvents = new Dictionary<TableAnimation, EventArg>();
        #endregion

        #region Rating
        /// <summary>
        /// The rating dialog lists each kind of card of the deck the player brought.
        /// </summary>
        void showRating()
        {
            ratedDefines = (player.getProp<CardDefine[]>(PLAYER.START_DECK) ?? new CardDefine[0]).Distinct().ToArray();
            _cardRatingDialog.clearChoices();
            foreach (var define in ratedDefines)
            {
                var item = _cardRatingDialog.addChoice();
                item.setAlreadyRated(false);
                item.cancelRating();
                showDefine(item.card, define);
            }
            _cardRatingDialog.setActive(true);
        }
        void onRatingVote(int index, bool upvote)
        {
            if (index < 0 || index >= ratedDefines.Length)
                return;
            cardRatings[ratedDefines[index]] = upvote;
            _cardRatingDialog.getItem(index).setRating(upvote);
        }
        /// <summary>
        /// How the player rated the cards of the deck after the game: up or down.
        /// </summary>
        public IReadOnlyDictionary<CardDefine, bool> ratings => cardRatings;
        CardDefine[] ratedDefines = new CardDefine[0];
        readonly Dictionary<CardDefine, bool> cardRatings = new Dictionary<CardDefine, bool>();
        #endregion

        #region Keywords
        void showKeywords(Card card)
        {
            var keywords = card?.getKeywords(game) ?? new string[0];
            _keywordPopUp.gameObject.SetActive(keywords.Length > 0);
            if (keywords.Length > 0)
                _keywordPopUp.update(keywords.Select(k => keywordNames.TryGetValue(k.ToUpperInvariant(), out var name) ? name : k).ToArray(), keywords.Select(_ => string.Empty).ToArray());
        }
        static readonly Dictionary<string, string> keywordNames = StringTable.getTextsByName("KEYWORD_NAME_");
        #endregion

        #region Piles
        void showPiles()
        {
            var opponent = game.getOpponent(player);
            showHand(player.getHand(), _selfHandList, true);
            showHand(opponent.getHand(), _enemyHandList, false);
            showField(player.getField(), _selfField);
            showField(opponent.getField(), _enemyField);
            showMaster(player.getMaster(), _selfMaster);
            showMaster(opponent.getMaster(), _enemyMaster);
            showItem(player.getItem(), _selfItem);
            showItem(opponent.getItem(), _enemyItem);
            showHead(player.getHead(), _selfMaster, true);
            showHead(opponent.getHead(), _enemyMaster, false);
            showSkill(player.getSkill());
            _selfGem.setGem(player.getGem());
            _selfGem.setMaxGem(player.getMaxGem());
        }
        /// <summary>
        /// The hand shows an item for each card in the hand, in its order; the player's own cards show their faces.
        /// </summary>
        void showHand(Pile hand, HandList handList, bool showFaces)
        {
            foreach (var item in Enumerable.Range(0, handList.count).Select(i => handList[i]).ToArray())
            {
                if (!hand.Contains(cardOf(item)))
                {
                    handList.removeHand(item);
                    forget(item);
                }
            }
            for (int i = 0; i < hand.count; i++)
            {
                var card = hand[i];
                if (views.TryGetValue(card, out var view) && view is HandItem)
                    continue;
                var item = handList.insertHand(i);
                remember(card, item);
                if (showFaces)
                    showDefine(item.card, card.define);
            }
        }
        void showField(Pile field, Field fieldView)
        {
            foreach (var servant in fieldView.ToArray())
            {
                if (!field.Contains(cardOf(servant)) && !dying.ContainsKey(servant))
                {
                    servant.setDead(true);
                    dying[servant] = animationQueue.ToArray();
                }
            }
            for (int i = 0; i < field.count; i++)
            {
                var card = field[i];
                if (!views.TryGetValue(card, out var view) || !(view is Servant servant))
                {
                    servant = fieldView.insertServant(i);
                    remember(card, servant);
                }
                servant.setAttack(card.getAttack(game));
                servant.setLife(card.getCurrentLife(game));
                servant.setTaunt(card.hasKeyword(game, KEYWORD.TAUNT));
                servant.setShield(card.isShield(game));
                servant.setStealth(card.isStealth(game));
            }
        }
        /// <summary>
        /// A dead servant leaves its field once the animations queued before its death have played.
        /// </summary>
        void removeDead()
        {
            foreach (var servant in dying.Keys.Where(s => !dying[s].Any(animationQueue.Contains)).ToArray())
            {
                dying.Remove(servant);
                servant.field.removeServant(servant);
                forget(servant);
            }
        }
        /// <summary>
        /// The master shows a secret for each card in its player's head; the player's own secrets show their faces.
        /// </summary>
        void showHead(Pile head, Master master, bool showFaces)
        {
            foreach (var secret in cards.Keys.OfType<Secret>().Where(s => s.headSlots == master.HeadSlots && !head.Contains(cardOf(s))).ToArray())
            {
                master.HeadSlots.removeItem(secret);
                forget(secret);
                secret.destroy();
            }
            foreach (var card in head)
            {
                if (views.TryGetValue(card, out var view) && view is Secret)
                    continue;
                var secret = master.HeadSlots.createItem();
                secret.setMission(card.hasKeyword(game, KEYWORD.MISSION));
                if (showFaces)
                    showDefine(secret.card, card.define);
                master.HeadSlots.addItem(secret);
                remember(card, secret);
            }
        }
        /// <summary>
        /// The skill shows its cost, and that it can be used while the game runs, it is the player's turn, the player can pay for it and has not used it.
        /// </summary>
        void showSkill(Card card)
        {
            _selfSkill.gameObject.SetActive(card != null);
            if (card == null)
                return;
            var cost = card.getCost(game);
            _selfSkill.setCost(cost);
            _selfSkill.setUsable(game.isRunning && THHGame.getCurrentPlayer(game) == player && !card.isUsed(game) && cost <= player.getGem());
        }
        void showMaster(Card card, Master master)
        {
            master.setLife(card.getCurrentLife(game));
            master.setAttack(card.getAttack(game));
            master.setArmor(card.getArmor(game));
            master.setArmorDisplay(card.getArmor(game) > 0);
        }
        void showItem(Card card, Item item)
        {
            item.gameObject.SetActive(card != null);
            if (card == null)
                return;
            if (cardOf(item) != card)
                remember(card, item);
            item.setAttack(card.getAttack(game));
            item.setLife(card.getCurrentLife(game));
        }
        /// <summary>
        /// The pile panel shows the pile's cards by cost, not in their order.
        /// </summary>
        void showPile(Pile pile)
        {
            var panel = _ui.PilePanel;
            panel.clearCards();
            foreach (var card in pile.OrderBy(c => c.getCost(game)).ThenBy(c => c.define.id))
                showDefine(panel.addCard().card, card.define);
            panel.setActive(true);
        }
        /// <summary>
        /// The view shows the card from now on, in place of what either showed before.
        /// </summary>
        void remember(Card card, Component view)
        {
            forget(views.TryGetValue(card, out var old) ? old : null);
            forget(view);
            views[card] = view;
            cards[view] = card;
            setCardTransform(card.id, view.transform);
        }
        void forget(Component view)
        {
            if (view != null && cards.TryGetValue(view, out var card))
            {
                cards.Remove(view);
                views.Remove(card);
            }
        }
        void getCharacter(Card card, out Servant servant, out Master master)
        {
            var view = card != null && views.TryGetValue(card, out var shown) ? shown : null;
            servant = view as Servant;
            master = view as Master;
        }
        #endregion

        #region Input
        /// <summary>
        /// A card dropped back on the hand stays; dropped elsewhere, it is used at the end of the field, on the character it is dropped on.
        /// </summary>
        void onHandItemEndDrag(HandItem item, HandList handList, PointerEventData eventData)
        {
            if (handList.containsPosition(eventData.position))
                return;
            var card = cardOf(item);
            var target = characterOf(eventData.pointerEnter);
            _ = game.use(player, card, player.getField().count, target == null ? new Card[0] : new[] { target });
        }
        /// <summary>
        /// The selection target marks the character under the pointer while an attacker is dragged.
        /// </summary>
        void aim(PointerEventData eventData)
        {
            var target = characterOf(eventData.pointerEnter);
            _selectionTarget.gameObject.SetActive(target != null);
            if (target != null)
                _selectionTarget.transform.position = eventData.pointerEnter.transform.position;
        }
        void useSkill(Card target)
        {
            if (player.getSkill() != null)
                _ = game.use(player, player.getSkill(), 0, target == null ? new Card[0] : new[] { target });
        }
        void attack(Card card, PointerEventData eventData)
        {
            _selectionTarget.gameObject.SetActive(false);
            var target = characterOf(eventData.pointerEnter);
            if (card != null && target != null)
                _ = game.attack(player, card, target);
        }
        /// <summary>
        /// The card of the servant or master that the object belongs to.
        /// </summary>
        Card characterOf(GameObject obj) => obj == null ? null : cardOf(obj.GetComponent<Servant>() ?? (Component)obj.GetComponent<Master>());
        Card cardOf(Component view) => view != null && cards.TryGetValue(view, out var card) ? card : null;
        #endregion

        void popUp(Card card)
        {
            if (card != null)
                _ = _ui.CardPopUp.show(card.define, getSkin(card.define), cardManager);
        }
        /// <summary>
        /// Shows the define on the card with the skin its card pool gives it.
        /// </summary>
        void showDefine(TableCard card, CardDefine define) => _ = TableHelper.setCardDefine(card, define, getSkin(define), cardManager);
        CardSkinData getSkin(CardDefine define) => cardManager?.getCardPool(define.cardPoolId)?.cardSkinList.FirstOrDefault(s => s.id == define.id);

        /// <summary>
        /// The transform that shows the card; nothing for a card the table does not show.
        /// </summary>
        public Transform getCardTransform(int cardId) => cardTransforms.TryGetValue(cardId, out var transform) ? transform : null;
        public void setCardTransform(int cardId, Transform transform) => cardTransforms[cardId] = transform;
        /// <summary>
        /// An area effect of a card plays over its owner's master, in the middle of that side of the table.
        /// </summary>
        public Transform getEventSkinAnimArea(EventArg effectArg, IEventArg eventArg)
        {
            var card = (effectArg?.define as IEffectEventDefine)?.getCard(effectArg);
            var master = card?.owner?.getMaster();
            return master == null ? null : getCardTransform(master.id);
        }

        CardManager cardManager;
        readonly LangManager lang = new LangManager();
        Request mulliganRequest;
        Request discoverRequest;
        int shownEventCount;
        readonly HashSet<Request> shownRequests = new HashSet<Request>();
        readonly List<int> replacing = new List<int>();
        readonly Dictionary<Card, Component> views = new Dictionary<Card, Component>();
        readonly Dictionary<Component, Card> cards = new Dictionary<Component, Card>();
        readonly Dictionary<int, Transform> cardTransforms = new Dictionary<int, Transform>();
        readonly Dictionary<Servant, TableAnimation[]> dying = new Dictionary<Servant, TableAnimation[]>();
    }
}
