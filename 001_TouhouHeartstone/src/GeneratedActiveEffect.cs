/*
 * Wraps an action graph as an effect that runs when its card is used, finding the graph's
 * ActiveEntryNode by a search each time it is needed. Init makes sure the graph has such a node.
 * checkCondition evaluates the node's trigger condition, and execute runs the actions joined to
 * its action output; each builds a new Flow from the effect environment. Tags and priority are
 * stored on that node, and cloning clones the graph and the property dictionary.
 */
using System.Collections.Generic;
using System.Threading.Tasks;
using TouhouCardEngine;
using TouhouCardEngine.Interfaces;

namespace TouhouHeartstone
{
    /// <summary>
    /// An effect run when its card is used, written as a graph that starts at an ActiveEntryNode.
    /// </summary>
    public class GeneratedActiveEffect : GeneratedEffect, IEntryNodeEffect
    {
        public GeneratedActiveEffect(ActionGraph graph) : base(graph)
        {
        }
        public override void Init()
        {
            base.Init();
            // The node is created after base.Init, so later reads of activeEntry find one.
            if (activeEntry == null)
                graph.createActiveEntryNode();
        }
        /// <summary>
        /// This is searched on every access, not cached, so it follows whatever graph the effect
        /// currently holds.
        /// </summary>
        public ActiveEntryNode activeEntry => graph?.findActiveEntryNode();
        public Node entryNode => activeEntry;
        public override bool checkCondition(EffectEnv env)
        {
            var condition = activeEntry?.getTriggerCondtionValuePort();
            // A missing condition, or one with no value, counts as met.
            if (condition is null || !condition.hasValue()) return true;
            var task = env.game.getValue<bool>(new Flow(env.toFlowEnv()), condition);
            // Only a task that has already finished counts. A condition still pending is treated
            // as false, not awaited.
            return task.IsCompleted && task.Result;
        }
        public override void setTags(params string[] tags) => activeEntry?.setTags(tags);
        /// <summary>
        /// With no entry node, the tags are an empty array and the priority is 0.
        /// </summary>
        public override string[] getTags() => activeEntry?.getTags() ?? new string[0];
        public override int getPriority() => activeEntry?.getPriorty() ?? 0;
        public override Task execute(EffectEnv env)
        {
            if (activeEntry is null)
                return Task.CompletedTask;
            return env.game.runActions(new Flow(env.toFlowEnv()), activeEntry.getActionOutputPort());
        }
        public override Effect Clone()
        {
            // The clone keeps the name and receives a cloned graph. The property dictionary is
            // cloned only when it has entries.
            var effect = new GeneratedActiveEffect(graph?.Clone()) { name = name };
            if (propDict != null && propDict.Count > 0)
                effect.propDict = propDict.Clone();
            return effect;
        }
        protected override IEnumerable<ITraversable> getTraversableProps()
        {
            if (activeEntry is not null)
                yield return activeEntry;
        }
        /// <summary>
        /// Active effects have no enable or disable actions, so both ports are null.
        /// </summary>
        public override ControlOutput onEnableAction => null;
        public override ControlOutput onDisableAction => null;
        public override ControlOutput executePort => activeEntry?.getActionOutputPort();
        public override ValueInput priorityPort => activeEntry?.getInputPort<ValueInput>(ActiveEntryNode.priorityPortName);
    }
}
