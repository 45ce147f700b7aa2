/*
 * Base effect that recalculates the attack of a player's master item when a chosen game event
 * happens. While enabled it registers a delayed trigger for the event named by eventType at
 * triggerType, and disabling removes every trigger at that same time that belongs to this effect
 * instance. Subclasses pick the event and the condition under which execute runs.
 */
using System;
using System.Threading.Tasks;
using TouhouCardEngine;
using TouhouCardEngine.Interfaces;

namespace TouhouHeartstone
{
    public abstract class MasterItemAttackEffect : Effect, IPileRangedEffect, IPassiveEffect, IEventEffect
    {
        /// <summary>
        /// Reports the Master pile as the range this effect works in.
        /// </summary>
        private string[] _piles = new string[] { "Master" };

        protected abstract Type eventType { get; }

        protected abstract EventTriggerTimeType triggerType { get; }

        public MasterItemAttackEffect(BuffReference buffDefineRef)
        {
            this.buffDefineRef = buffDefineRef;
        }

        public override async Task execute(EffectEnv env)
        {
            var game = env.game;
            // Recalculates for the owner of the card carrying the effect, not for the player who
            // caused the event.
            await THHGame.updateMasterItemAttack(game, THHCard.getOwner(env.card));
        }

        public bool isDisabled(ICard card, IBuff buff)
        {
            return !card.isEffectEnabled(buff, this);
        }

        public string[] getPiles()
        {
            return _piles;
        }

        public override int getPriority()
        {
            return 0;
        }

        protected override Task onEnable(EffectEnv env)
        {
            var game = env.game;
            var card = env.card;
            var buff = env.buff;
            game.logger.logTrace("Effect", $"{card}注册触发器{this}");

            var trigger = new EffectTrigger(game, card, buff, this);
            // The time is built exactly as in onDisable so that removal looks under the same key;
            // changing one without the other would leave triggers behind.
            var time = new EventTriggerTime(new(0, EventHelper.getName(eventType)), triggerType);
            game.triggers.registerDelayed(time, trigger);

            return Task.CompletedTask;
        }

        protected override Task onDisable(EffectEnv env)
        {
            var game = env.game;
            var card = env.card;

            game.logger.logTrace("Effect", $"{card}注销触发器{this}");

            var time = new EventTriggerTime(new(0, EventHelper.getName(eventType)), triggerType);
            // Removes only triggers whose effect is this instance, so other effects listening to
            // the same event stay registered.
            game.triggers.removeAll(time, (t) =>
            {
                return t is EffectTrigger trigger && trigger.effect == this;
            });

            return Task.CompletedTask;
        }

        Task IEventEffect.onTrigger(EffectEnv env)
        {
            return EffectTriggerEventDefine.doEvent(env, null);
        }

        public override BuffReference[] collectBuffReferences()
        {
            return Array.Empty<BuffReference>();
        }

        public override void ReplaceBuffReference(BuffReference oldRef, BuffReference newRef)
        {

        }
    }
}
