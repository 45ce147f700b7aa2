/*
 * Holds one game's state: its players and cards, the card, buff and event defines it looks up by
 * card pool and id or by name, a seeded random generator and game-wide properties. Rules drive the
 * game's life: init calls each rule's onGameInit and then onPlayerInit for every player, run calls
 * onGameRun, and close tells rules of each player's exit and the game's close, then cancels
 * pending answers. Cards are created here with fresh ids and the innate buffs. Snapshots of a card
 * at an event's start or end are built by reverting the current state through the trigger
 * manager's recorded changes.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using TouhouCardEngine.Interfaces;

namespace TouhouCardEngine
{
    /// <summary>
    /// Settings a game starts with. Games built on the engine derive their own option from it.
    /// </summary>
    public class GameOption
    {
        /// <summary>
        /// Seeds the game's Random, so two games with the same seed that make the same calls draw
        /// the same numbers.
        /// </summary>
        public int randomSeed;
    }

    /// <summary>
    /// A rule joins a game at its start and leaves at its end, and is told of players entering and leaving.
    /// </summary>
    public abstract class Rule
    {
        /// <summary>
        /// Each hook defaults to a finished task, so a rule overrides only the stages it needs.
        /// </summary>
        public virtual Task onGameInit(CardEngine game, GameOption options) => Task.CompletedTask;
        public virtual Task onGameRun(CardEngine game) => Task.CompletedTask;
        public virtual Task onGameClose(CardEngine game) => Task.CompletedTask;
        public virtual Task onPlayerInit(CardEngine game, Player player) => Task.CompletedTask;
        public virtual Task onPlayerExit(CardEngine game, Player player) => Task.CompletedTask;
    }

    /// <summary>
    /// The game: its players, the card, buff and event defines it knows, its triggers, answers and log.
    /// </summary>
    public class CardEngine : IGame
    {
        public CardEngine(GameOption option, ILogger logger = null, params Rule[] rules)
        {
            // A null option falls back to a default GameOption with seed 0, a null logger to a
            // ConsoleLogger, and null rules to an empty list; the rules are copied, so later
            // changes to the array passed in don't reach the game.
            this.option = option ?? new GameOption();
            this.logger = logger ?? new ConsoleLogger();
            this.rules = new List<Rule>(rules ?? new Rule[0]);
            // Built from the option already resolved above, so a null option still gives a seeded
            // generator.
            random = new Random(this.option.randomSeed);
            triggers = new TriggerManager(this);
            answers = new AnswerManager();
        }

        public GameOption option { get; }
        public ILogger logger { get; set; }
        public TriggerManager triggers { get; }
        ITriggerManager IGame.triggers => triggers;
        public AnswerManager answers { get; }
        public List<Rule> rules { get; }
        /// <summary>
        /// A new array on each call; adding to it doesn't add a player.
        /// </summary>
        public Player[] players => playerList.ToArray();
        public bool isRunning { get; private set; }
        /// <summary>
        /// A missing property comes back as default(T), as does a stored value that PropHelper
        /// can't convert.
        /// </summary>
        public T getProp<T>(string propName) => PropHelper.convert<T>(propDict.TryGetValue(propName, out var value) ? value : null);
        public void setProp(string propName, object value) => propDict[propName] = value;
        readonly Dictionary<string, object> propDict = new Dictionary<string, object>();

        #region Defines
        public void addCardDefines(IEnumerable<CardDefine> defines)
        {
            // Keyed by card pool and id, so a later define with the same pair replaces the earlier
            // one.
            foreach (var define in defines)
                cardDefines[(define.cardPoolId, define.id)] = define;
        }
        public CardDefine getDefine(long cardPoolId, int id)
        {
            return cardDefines.TryGetValue((cardPoolId, id), out var define) ? define : null;
        }
        public CardDefine getDefine(DefineReference defRef)
        {
            return defRef == null ? null : getDefine(defRef.cardPoolId, defRef.defineId);
        }
        public CardDefine[] getCardDefines() => cardDefines.Values.ToArray();
        public void addBuffDefine(BuffDefine define)
        {
            // Drops any define with the same pool and id before appending, so the list holds one
            // define per pair and getBuffDefine's first match is the latest one.
            buffDefines.RemoveAll(b => b.cardPoolId == define.cardPoolId && b.id == define.id);
            buffDefines.Add(define);
        }
        public BuffDefine getBuffDefine(long cardPoolId, int id)
        {
            return buffDefines.FirstOrDefault(b => b.cardPoolId == cardPoolId && b.id == id);
        }
        public BuffDefine getBuffDefine(BuffReference buffRef)
        {
            return buffRef == null ? null : getBuffDefine(buffRef.cardPoolId, buffRef.defineId);
        }
        public void addEventDefine(EventDefine define)
        {
            eventDefines[define.eventName] = define;
        }
        /// <summary>
        /// An event define of the engine or the game is made the first time it is asked for.
        /// </summary>
        public T getEventDefine<T>() where T : EventDefine, new()
        {
            var name = EventHelper.getName(typeof(T));
            // If a define of a different type is stored under the same name, it is replaced by a
            // new T, so the result is always of type T.
            if (eventDefines.TryGetValue(name, out var define) && define is T t)
                return t;
            t = new T();
            eventDefines[name] = t;
            return t;
        }
        public EventDefine getEventDefine(EventReference eventRef)
        {
            if (eventRef == null)
                return null;
            // Matches card pool and event name first; failing that, any define stored under that
            // name is taken, whatever its card pool.
            return eventDefines.Values.FirstOrDefault(e => e.cardPoolId == eventRef.cardPoolId && e.eventName == eventRef.eventName)
                ?? (eventDefines.TryGetValue(eventRef.eventName ?? string.Empty, out var define) ? define : null);
        }
        #endregion

        #region Players and cards
        public Player addPlayer(Player player)
        {
            player.game = this;
            playerList.Add(player);
            return player;
        }
        public Card createCard(CardDefine define)
        {
            // Ids start at 1 and count up by one for each card in this game.
            var card = new Card(this, ++lastCardId, define);
            cardList.Add(card);
            // Every buff define that implements IInnateBuffDefine gives each new card a fresh
            // Buff, added raw: no AddBuffEvent, no beforeAdd or afterAdd, and no effects switched
            // on, since the card lies in no pile yet.
            foreach (var innate in buffDefines.OfType<IInnateBuffDefine>().OfType<BuffDefine>())
                card.addBuffRaw(new Buff(innate));
            return card;
        }
        public Card getCard(int id) => cardList.FirstOrDefault(c => c.id == id);
        public Player getPlayer(int id) => playerList.FirstOrDefault(p => p.id == id);
        #endregion

        #region Flow
        public async Task init()
        {
            // isRunning is set before any rule runs, so a later close goes ahead even when a
            // rule's init failed partway.
            isRunning = true;
            foreach (var rule in rules)
                await rule.onGameInit(this, option);
            // Game-level init runs for all rules first, then each player in turn goes through all
            // rules in order; players added after init get no onPlayerInit.
            foreach (var player in playerList)
            {
                foreach (var rule in rules)
                    await rule.onPlayerInit(this, player);
            }
        }
        public async Task run()
        {
            foreach (var rule in rules)
                await rule.onGameRun(this);
        }
        public async Task close()
        {
            // Closing a game that isn't running, a second close included, does nothing.
            if (!isRunning)
                return;
            isRunning = false;
            // Players are told of their exit before the rules close the game, and pending answers
            // are cancelled last.
            foreach (var player in playerList)
            {
                foreach (var rule in rules)
                    await rule.onPlayerExit(this, player);
            }
            foreach (var rule in rules)
                await rule.onGameClose(this);
            answers.cancelAll();
        }
        #endregion

        #region Random
        /// <summary>
        /// A whole number from min to max, both included.
        /// </summary>
        public int randomInt(int min, int max)
        {
            // A max below min gives min without drawing, so the random sequence doesn't advance.
            if (max < min)
                return min;
            // Random.Next excludes its upper bound, hence max + 1: randomInt(1, 6) calls Next(1,
            // 7) and returns 1 to 6.
            return random.Next(min, max + 1);
        }
        public float randomFloat(float min, float max)
        {
            // NextDouble lies in [0, 1), so the result runs from min up to but not including max;
            // randomFloat(2, 4) with a draw of 0.5 gives 3.
            return min + (float)random.NextDouble() * (max - min);
        }
        #endregion

        #region Graphs
        public Task<T> getValue<T>(Flow flow, ValueInput input) => flow.getValue<T>(input);
        public Task<object> getValue(Flow flow, ValueInput input) => flow.getValue(input);
        public Task runActions(Flow flow, ControlOutput output) => flow.run(output);
        /// <summary>
        /// Runs the actions from the node of the input on.
        /// </summary>
        public async Task runActions(Flow flow, ControlInput input)
        {
            // A null input runs nothing; otherwise whatever the node's run returns is handed to
            // flow.run.
            if (input != null)
                await flow.run(await input.node.run(flow));
        }
        public CardSnapshot snapshotCard(Card card) => new CardSnapshot(this, card);
        public CardSnapshot getCardSnapshotBeforeEvent(Card card, EventArg eventArg) => snapshotAt(card, eventArg.beginStateIndex);
        public CardSnapshot getCardSnapshotAfterEvent(Card card, EventArg eventArg) => snapshotAt(card, eventArg.endStateIndex);
        CardSnapshot snapshotAt(Card card, int stateIndex)
        {
            var snapshot = snapshotCard(card);
            // The snapshot starts from the card as it is now and the trigger manager reverts it to
            // the state index, so beginStateIndex gives the card before the event and
            // endStateIndex gives it after.
            triggers.revertChanges(snapshot, stateIndex);
            return snapshot;
        }
        /// <summary>
        /// The evaluated value goes through PropHelper.convert, so a value of another type becomes
        /// default(T) unless it converts.
        /// </summary>
        public async Task<T> getValue<T>(Flow flow, ValueOutput output) => PropHelper.convert<T>(await flow.evaluate(output));
        #endregion

        readonly Random random;
        readonly Dictionary<(long, int), CardDefine> cardDefines = new Dictionary<(long, int), CardDefine>();
        readonly List<BuffDefine> buffDefines = new List<BuffDefine>();
        readonly Dictionary<string, EventDefine> eventDefines = new Dictionary<string, EventDefine>();
        readonly List<Player> playerList = new List<Player>();
        readonly List<Card> cardList = new List<Card>();
        int lastCardId;
    }

    /// <summary>
    /// Writes the game's log to the console; trace lines only when asked for.
    /// </summary>
    public class ConsoleLogger : ILogger
    {
        public bool trace;
        public List<string> lines = new List<string>();
        public void log(string msg) => write(null, msg, true);
        public void log(string channel, string msg) => write(channel, msg, true);
        /// <summary>
        /// Trace lines print only while trace is true.
        /// </summary>
        public void logTrace(string msg) => write(null, msg, trace);
        public void logTrace(string channel, string msg) => write(channel, msg, trace);
        public void logWarn(string msg) => write("Warn", msg, true);
        public void logError(string msg) => write("Error", msg, true);
        void write(string channel, string msg, bool print)
        {
            // Every line is kept in lines even when it is not printed; a channel becomes a
            // bracketed prefix, so logWarn("x") stores [Warn]x.
            var line = channel == null ? msg : $"[{channel}]{msg}";
            lines.Add(line);
            if (print)
                Console.Error.WriteLine(line);
        }
    }
}
