using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using TouhouCardEngine.Interfaces;

namespace TouhouCardEngine
{
    public enum EventTriggerTimeType
    {
        Before,
        After
    }

    /// <summary>
    /// The name and type of one variable of an event, as an entry node shows it.
    /// </summary>
    public class EventVariableInfo
    {
        public string name;
        public Type type;
    }

    /// <summary>
    /// Names the event defines that an event raises inside itself.
    /// </summary>
    [AttributeUsage(AttributeTargets.Class, Inherited = false)]
    public class EventChildrenAttribute : Attribute
    {
        public Type[] types;
        public EventChildrenAttribute(params Type[] types)
        {
            this.types = types;
        }
    }

    /// <summary>
    /// What an event does when it happens, and the variables it has before and after.
    /// </summary>
    public abstract class EventDefine
    {
        protected EventDefine()
        {
            eventName = EventHelper.getName(GetType());
        }
        public long cardPoolId;
        public string eventName;
        public string[] obsoleteNames;
        public EventVariableInfo[] beforeVariableInfos = new EventVariableInfo[0];
        public EventVariableInfo[] afterVariableInfos = new EventVariableInfo[0];
        public EventVariableInfo[] getVariableInfos(EventTriggerTimeType type)
        {
            return type == EventTriggerTimeType.Before ? beforeVariableInfos : afterVariableInfos;
        }
        public EventReference getRef() => new EventReference(cardPoolId, eventName);
        public static implicit operator EventReference(EventDefine define) => define?.getRef();
        public abstract Task execute(IEventArg arg);
        public virtual string toString(EventArg arg) => eventName;
        [Obsolete]
        public virtual void Record(CardEngine game, EventArg arg, EventRecord record)
        {
        }
        public override string ToString() => eventName;
    }

    public static class EventHelper
    {
        /// <summary>
        /// An event define's name is its class name without "EventDefine".
        /// </summary>
        public static string getName(Type type)
        {
            var name = type.Name;
            return name.EndsWith("EventDefine") && name.Length > "EventDefine".Length ? name.Substring(0, name.Length - "EventDefine".Length) : name;
        }
        public static string getNameBefore(string eventName) => "Before" + eventName;
        public static string getNameAfter(string eventName) => "After" + eventName;
        public static string getName(string eventName, EventTriggerTimeType type) => type == EventTriggerTimeType.Before ? getNameBefore(eventName) : getNameAfter(eventName);
    }

    /// <summary>
    /// Points at an event define by its card pool and name.
    /// </summary>
    [Serializable]
    public class EventReference : IEquatable<EventReference>
    {
        public static readonly EventReference ANY = new EventReference(0, "Any");
        public long cardPoolId;
        public string eventName;
        public EventReference() { }
        public EventReference(long cardPoolId, string eventName)
        {
            this.cardPoolId = cardPoolId;
            this.eventName = eventName;
        }
        public EventReference Clone() => new EventReference(cardPoolId, eventName);
        public bool Equals(EventReference other) => other is not null && other.cardPoolId == cardPoolId && other.eventName == eventName;
        public override bool Equals(object obj) => obj is EventReference other && Equals(other);
        public override int GetHashCode() => HashCode.Combine(cardPoolId, eventName);
        public static bool operator ==(EventReference a, EventReference b) => a is null ? b is null : a.Equals(b);
        public static bool operator !=(EventReference a, EventReference b) => !(a == b);
        public override string ToString() => $"{cardPoolId}:{eventName}";
    }

    /// <summary>
    /// Before or after one event: the key triggers are registered under.
    /// </summary>
    [Serializable]
    public class EventTriggerTime : IEquatable<EventTriggerTime>
    {
        public EventReference eventRef;
        public EventTriggerTimeType type;
        public EventTriggerTime() { }
        public EventTriggerTime(EventReference eventRef, EventTriggerTimeType type = EventTriggerTimeType.After)
        {
            this.eventRef = eventRef;
            this.type = type;
        }
        public string getTimeName() => EventHelper.getName(eventRef?.eventName, type);
        public EventTriggerTime Clone() => new EventTriggerTime(eventRef?.Clone(), type);
        public bool Equals(EventTriggerTime other) => other is not null && other.type == type && other.eventRef == eventRef;
        public override bool Equals(object obj) => obj is EventTriggerTime other && Equals(other);
        public override int GetHashCode() => HashCode.Combine(eventRef, type);
        public static bool operator ==(EventTriggerTime a, EventTriggerTime b) => a is null ? b is null : a.Equals(b);
        public static bool operator !=(EventTriggerTime a, EventTriggerTime b) => !(a == b);
        public override string ToString() => getTimeName();
    }

