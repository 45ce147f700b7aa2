using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using TouhouCardEngine.Interfaces;

namespace TouhouCardEngine
{
    /// <summary>
    /// Something a card or buff does. Passive effects are enabled while their card lies in their piles;
    /// active effects are executed when the card is used.
    /// </summary>
    public abstract class Effect : IEffect
    {
        public BuffReference buffDefineRef;
        public DefineReference cardDefineRef;
        public string name;
        public Dictionary<string, object> propDict = new Dictionary<string, object>();
        public object getProp(string propName) => propName != null && propDict.TryGetValue(propName, out var value) ? value : null;
        public abstract Task execute(EffectEnv env);
        public virtual bool checkCondition(EffectEnv env) => true;
        public virtual int getPriority() => 0;
        public abstract Effect Clone();
        public virtual void setTags(params string[] tags) => this.tags = tags ?? new string[0];
        public virtual string[] getTags() => tags;
        public virtual bool hasTag(string tag) => getTags()?.Contains(tag) ?? false;
        public virtual BuffReference[] collectBuffReferences() => new BuffReference[0];
        public virtual void ReplaceBuffReference(BuffReference oldRef, BuffReference newRef) { }
        protected virtual Task onEnable(EffectEnv env) => Task.CompletedTask;
        protected virtual Task onDisable(EffectEnv env) => Task.CompletedTask;
        public async Task enable(IGame game, Card card, Buff buff)
        {
            card.setEffectEnabled(buff, this, true);
            await onEnable(new EffectEnv(game as CardEngine, card, buff, null, this));
        }
        public async Task disable(IGame game, Card card, Buff buff)
        {
            card.setEffectEnabled(buff, this, false);
            await onDisable(new EffectEnv(game as CardEngine, card, buff, null, this));
        }
        public override string ToString() => name ?? GetType().Name;
        string[] tags = new string[0];
    }

    /// <summary>
    /// What an effect runs with: the game, its card, buff and event, and named arguments.
    /// </summary>
    public class EffectEnv
    {
        public EffectEnv(CardEngine game, Card card, Buff buff, EventArg eventArg, Effect effect)
        {
            this.game = game;
            this.card = card;
            this.buff = buff;
            this.eventArg = eventArg;
            this.effect = effect;
        }
        public CardEngine game { get; }
        public Card card { get; }
        public Buff buff { get; }
        public EventArg eventArg { get; }
        public Effect effect { get; }
        public void setArgument(string name, object value) => arguments[name] = value;
        public object GetArgument(string name) => name != null && arguments.TryGetValue(name, out var value) ? value : null;
        public FlowEnv toFlowEnv()
        {
            var env = new FlowEnv(game, card, buff, eventArg, effect);
            foreach (var pair in arguments)
                env.SetArgument(pair.Key, pair.Value);
            return env;
        }
        readonly Dictionary<string, object> arguments = new Dictionary<string, object>();
    }

    /// <summary>
    /// The trigger an event effect registers: when its event happens and the effect's condition holds, the effect fires.
    /// </summary>
    public class EffectTrigger : Trigger
    {
        public EffectTrigger(CardEngine game, Card card, Buff buff, Effect effect)
        {
            this.game = game;
            this.card = card;
            this.buff = buff;
            this.effect = effect;
        }
        public CardEngine game { get; }
        public Card card { get; }
        public Buff buff { get; }
        public Effect effect { get; }
        EffectEnv getEnv(IEventArg arg) => new EffectEnv(game, card, buff, arg as EventArg, effect);
        public override bool checkCondition(IEventArg arg) => effect.checkCondition(getEnv(arg));
        public override Task invoke(IEventArg arg)
        {
            var env = getEnv(arg);
            return effect is IEventEffect eventEffect ? eventEffect.onTrigger(env) : effect.execute(env);
        }
        public override int getPriority() => effect.getPriority();
    }

    /// <summary>
    /// An event that runs an effect of a card.
    /// </summary>
    public interface IEffectEventDefine
    {
        Card getCard(EventArg arg);
        Effect getEffect(EventArg arg);
    }

    /// <summary>
    /// A node that asks for targets: one checker per target.
    /// </summary>
    public interface ITargetCheckerNode
    {
        List<TargetChecker> targetCheckerList { get; }
        ValueInput getTargetConditionPort(int index);
    }

    /// <summary>
    /// One target an active effect asks for; its condition is the node's target condition port of the same index.
    /// </summary>
    public class TargetChecker
    {
        public Node node;
        public string targetType;
        public TargetChecker() { }
        public TargetChecker(string targetType)
        {
            this.targetType = targetType;
        }
        public TargetChecker Clone() => new TargetChecker(targetType);
    }

    public static class EffectHelper
    {
        /// <summary>
        /// The effects that run when their card is used.
        /// </summary>
        public static Effect[] getActiveEffects(Effect[] effects)
        {
            return effects?.Where(e => e is not IPassiveEffect).ToArray() ?? new Effect[0];
        }
        public static bool ContainsPileOrAny(this IEnumerable<string> piles, string pileName) => piles.Contains(PileNameRange.ANY) || piles.Contains(pileName);
        /// <summary>
        /// An effect is disabled on a card while the card does not hold it enabled.
        /// </summary>
        public static bool isDisabled(this IEffect effect, IGame game, ICard card, IBuff buff) => card == null || !card.isEffectEnabled(buff, effect);
        public static int getTargetCheckerCount(this Effect effect)
        {
            return (effect as GeneratedEffect)?.graph?.nodes.OfType<ITargetCheckerNode>().FirstOrDefault()?.targetCheckerList.Count ?? 0;
        }
    }

    /// <summary>
    /// Names of piles, as an entry node's default value.
    /// </summary>
    [Serializable]
    public class PileNameCollection : List<string>
    {
        public PileNameCollection() { }
        public PileNameCollection(IEnumerable<string> names) : base(names) { }
    }

    /// <summary>
    /// The piles an effect holds in; "Any" holds everywhere.
    /// </summary>
    [Serializable]
    public class PileNameRange : PileNameCollection
    {
        public const string ANY = "Any";
        public PileNameRange() { }
        public PileNameRange(IEnumerable<string> names) : base(names) { }
    }

    [Serializable]
    public class EffectTagCollection : List<string>
    {
        public EffectTagCollection() { }
        public EffectTagCollection(IEnumerable<string> tags) : base(tags) { }
    }

    /// <summary>
    /// An effect written as a node graph.
    /// </summary>
    public abstract class GeneratedEffect : Effect, ITraversable
    {
        protected GeneratedEffect(ActionGraph graph)
        {
            this.graph = graph;
        }
        public ActionGraph graph;
        public virtual void Init()
        {
            if (graph == null)
                graph = new ActionGraph();
        }
        public abstract ControlOutput onEnableAction { get; }
        public abstract ControlOutput onDisableAction { get; }
        public virtual ControlOutput executePort => null;
        public virtual ValueInput priorityPort => null;
        protected virtual IEnumerable<ITraversable> getTraversableProps()
        {
            yield break;
        }
        public IEnumerable<ITraversable> traverse() => getTraversableProps();
        protected override async Task onEnable(EffectEnv env)
        {
            if (onEnableAction != null)
                await env.game.runActions(new Flow(env.toFlowEnv()), onEnableAction);
        }
        protected override async Task onDisable(EffectEnv env)
        {
            if (onDisableAction != null)
                await env.game.runActions(new Flow(env.toFlowEnv()), onDisableAction);
        }
    }
}
