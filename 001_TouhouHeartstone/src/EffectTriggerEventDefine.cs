/*
 * Turns a card's effect into a dispatched engine event, so that firing an effect goes through the
 * same trigger pipeline as other events. The static trigger*IfValid methods each build an
 * EffectEnv, check the effect's condition, and return null if it fails. Otherwise they call
 * doEvent. doEvent packs the card, buff, effect, targets and originating event into an EventArg
 * and hands it to game.triggers. When the event runs, execute unpacks those same variables,
 * rebuilds the environment and awaits the effect itself. doEventIfValid routes a generic Effect to
 * the matching trigger method by its runtime type.
 */
using System.Threading.Tasks;
using TouhouCardEngine;
using TouhouCardEngine.Interfaces;
using UnityEngine;

namespace TouhouHeartstone
{
    /// <summary>
    /// 发动效果使用的事件
    /// </summary>
    public class EffectTriggerEventDefine : EventDefine, IEffectEventDefine
    {
        /// <summary>
        /// 触发此次效果的玩家
        /// </summary>
        public const string VAR_PLAYER = "玩家";

        /// <summary>
        /// 发动此次效果的卡牌
        /// </summary>
        public const string VAR_CARD = "卡牌";

        /// <summary>
        /// 发动此次效果的增益
        /// </summary>
        public const string VAR_BUFF = "增益";

        /// <summary>
        /// 发动此次效果的效果
        /// </summary>
        public const string VAR_EFFECT = "效果";

        /// <summary>
        /// 发动此次效果的目标
        /// </summary>
        public const string VAR_TARGETS = "目标卡牌";

        /// <summary>
        /// Holds the event that caused an event-type effect to fire; doEvent stores it and execute
        /// reads it back into the EffectEnv.
        /// </summary>
        public const string VAR_EVENT = "事件";

        public EffectTriggerEventDefine()
        {
            // The before and after lists declare the same four variables; the player is not among
            // them because getEffectEnv derives it from the card's owner.
            beforeVariableInfos = new[]
            {
                new EventVariableInfo { name = VAR_CARD, type = typeof(Card) },
                new EventVariableInfo { name = VAR_BUFF, type = typeof(Buff) },
                new EventVariableInfo { name = VAR_EFFECT, type = typeof(Effect) },
                new EventVariableInfo { name = VAR_TARGETS, type = typeof(Card[]) },
            };
            afterVariableInfos = new[]
            {
                new EventVariableInfo { name = VAR_CARD, type = typeof(Card) },
                new EventVariableInfo { name = VAR_BUFF, type = typeof(Buff) },
                new EventVariableInfo { name = VAR_EFFECT, type = typeof(Effect) },
                new EventVariableInfo { name = VAR_TARGETS, type = typeof(Card[]) },
            };
        }

        /// <summary>
        /// Reads back exactly the variables that doEvent stored. A trigger listener that swaps the
        /// effect or targets in the arg therefore changes what actually runs.
        /// </summary>
        public override async Task execute(IEventArg effectTriggerArg)
        {
            CardEngine game = effectTriggerArg.game;
            Card card = effectTriggerArg.getVar<Card>(VAR_CARD);
            Buff buff = effectTriggerArg.getVar<Buff>(VAR_BUFF);
            Effect effect = effectTriggerArg.getVar<Effect>(VAR_EFFECT);
            Card[] targets = effectTriggerArg.getVar<Card[]>(VAR_TARGETS);
            // This is null for the active, passive and aura paths, because they pass null as the
            // originating event.
            EventArg effectEvent = effectTriggerArg.getVar<EventArg>(VAR_EVENT);
            // The environment is rebuilt here rather than carried over from the validity check. As
            // a result, the effect runs with whatever values the arg holds at execution time.
            EffectEnv env = getEffectEnv(game, card, buff, effect, effectEvent, targets);
            await effect.execute(env);
        }

        public override string toString(EventArg arg)
        {
            Card card = arg.getVar<Card>(VAR_CARD);
            Effect effect = arg.getVar<Effect>(VAR_EFFECT);
            return $"卡牌{card}发动效果{effect}";
        }

        /// <summary>
        /// 在选择了主动效果目标后，尝试发动主动效果
        /// </summary>
        /// <returns>返回发动效果后导致的事件，如果发动没有成功则返回null。</returns>
        public static async Task<EventArg> triggerActiveEffectIfValid(CardEngine game, Card card, Buff buff,
            GeneratedActiveEffect effect, Card[] targets = null)
        {
            // The environment is built only so the condition can be tested; a second one is built
            // in execute once the event runs.
            EffectEnv env = getEffectEnv(game, card, buff, effect, null, targets);
            if (!effect.checkCondition(env))
            {
                return null;
            }

            // The target rules are checked only when the effect has at least one target checker.
            // An effect with none fires whether targets is null or not.
            int targetCheckerCount = EffectHelper.getTargetCheckerCount(effect);
            if (targetCheckerCount > 0)
            {
                if (targets == null)
                {
                    return null;
                }

                // A shortfall fails the call. For example, two checkers with a single chosen
                // target returns null, while three targets pass this step and go on to
                // isValidTargetSet.
                if (targets.Length < targetCheckerCount)
                {
                    return null;
                }

                // Only runs after the condition and the count have passed, so the card's
                // per-target validation never sees a short or null array.
                if (!card.isValidTargetSet(game, buff, effect, targets))
                {
                    return null;
                }
            }

            // Active effects never carry an originating event, so null is passed for it and the
            // chosen targets go along with the arg.
            EventArg effectEvent = await doEvent(game, card, buff, effect, null, targets);
            return effectEvent;
        }

