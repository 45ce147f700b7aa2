/*
 * Base for graph-built passive effects. Init creates the entry node, and tags, piles, priority,
 * condition and actions are all read from the graph's passive entry node, looked up again on each
 * access. checkCondition evaluates the node's condition synchronously, and execute runs its action
 * port. Subclasses swap in a different entry node by overriding createEntryNode and entryNode,
 * which also redirects executePort and priorityPort.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using TouhouCardEngine;
using TouhouCardEngine.Interfaces;
using TouhouCardEngine.Shared;

namespace TouhouHeartstone
{
    public class GeneratedPassiveEffect : GeneratedEffect, IPassiveEffect, IPileRangedEffect, IEntryNodeEffect
    {
        public GeneratedPassiveEffect(ActionGraph graph) : base(graph)
        {
        }

        public override void Init()
        {
            base.Init();
            // The entry node is created after base initialisation. Subclasses choose which node by
            // overriding createEntryNode.
            createEntryNode();
        }

        public override bool checkCondition(EffectEnv env)
        {
            // No passive entry means the condition fails. An entry without a condition port or
            // value passes.
            var passive = passiveEntry;
            if (passive is not null)
            {
                var condition = passive.getTriggerCondtionValuePort();
                if (condition is null || !condition.hasValue()) return true;
                var task = env.game.getValue<bool>(new Flow(env.toFlowEnv()), condition);
                // The condition must finish synchronously. If the graph would have to await, the
                // task is not complete and an InvalidOperationException is thrown instead of
                // blocking.
                if (task.IsCompleted) return task.Result;
                throw new InvalidOperationException("不能在条件中调用需要等待的动作");
            }
            return false;
        }

        public override void setTags(params string[] tags)
        {
            this.passiveEntry?.setTags(tags);
        }

        public override string[] getTags()
        {
            return this.passiveEntry?.getTags() ?? Array.Empty<string>();
        }

        public override bool hasTag(string tag)
        {
            var tags = getTags();
            if (tags is null) return false;
            return tags.Contains(tag);
        }

        public override int getPriority()
        {
            // Defaults to priority 0 when no passive entry exists.
            return passiveEntry?.getPriorty() ?? 0;
        }

        public virtual void setPiles(params string[] tags)
        {
            this.passiveEntry?.setPiles(tags);
        }

        public virtual string[] getPiles()
        {
            return this.passiveEntry?.getPiles()?.ToArray() ?? Array.Empty<string>();
        }

        public override Task execute(EffectEnv env)
        {
            var passiveEntry = this.passiveEntry;
            if (passiveEntry is not null)
            {
                // Runs the action port in a flow built from the effect environment. With no
                // passive entry nothing runs.
                return env.game.runActions(new Flow(env.toFlowEnv()), passiveEntry.getActionOutputPort());
            }
            return Task.CompletedTask;
        }

        public override Effect Clone()
        {
            var effect = new GeneratedPassiveEffect(graph?.Clone());
            effect.name = this.name;

            if (propDict != null && propDict.Count > 0)
            {
                effect.propDict = propDict.Clone();
            }
            return effect;
        }

        protected override IEnumerable<ITraversable> getTraversableProps()
        {
            // A null entry node yields nothing to traverse.
            if (entryNode is not null)
            {
                yield return entryNode;
            }
        }

        protected virtual void createEntryNode()
        {
            this.graph.createPassiveEntryNode();
        }

        public PassiveEntryNode passiveEntry => graph?.findPassiveEntryNode();
        public virtual Node entryNode => passiveEntry;

        public override ControlOutput onEnableAction => passiveEntry?.getEnableActionPort();
        public override ControlOutput onDisableAction => passiveEntry?.getDisableActionPort();

        /// <summary>
        /// These read from the virtual entryNode, so subclasses with an aura or event entry expose
        /// that node's action and priority ports.
        /// </summary>
        public override ControlOutput executePort => entryNode?.getOutputPort<ControlOutput>("action");
        public override ValueInput priorityPort => entryNode?.getInputPort<ValueInput>("priority");

        Node IEntryNodeEffect.entryNode => entryNode;
    }
}
