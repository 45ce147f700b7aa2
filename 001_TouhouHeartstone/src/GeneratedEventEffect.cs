/*
 * Implements a graph-built effect that reacts to events through an event entry node. Enabling
 * registers an EffectTrigger at the node's trigger time, and disabling removes the matching
 * triggers. When a trigger fires, onTrigger raises either a secret trigger event or a generic
 * effect trigger event. Piles are read from and written to the event entry node instead of a
 * passive one.
 */
using System;
using System.Linq;
using System.Threading.Tasks;
using TouhouCardEngine;
using TouhouCardEngine.Interfaces;
using TouhouCardEngine.Shared;

namespace TouhouHeartstone
{
    public class GeneratedEventEffect : GeneratedPassiveEffect, IPileRangedEffect, IPassiveEffect, IEventEffect
    {
        public GeneratedEventEffect(ActionGraph graph) : base(graph)
        {
        }

        public override void setPiles(params string[] tags)
        {
            // Piles are stored on the event entry node. With no such node the call does nothing.
            this.eventEntry?.setPiles(tags);
        }

        public override string[] getPiles()
        {
            return this.eventEntry?.getPiles()?.ToArray() ?? Array.Empty<string>();
        }

        public override Effect Clone()
        {
            var effect = new GeneratedEventEffect(graph?.Clone());
            effect.name = this.name;

            if (propDict != null && propDict.Count > 0)
            {
                effect.propDict = propDict.Clone();
            }
            return effect;
        }

        Task IEventEffect.onTrigger(EffectEnv env)
        {
            // A spell whose effect is a trap goes through the secret trigger event. Everything
            // else goes through the generic effect trigger event.
            if (env.card.isSpell() && this.isTrap())
            {
                return SecretTriggerEventDefine.doEvent(env);
            }
            return EffectTriggerEventDefine.doEvent(env);
        }

        protected override async Task onEnable(EffectEnv env)
        {
            await base.onEnable(env);
            var triggeredEvent = this.eventEntry;
            if (triggeredEvent is not null)
            {
                var game = env.game;
                var card = env.card;
                var buff = env.buff;
                game.logger.logTrace("Effect", $"{card}注册触发器{this}");

                var trigger = new EffectTrigger(game, card, buff, this);
                // Registration is delayed and keyed by the entry node's trigger time. Nothing is
                // registered when the graph lacks an event entry.
                game.triggers.registerDelayed(triggeredEvent.triggerTime, trigger);
            }
        }

        protected override async Task onDisable(EffectEnv env)
        {
            var triggeredEvent = this.eventEntry;
            if (triggeredEvent is not null)
            {
                var game = env.game;
                var card = env.card;
                var buff = env.buff;
                game.logger.logTrace("Effect", $"{card}注销触发器{this}");

                var time = triggeredEvent.triggerTime;
                // Removal matches this effect, the same card and the same buff instance. A missing
                // buff is compared as instance id -1 on both sides.
                var buffInstanceId = buff?.instanceID ?? -1;
                game.triggers.removeAll(time, t => t is EffectTrigger e && e.effect == this && e.card == card && (e.buff?.instanceID ?? -1) == buffInstanceId);
            }

            // Triggers are removed before the base disable runs, the reverse of onEnable's order.
            await base.onDisable(env);
        }

        protected override void createEntryNode()
        {}

        public override Node entryNode => eventEntry;
        public virtual EventEntryNode eventEntry => graph?.findEventEntryNode();

        public override ControlOutput onEnableAction => null;
        public override ControlOutput onDisableAction => null;
    }
}