    /// <summary>
    /// One happening of an event: its define, its variables, and the events it raised.
    /// </summary>
    public class EventArg : IEventArg
    {
        public EventArg(CardEngine game, EventDefine define)
        {
            this.game = game;
            this.define = define;
        }
        public CardEngine game { get; }
        public EventDefine define { get; }
        public bool isCanceled { get; set; }
        public bool isCompleted { get; internal set; }
        public EventArg parent { get; internal set; }
        IEventArg IEventArg.parent => parent;
        public List<EventArg> children { get; } = new List<EventArg>();
        /// <summary>
        /// How many times the event's work is done; a trigger before it may change it.
        /// </summary>
        public int repeatTime { get; set; } = 1;
        public EventArg[] getAllChildEvents() => children.SelectMany(c => c.getAllChildEvents().Prepend(c)).ToArray();
        /// <summary>
        /// The events raised before the triggers after this event ran, and those raised by them.
        /// </summary>
        public EventArg[] beforeChildrenEvents => children.Take(afterChildrenIndex).ToArray();
        public EventArg[] afterChildrenEvents => children.Skip(afterChildrenIndex).ToArray();
        internal int afterChildrenIndex = int.MaxValue;
        /// <summary>
        /// The points of the game's changes where the event began and ended.
        /// </summary>
        internal int beginStateIndex;
        internal int endStateIndex;
        /// <summary>
        /// Order of the event in the game's record; -1 until it is recorded.
        /// </summary>
        public int index { get; internal set; } = -1;
        public object getVar(string varName)
        {
            return varName != null && vars.TryGetValue(varName, out var value) ? value : null;
        }
        public T getVar<T>(string varName)
        {
            var value = getVar(varName);
            if (value is T t)
                return t;
            if (value != null && typeof(T).IsPrimitive && value is IConvertible)
                return (T)Convert.ChangeType(value, typeof(T));
            return default;
        }
        public void setVar(string varName, object value)
        {
            vars[varName] = value;
        }
        public string[] getVarNames() => vars.Keys.ToArray();
        public override string ToString() => define?.toString(this) ?? base.ToString();
        readonly Dictionary<string, object> vars = new Dictionary<string, object>();
    }

    /// <summary>
    /// Keeps the variables of an event as they were when it was recorded.
    /// </summary>
    public class EventRecord
    {
        public EventRecord(CardEngine game, EventArg eventArg)
        {
            this.game = game;
            this.eventArg = eventArg;
        }
        public CardEngine game { get; }
        public EventArg eventArg { get; }
        public object getVar(string varName) => vars.TryGetValue(varName, out var value) ? value : null;
        public void setVar(string varName, IEventArg arg) => vars[varName] = arg.getVar(varName);
        public void setVar(string varName, object value) => vars[varName] = value;
        public void setCardState(string varName, IEventArg arg) => setCardState(varName, arg.getVar(varName) as Card);
        public void setCardState(string varName, Card card) => vars[varName] = card == null ? null : new CardState(card, game.triggers.stateIndex);
        public void setCardStates(string varName, IEventArg arg)
        {
            var value = arg.getVar(varName);
            if (value is Card[] cards)
                setCardStates(varName, cards);
            else
                vars[varName] = value;
        }
        public void setCardStates(string varName, Card[] cards) => vars[varName] = cards?.Select(c => c == null ? null : new CardSnapshot(game, c)).ToArray();
        readonly Dictionary<string, object> vars = new Dictionary<string, object>();
    }

    /// <summary>
    /// Something that runs when the event it was registered for happens.
    /// </summary>
    public abstract class Trigger
    {
        public virtual bool checkCondition(IEventArg arg) => true;
        public abstract Task invoke(IEventArg arg);
        public virtual int getPriority() => 0;
    }

    /// <summary>
    /// A trigger that runs a delegate.
    /// </summary>
    public class ActionTrigger : Trigger
    {
        public ActionTrigger(Func<IEventArg, Task> action, Func<IEventArg, bool> condition = null, int priority = 0)
        {
            this.action = action;
            this.condition = condition;
            this.priority = priority;
        }
        public override bool checkCondition(IEventArg arg) => condition == null || condition(arg);
        public override Task invoke(IEventArg arg) => action(arg);
        public override int getPriority() => priority;
        readonly Func<IEventArg, Task> action;
        readonly Func<IEventArg, bool> condition;
        readonly int priority;
    }

    /// <summary>
    /// Runs each event with its before and after triggers, and records what happened.
    /// </summary>
    public class TriggerManager : ITriggerManager
    {
        public TriggerManager(CardEngine game)
        {
            this.game = game;
        }
        public EventArg currentEvent => eventStack.Count > 0 ? eventStack[eventStack.Count - 1] : null;
        public EventArg[] getEventStack() => eventStack.ToArray();

