/*
 * The data model of a game: references to card defines, the defines themselves, the cards, the
 * piles they lie in, players and snapshots, plus conversion and random-pick helpers. A card's
 * property is read as its own value, else its define's, and then passed through the modifiers of
 * each buff that isn't disabled, in the order the buffs were added. Each change to a card's own
 * properties, its buffs or its pile first calls recordChange, so the trigger manager can keep the
 * earlier state for CardSnapshot. Putting a card in a pile or moving it calls updateEffects, which
 * enables the effects ranged to the new pile and disables the others.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using TouhouCardEngine.Interfaces;

namespace TouhouCardEngine
{
    /// <summary>
    /// Points at a card define by its card pool and id.
    /// </summary>
    [Serializable]
    public class DefineReference : IEquatable<DefineReference>
    {
        public long cardPoolId;
        public int defineId;
        public DefineReference() { }
        public DefineReference(long cardPoolId, int defineId)
        {
            this.cardPoolId = cardPoolId;
            this.defineId = defineId;
        }
        public DefineReference Clone() => new DefineReference(cardPoolId, defineId);
        /// <summary>
        /// Equal when both pool and id match; GetHashCode uses the same two fields, so references
        /// work as dictionary keys.
        /// </summary>
        public bool Equals(DefineReference other) => other is not null && other.cardPoolId == cardPoolId && other.defineId == defineId;
        public override bool Equals(object obj) => obj is DefineReference other && Equals(other);
        public override int GetHashCode() => HashCode.Combine(cardPoolId, defineId);
        /// <summary>
        /// Handles null on either side: two nulls are equal, and one null is not.
        /// </summary>
        public static bool operator ==(DefineReference a, DefineReference b) => a is null ? b is null : a.Equals(b);
        public static bool operator !=(DefineReference a, DefineReference b) => !(a == b);
        public override string ToString() => $"{cardPoolId}:{defineId}";
    }

    public static class CardDefineHelper
    {
        /// <summary>
        /// A negative id of an old built-in card carries its card pool in its thousands: -1000123 lies in pool 1000.
        /// </summary>
        public static int getCardPoolId(int defineId)
        {
            // Only the absolute value counts, so positive ids split the same way: 123456 gives
            // 123, and any id from -999 to 999 gives 0.
            return Math.Abs(defineId) / 1000 * 1000 == 0 ? 0 : Math.Abs(defineId) / 1000;
        }
    }

    /// <summary>
    /// What a kind of card is: its type, its base properties and its effects.
    /// </summary>
    public class CardDefine
    {
        public CardDefine() { }
        public CardDefine(long cardPoolId, int id, string type, Dictionary<string, object> props = null, params Effect[] effects)
        {
            this.cardPoolId = cardPoolId;
            this.id = id;
            this.type = type;
            // The props are copied into the define's own dictionary, so later changes to the
            // dictionary passed in don't reach it; a null effects array leaves the list empty.
            if (props != null)
                foreach (var pair in props)
                    propDict[pair.Key] = pair.Value;
            if (effects != null)
                effectList.AddRange(effects);
        }
        public long cardPoolId;
        public int id;
        public string type;
        public Dictionary<string, object> propDict = new Dictionary<string, object>();
        public List<Effect> effectList = new List<Effect>();
        public virtual T getProp<T>(string propName)
        {
            // A null name or a missing property gives default(T).
            if (propName != null && propDict.TryGetValue(propName, out var value))
                return PropHelper.convert<T>(value);
            return default;
        }
        public object getProp(string propName) => propName != null && propDict.TryGetValue(propName, out var value) ? value : null;
        public bool hasProp(string propName) => propDict.ContainsKey(propName);
        public virtual void setProp<T>(string propName, T value) => propDict[propName] = value;
        public virtual Effect[] getEffects() => effectList.ToArray();
        public GeneratedEffect[] getGeneratedEffects() => effectList.OfType<GeneratedEffect>().ToArray();
        public DefineReference getDefineRef() => new DefineReference(cardPoolId, id);
        public override string ToString() => $"{type}({cardPoolId}:{id})";
    }

    static class PropHelper
    {
        public static T convert<T>(object value)
        {
            // Checks in order: a value that already is a T is returned as is; null gives default;
            // two IConvertible types go through Convert.ChangeType, with Nullable unwrapped first;
            // anything else gives default. convert<int>("12") gives 12, convert<int?>(3L) gives 3,
            // and convert<int>("x") fails inside ChangeType and gives 0.
            if (value is T t)
                return t;
            if (value == null)
                return default;
            if (value is IConvertible && typeof(IConvertible).IsAssignableFrom(Nullable.GetUnderlyingType(typeof(T)) ?? typeof(T)))
            {
                try { return (T)Convert.ChangeType(value, Nullable.GetUnderlyingType(typeof(T)) ?? typeof(T)); }
                catch (Exception) { return default; }
            }
            return default;
        }
    }

    /// <summary>
    /// One card in a game: its define, its own properties, its buffs, and the pile and player it lies with.
    /// A property's value is the card's own value (else the define's) passed through the modifiers of its buffs.
    /// </summary>
    public class Card : ICard
    {
        public Card(CardEngine game, int id, CardDefine define)
        {
            this.game = game;
            this.id = id;
            this.define = define;
        }
        public CardEngine game { get; }
        public int id { get; }
        public CardDefine define { get; set; }
        public Pile pile { get; internal set; }
        public Player owner { get; internal set; }
        /// <summary>
        /// Reads the same value as owner.
        /// </summary>
        public Player controller => owner;
        public long cardPoolId => define?.cardPoolId ?? 0;
        public DefineReference getDefineRef() => define?.getDefineRef();

        #region Properties
        public T getProp<T>(IGame game, string propName, bool raw = false)
        {
            return PropHelper.convert<T>(getProp(game, propName, raw));
        }
        public object getProp(IGame game, string propName, bool raw = false)
        {
            // An own value hides the define's even when it is null; a card with neither a define
            // nor an own value starts from null.
            object value = propDict.TryGetValue(propName, out var own) ? own : define?.getProp(propName);
            if (raw)
                return value;
            // Buffs are applied in list order and each matching modifier's result feeds the next,
            // so the order in which buffs were added can change the result; disabled buffs are
            // skipped.
            foreach (var buff in buffList)
            {
                if (buff.isDisabled)
                    continue;
                foreach (var modifier in buff.getModifiers())
                {
                    if (modifier.propertyName == propName)
                        value = modifier.calc(game, this, value, modifier.getValue(buff));
                }
            }
            return value;
        }
        /// <summary>
        /// Sets the card's own value without an event; the rules' setProp raises SetCardPropEvent around it.
        /// </summary>
        public void setPropRaw(string propName, object value)
        {
            // The write comes after recordChange so that the kept state is the one before it;
            // swapping the two would record the new value instead.
            recordChange();
            propDict[propName] = value;
        }
        /// <summary>
        /// Removes only own values, so the define's values and the modifiers show through
        /// afterwards.
        /// </summary>
        public void clearProps()
        {
            recordChange();
            propDict.Clear();
        }
        /// <summary>
        /// Keeps the card's state as it is before a change, for snapshots of earlier times.
        /// </summary>
        internal void recordChange() => game?.triggers.recordChange(this);
        public string[] getPropNames() => propDict.Keys.ToArray();
        #endregion

        #region Buffs
        public Buff[] getBuffs() => buffList.ToArray();
        public Buff[] getBuffs(Func<Buff, bool> filter) => buffList.Where(filter).ToArray();
        public bool hasBuff(Buff buff) => buffList.Contains(buff);
        public bool hasBuff(BuffDefine define) => containsBuff(define);
        public bool containsBuff(BuffDefine define) => buffList.Any(b => b.define == define);
        public bool containsBuff(Buff buff) => buffList.Contains(buff);
        public Buff getBuff(int instanceID) => buffList.FirstOrDefault(b => b.instanceID == instanceID);
        internal void addBuffRaw(Buff buff)
        {
            recordChange();
            buff.card = this;
            // An instance id already set is kept; otherwise it comes from a static counter, so ids
            // rise across all cards and all games in the process.
            if (buff.instanceID == 0)
                buff.instanceID = ++lastBuffId;
            buffList.Add(buff);
        }
        internal bool removeBuffRaw(Buff buff)
        {
            recordChange();
            // Returns false if the buff was not on the card; the change is recorded either way.
            return buffList.Remove(buff);
        }
        /// <summary>
        /// Adds a buff through AddBuffEvent: its modifiers apply and its effects are enabled.
        /// </summary>
        public async Task<EventArg> addBuff(IGame game, Buff buff)
        {
            var arg = await AddBuffEventDefine.doEvent(game as CardEngine, this, buff);
            // A canceled event gives null rather than the EventArg.
            return arg.isCanceled ? null : arg;
        }
        public async Task<bool> removeBuff(IGame game, Buff buff)
        {
            // A buff not on the card is refused without raising RemoveBuffEvent; otherwise the
            // result is true unless the event was canceled.
            if (!buffList.Contains(buff))
                return false;
            var arg = await RemoveBuffEventDefine.doEvent(game as CardEngine, this, buff);
            return !arg.isCanceled;
        }
        public async Task<bool> removeBuff(IGame game, BuffDefine define)
        {
            bool removed = false;
            // The matches are copied first because each removal changes buffList; each buff gets
            // its own RemoveBuffEvent, and the result is true if any one of them was removed.
            foreach (var buff in buffList.Where(b => b.define == define).ToArray())
                removed |= await removeBuff(game, buff);
            return removed;
        }
        #endregion

        #region Effects
        /// <summary>
        /// The effects of the card's define and of its buffs.
        /// </summary>
        public Effect[] getEffects()
        {
            return (define?.getEffects() ?? new Effect[0]).Concat(buffList.SelectMany(b => b.getEffects())).ToArray();
        }
        /// <summary>
        /// Define effects are stored with a null buff, so the same Effect object can be enabled
        /// separately for the define and for each buff that carries it.
        /// </summary>
        public bool isEffectEnabled(IBuff buff, IEffect effect) => enabledEffects.Contains((buff as Buff, effect as Effect));
        internal void setEffectEnabled(Buff buff, Effect effect, bool enabled)
        {
            if (enabled)
                enabledEffects.Add((buff, effect));
            else
                enabledEffects.Remove((buff, effect));
        }
        /// <summary>
        /// Reads the silence property through modifiers; a missing or unconvertible value gives
        /// false.
        /// </summary>
        public virtual bool isSilenced(IGame game) => getProp<bool>(game, "silence");
        /// <summary>
        /// Enables the effects that hold in the card's pile and disables the rest.
        /// </summary>
        public async Task updateEffects(IGame game)
        {
            foreach (var (buff, effect) in getEffectPairs())
            {
                // An effect should be on only when the card lies in a pile and the effect is
                // pile-ranged with a range that ContainsPileOrAny accepts for that pile's name;
                // effects that are not IPileRangedEffect, a null range, and cards in no pile all
                // leave nothing enabled.
                bool shouldEnable = pile != null && (effect is IPileRangedEffect ranged ? ranged.getPiles()?.ContainsPileOrAny(pile.name) ?? false : false);
                bool enabled = isEffectEnabled(buff, effect);
                // Only a mismatch between the wanted state and the current one leads to a call, so
                // an effect already in the right state is left alone.
                if (shouldEnable && !enabled)
                    await effect.enable(game, this, buff);
                else if (!shouldEnable && enabled)
                    await effect.disable(game, this, buff);
            }
        }
        /// <summary>
        /// Disables every enabled effect of the define and of the buffs, whatever the pile;
        /// SetCardDefineEvent calls it before swapping the define.
        /// </summary>
        public async Task disableEffects(IGame game)
        {
            foreach (var (buff, effect) in getEffectPairs())
            {
                if (isEffectEnabled(buff, effect))
                    await effect.disable(game, this, buff);
            }
        }
        IEnumerable<(Buff, Effect)> getEffectPairs()
        {
            // Define effects come first with a null buff, then each buff's; the buff list is
            // copied, so buffs added or removed while an effect runs don't disturb this
            // enumeration.
            foreach (var effect in define?.getEffects() ?? new Effect[0])
                yield return (null, effect);
            foreach (var buff in buffList.ToArray())
                foreach (var effect in buff.getEffects())
                    yield return (buff, effect);
        }
        #endregion

        public override string ToString() => $"Card({id}:{define?.type}{define?.id})";

        readonly Dictionary<string, object> propDict = new Dictionary<string, object>();
        readonly List<Buff> buffList = new List<Buff>();
        readonly HashSet<(Buff, Effect)> enabledEffects = new HashSet<(Buff, Effect)>();
        static int lastBuffId;
    }

    /// <summary>
    /// A named row of cards a player owns, such as the hand, the deck or the field.
    /// </summary>
    public class Pile : IEnumerable<Card>
    {
        public Pile(string name, int maxCount = int.MaxValue)
        {
            this.name = name;
            this.maxCount = maxCount;
        }
        public Pile(Player owner, string name, int maxCount = int.MaxValue) : this(name, maxCount)
        {
            this.owner = owner;
        }
        public string name { get; }
        public int maxCount;
        public Player owner { get; internal set; }
        public int count => cardList.Count;
        /// <summary>
        /// Full once the count reaches maxCount; the default of int.MaxValue leaves no practical
        /// limit.
        /// </summary>
        public bool isFull => cardList.Count >= maxCount;
        /// <summary>
        /// An index outside the pile gives null instead of throwing.
        /// </summary>
        public Card this[int index] => index >= 0 && index < cardList.Count ? cardList[index] : null;
        public Card[] getCards() => cardList.ToArray();
        public Card[] ToArray() => cardList.ToArray();
        public int indexOf(Card card) => cardList.IndexOf(card);
        public bool Contains(Card card) => cardList.Contains(card);
        public int Count => cardList.Count;
        /// <summary>
        /// Skip and Take clamp, so a range past the end returns only the cards that exist.
        /// </summary>
        public Card[] getCards(int start, int count) => cardList.Skip(start).Take(count).ToArray();
        /// <summary>
        /// Puts a card in without any move event, as at the start of a game.
        /// </summary>
        public Task add(CardEngine game, Card card, int position = -1)
        {
            // Recorded first, then the card leaves whatever pile it is in; this path checks
            // neither maxCount nor the source, and no move event is raised.
            card.recordChange();
            card.pile?.cardList.Remove(card);
            insert(card, position);
            return card.updateEffects(game);
        }
        public IEnumerator<Card> GetEnumerator() => cardList.GetEnumerator();
        System.Collections.IEnumerator System.Collections.IEnumerable.GetEnumerator() => GetEnumerator();
        public void shuffle(CardEngine game)
        {
            // Fisher–Yates from the end: each position i swaps with a position from 0 to i drawn
            // by the inclusive randomInt; for three cards that is one draw from 0..2, then one
            // from 0..1.
            for (int i = cardList.Count - 1; i > 0; i--)
            {
                int j = game.randomInt(0, i);
                (cardList[i], cardList[j]) = (cardList[j], cardList[i]);
            }
        }
        void insert(Card card, int position)
        {
            // A negative or too large position means the end, so -1 appends.
            if (position < 0 || position > cardList.Count)
                position = cardList.Count;
            cardList.Insert(position, card);
            card.pile = this;
            // The card's owner follows the pile's owner, which is null for a pile no player owns.
            card.owner = owner;
        }
        /// <summary>
        /// Moves a card from one pile to another. It fails when the card is not in the source pile or the target is full.
        /// The card's pile-ranged effects are switched to fit the new pile.
        /// </summary>
        public static async Task<bool> moveCard(CardEngine game, Card card, Pile from, Pile to, int position)
        {
            // Refusals return false before recordChange, so a failed move changes and records
            // nothing.
            if (card == null || to == null)
                return false;
            if (from != null && !from.cardList.Contains(card))
                return false;
            if (to.isFull)
                return false;
            card.recordChange();
            // When from is null, the card is only inserted into the target and no pile's list is
            // left.
            from?.cardList.Remove(card);
            to.insert(card, position);
            // Effects are switched to fit the new pile after the card is in it, and true is
            // returned once that has finished.
            await card.updateEffects(game);
            return true;
        }
        public override string ToString() => owner == null ? name : $"{owner.name}的{name}";
        /// <summary>
        /// A null pile converts to a null array.
        /// </summary>
        public static implicit operator Card[](Pile pile) => pile?.getCards();
        readonly List<Card> cardList = new List<Card>();
    }

    /// <summary>
    /// A player: its piles and its own properties.
    /// </summary>
    public class Player : IPlayer
    {
        public Player(int id, string name, params Pile[] piles)
        {
            this.id = id;
            this.name = name;
            foreach (var pile in piles)
                addPile(pile);
        }
        public int id { get; }
        public string name { get; set; }
        public CardEngine game { get; internal set; }
        public void addPile(Pile pile)
        {
            // Only the pile's owner is set; cards already in the pile keep the owner they had.
            pile.owner = this;
            pileList.Add(pile);
        }
        public void addPile(IGame game, Pile pile) => addPile(pile);
        public bool removePlayerPile(IGame game, Pile pile) => pileList.Remove(pile);
        public Pile getPile(string name) => pileList.FirstOrDefault(p => p.name == name);
        public Pile[] getPiles() => pileList.ToArray();
        public T getProp<T>(string propName) => PropHelper.convert<T>(getProp(propName));
        public T getProp<T>(IGame game, string propName) => getProp<T>(propName);
        public object getProp(string propName) => propDict.TryGetValue(propName, out var value) ? value : null;
        /// <summary>
        /// Player properties change without recordChange or an event, and the game argument of
        /// setProp is not used.
        /// </summary>
        public void setPropRaw(string propName, object value) => propDict[propName] = value;
        public void setProp(IGame game, string propName, object value) => propDict[propName] = value;
        public override string ToString() => name ?? $"Player{id}";
        readonly List<Pile> pileList = new List<Pile>();
        readonly Dictionary<string, object> propDict = new Dictionary<string, object>();
    }

    /// <summary>
    /// A card's state at one time, kept in event records.
    /// </summary>
    public class CardSnapshot
    {
        public CardSnapshot(CardEngine game, Card card)
        {
            this.card = card;
            id = card.id;
            define = card.define;
            pile = card.pile;
            owner = card.owner;
            // Names come from the card's own props, its define's props and every property any
            // modifier of its buffs touches, so a property that exists only through a modifier is
            // kept too; each is stored as read through modifiers at this moment.
            var names = card.getPropNames().Concat(define?.propDict.Keys ?? Enumerable.Empty<string>())
                .Concat(card.getBuffs().SelectMany(b => b.getModifiers()).Select(m => m.propertyName));
            foreach (var name in names.Distinct())
                props[name] = card.getProp(game, name);
        }
        public Card card { get; }
        public int id { get; }
        public CardDefine define { get; private set; }
        public Pile pile { get; private set; }
        public Player owner { get; private set; }
        public object getProp(string name) => props.TryGetValue(name, out var value) ? value : null;
        public T getProp<T>(string name) => PropHelper.convert<T>(getProp(name));
        /// <summary>
        /// Takes the state of an older snapshot of the same card.
        /// </summary>
        internal void revertTo(CardSnapshot older)
        {
            // Only the recorded state is taken over: card and id stay as they are, and props are
            // copied rather than shared with the older snapshot.
            define = older.define;
            pile = older.pile;
            owner = older.owner;
            props.Clear();
            foreach (var pair in older.props)
                props[pair.Key] = pair.Value;
        }
        public override string ToString() => card.ToString();
        readonly Dictionary<string, object> props = new Dictionary<string, object>();
    }

    /// <summary>
    /// A card as it was at a point of the game's changes; a snapshot of it is turned back to that point.
    /// </summary>
    public class CardState
    {
        public CardState(Card card, int stateIndex)
        {
            this.card = card;
            this.stateIndex = stateIndex;
        }
        public Card card { get; }
        public int stateIndex { get; }
    }

    /// <summary>
    /// Which card pool, at which edition, a game uses.
    /// </summary>
    [MessagePack.MessagePackObject]
    [Serializable]
    public class CardPoolInfoPack
    {
        /// <summary>
        /// The MessagePack keys fix each field's position in the serialized form, so they must stay
        /// unchanged for packed data to read back.
        /// </summary>
        [MessagePack.Key(0)] public long cardPoolId;
        [MessagePack.Key(1)] public int edition;
    }

    /// <summary>
    /// Thrown where a task was expected to have ended already.
    /// </summary>
    public class TaskNotCompleteException : Exception
    {
        public TaskNotCompleteException(string msg) : base(msg) { }
    }

    public static class CollectionHelper
    {
        /// <summary>
        /// Shallow copies: the elements and values are the same objects, and null gives null.
        /// </summary>
        public static T[] Clone<T>(T[] array) => array == null ? null : (T[])array.Clone();
        public static Dictionary<TKey, TValue> Clone<TKey, TValue>(this Dictionary<TKey, TValue> dict) => dict == null ? null : new Dictionary<TKey, TValue>(dict);
    }

    public static class LinqHelper
    {
        public static T random<T>(this IEnumerable<T> enumerable, IGame game)
        {
            var array = enumerable.ToArray();
            // An empty sequence gives default(T); otherwise one index is drawn with the inclusive
            // randomInt.
            return array.Length == 0 ? default : array[game.randomInt(0, array.Length - 1)];
        }
        /// <summary>
        /// Up to count different items, picked at random.
        /// </summary>
        public static T[] randomTake<T>(this IEnumerable<T> enumerable, IGame game, int count)
        {
            var list = enumerable.ToList();
            var result = new List<T>();
            // Draws without replacement until count items are taken or the source runs out: five
            // items with count 2 draw from 0..4 and then from 0..3; a count of 0 or less returns
            // an empty array.
            while (result.Count < count && list.Count > 0)
            {
                int index = game.randomInt(0, list.Count - 1);
                result.Add(list[index]);
                list.RemoveAt(index);
            }
            return result.ToArray();
        }
        /// <summary>
        /// With int.MaxValue as the count every item is drawn, which gives all items in a random
        /// order.
        /// </summary>
        public static T[] shuffle<T>(this IEnumerable<T> enumerable, IGame game) => randomTake(enumerable, game, int.MaxValue);
    }
}