        /// <summary>
        /// 触发被动效果
        /// </summary>
        /// <returns>返回发动效果后导致的事件，如果发动没有成功则返回null。</returns>
        public static async Task<EventArg> triggerPassiveEffectIfValid(CardEngine game, Card card, Buff buff,
            GeneratedPassiveEffect effect)
        {
            // Passive effects get no targets and no originating event; the only gate is the
            // condition.
            EffectEnv env = getEffectEnv(game, card, buff, effect, null);
            if (!effect.checkCondition(env))
            {
                return null;
            }

            EventArg effectEvent = await doEvent(game, card, buff, effect, null);
            return effectEvent;
        }

        /// <summary>
        /// 触发事件型效果
        /// </summary>
        /// <returns>返回发动效果后导致的事件，如果发动没有成功则返回null。</returns>
        public static async Task<EventArg> triggerEventEffectIfValid(CardEngine game, Card card, Buff buff,
            GeneratedEventEffect effect, EventArg eventArg)
        {
            // Unlike the other paths, the originating event goes into the environment. The
            // condition can therefore inspect the event that provoked this effect.
            EffectEnv env = getEffectEnv(game, card, buff, effect, eventArg);
            if (!effect.checkCondition(env))
            {
                return null;
            }

            EventArg effectEvent = await doEvent(game, card, buff, effect, eventArg);
            return effectEvent;
        }

        /// <summary>
        /// 触发光环型效果
        /// </summary>
        /// <returns>返回发动效果后导致的事件，如果发动没有成功则返回null。</returns>
        public static async Task<EventArg> triggerAuraEffectIfValid(CardEngine game, Card card, Buff buff,
            GeneratedAura effect)
        {
            EffectEnv env = getEffectEnv(game, card, buff, effect, null);
            if (!effect.checkCondition(env))
            {
                return null;
            }

            EventArg effectEvent = await doEvent(game, card, buff, effect, null);
            return effectEvent;
        }

        /// <summary>
        /// 在进行目标设定/状态达成后的延迟时间过后，实际发动效果
        /// </summary>
        public static Task<EventArg> doEventIfValid(CardEngine game, Card card, Buff buff, Effect effect,
            EventArg effectEvent, Card[] targets)
        {
            // Cases are tried in order, so an effect that matches more than one pattern is sent to
            // the first listed. Targets reach only the active path, and the originating event
            // reaches only the event path.
            switch (effect)
            {
                case GeneratedActiveEffect activeEffect:
                    return triggerActiveEffectIfValid(game, card, buff, activeEffect, targets);
                case GeneratedAura auraEffect:
                    return triggerAuraEffectIfValid(game, card, buff, auraEffect);
                case GeneratedEventEffect eventTriggerEffect:
                    return triggerEventEffectIfValid(game, card, buff, eventTriggerEffect, effectEvent);
                case GeneratedPassiveEffect passiveEffect:
                    return triggerPassiveEffectIfValid(game, card, buff, passiveEffect);
                default:
                    // An unrecognized effect type yields a completed task with null, the same "did
                    // not fire" signal the trigger methods give.
                    return Task.FromResult<EventArg>(null);
            }
        }

        public static Task<EventArg> doEvent(CardEngine game, Card card, Buff buff, Effect effect,
            EventArg effectEvent, Card[] targets = null)
        {
            // Relies on the engine already having an EffectTriggerEventDefine registered; every
            // firing shares that one define instance.
            EffectTriggerEventDefine eventDefine = game.getEventDefine<EffectTriggerEventDefine>();
            EventArg arg = new EventArg(game, eventDefine);
            arg.setVar(VAR_CARD, card);
            arg.setVar(VAR_TARGETS, targets);
            arg.setVar(VAR_EFFECT, effect);
            arg.setVar(VAR_BUFF, buff);
            // The player is not stored here; getEffectEnv recomputes it from the card when execute
            // runs.
            arg.setVar(VAR_EVENT, effectEvent);
            return game.triggers.doEvent(arg);
        }

        /// <summary>
        /// Convenience overload that takes game, card, buff, effect and originating event from an
        /// existing environment. Only targets must be supplied again.
        /// </summary>
        public static Task<EventArg> doEvent(EffectEnv env, Card[] targets = null)
        {
            return doEvent(env.game, env.card, env.buff, env.effect, env.eventArg, targets);
        }

        Card IEffectEventDefine.getCard(EventArg arg)
        {
            return arg.getVar<Card>(VAR_CARD);
        }

        Effect IEffectEventDefine.getEffect(EventArg arg)
        {
            return arg.getVar<Effect>(VAR_EFFECT);
        }

        /// <summary>
        /// Both the validity checks and execute build their environment here, so condition checks
        /// and the effect body see the same argument names.
        /// </summary>
        private static EffectEnv getEffectEnv(CardEngine game, Card card, Buff buff, Effect effect,
            EventArg eventArg, Card[] targets = null)
        {
            EffectEnv env = new EffectEnv(game, card, buff, eventArg, effect);
            env.setArgument(VAR_CARD, card);
            // The null-conditional lets a null card produce a null player instead of throwing.
            env.setArgument(VAR_PLAYER, card?.getOwner());
            env.setArgument(VAR_TARGETS, targets);
            return env;
        }
    }
}