        public void register(EventTriggerTime time, Trigger trigger)
        {
            if (!triggerDict.TryGetValue(time, out var list))
            {
                list = new List<Trigger>();
                triggerDict.Add(time, list);
            }
            list.Add(trigger);
        }
        /// <summary>
        /// The trigger starts to listen once the event running now has ended, so it does not answer the event that registered it.
        /// </summary>
        public void registerDelayed(EventTriggerTime time, Trigger trigger)
        {
            if (eventStack.Count == 0)
                register(time, trigger);
            else
                delayed.Add((currentEvent, time, trigger));
        }
        public int removeAll(EventTriggerTime time, Predicate<Trigger> match)
        {
            int count = delayed.RemoveAll(d => d.time == time && match(d.trigger));
            if (triggerDict.TryGetValue(time, out var list))
                count += list.RemoveAll(match);
            return count;
        }
        public Trigger[] getTriggers(EventTriggerTime time)
        {
            return triggerDict.TryGetValue(time, out var list) ? list.ToArray() : new Trigger[0];
        }

        public async Task<EventArg> doEvent(EventArg arg)
        {
            arg.parent = currentEvent;
            arg.parent?.children.Add(arg);
            eventStack.Add(arg);
            arg.beginStateIndex = stateIndex;
            try
            {
                await runTriggers(arg, EventTriggerTimeType.Before);
                for (int i = 0; i < arg.repeatTime && !arg.isCanceled; i++)
                    await arg.define.execute(arg);
                if (!arg.isCanceled)
                {
                    arg.afterChildrenIndex = arg.children.Count;
                    await runTriggers(arg, EventTriggerTimeType.After);
                }
                arg.isCompleted = true;
                arg.endStateIndex = stateIndex;
                arg.index = records.Count;
                records.Add(arg);
#pragma warning disable CS0612
                var record = new EventRecord(game, arg);
                arg.define.Record(game, arg, record);
#pragma warning restore CS0612
                eventRecords.Add(record);
            }
            finally
            {
                eventStack.Remove(arg);
                foreach (var d in delayed.Where(d => d.arg == arg).ToArray())
                {
                    delayed.Remove(d);
                    register(d.time, d.trigger);
                }
            }
            return arg;
        }
        async Task runTriggers(EventArg arg, EventTriggerTimeType type)
        {
            var time = new EventTriggerTime(arg.define.getRef(), type);
            var triggers = getTriggers(time).OrderByDescending(t => t.getPriority()).ToArray();
            foreach (var trigger in triggers)
            {
                if (arg.isCanceled)
                    break;
                if (!triggerDict.TryGetValue(time, out var list) || !list.Contains(trigger))
                    continue;
                if (trigger.checkCondition(arg))
                    await trigger.invoke(arg);
            }
        }

        /// <summary>
        /// The events that have ended, oldest first.
        /// </summary>
        public IEventArg[] getRecordedEvents(bool includeCanceled = false, bool includeChildren = true)
        {
            return records.Where(r => (includeCanceled || !r.isCanceled) && (includeChildren || r.parent == null)).ToArray<IEventArg>();
        }
        public EventArg[] getRecordedEventsOfDefine<T>() where T : EventDefine
        {
            return records.Where(r => r.define is T).ToArray();
        }
        public EventArg[] getRecordedEventsOfDefine(EventReference define)
        {
            return records.Where(r => r.define.getRef() == define).ToArray();
        }
        /// <summary>
        /// What the events that have ended kept of their time, oldest first.
        /// </summary>
        public EventRecord[] getEventRecords(bool includeCanceled = false, bool includeChildren = true)
        {
            return eventRecords.Where(r => (includeCanceled || !r.eventArg.isCanceled) && (includeChildren || r.eventArg.parent == null)).ToArray();
        }

        #region Card states
        /// <summary>
        /// The number of card changes so far: a point of the game to turn snapshots back to.
        /// </summary>
        public int stateIndex => changes.Count;
        internal void recordChange(Card card) => changes.Add((card, new CardSnapshot(game, card)));
        /// <summary>
        /// Turns the snapshot back to how its card was at the point: the card as it was before its first change since.
        /// </summary>
        public void revertChanges(CardSnapshot snapshot, int stateIndex)
        {
            var change = changes.Skip(Math.Max(0, stateIndex)).FirstOrDefault(c => c.card == snapshot.card);
            if (change.before != null)
                snapshot.revertTo(change.before);
        }
        readonly List<(Card card, CardSnapshot before)> changes = new List<(Card, CardSnapshot)>();
        #endregion

        readonly CardEngine game;
        readonly Dictionary<EventTriggerTime, List<Trigger>> triggerDict = new Dictionary<EventTriggerTime, List<Trigger>>();
        readonly List<(EventArg arg, EventTriggerTime time, Trigger trigger)> delayed = new List<(EventArg, EventTriggerTime, Trigger)>();
        readonly List<EventArg> eventStack = new List<EventArg>();
        readonly List<EventArg> records = new List<EventArg>();
        readonly List<EventRecord> eventRecords = new List<EventRecord>();
    }
}
