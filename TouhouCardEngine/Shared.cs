using System;
using System.Linq;
namespace TouhouCardEngine.Shared
{
    /// <summary>
    /// Points at a card pool.
    /// </summary>
    public interface ICardPoolReference
    {
        long cardPoolId { get; }
    }
}
namespace TouhouCardEngine.Shared.Library
{
    static class LibraryPlaceholder { }
}
namespace TouhouCardEngine.Histories
{
    static class HistoriesPlaceholder { }
}
namespace TouhouCardEngine
{
    /// <summary>
    /// A card pool that another one rests on.
    /// </summary>
    [Serializable]
    public class CardPoolReference : Shared.ICardPoolReference
    {
        public long cardPoolId { get; set; }
    }

    public static class FlowEditorLibrary
    {
        /// <summary>
        /// Asks a condition about one value: in a scope of its own, with the "element" output of the node that asks set to the value.
        /// A control input runs its actions and its node's first value is read; no condition lets every value through.
        /// </summary>
        public static bool evaluateBoolControlInput(Flow flow, ControlInput condition, object element, object value)
        {
            if (condition == null)
                return true;
            var owner = condition.node.graph?.connections.FirstOrDefault(c => c.input == condition).output?.node;
            return evaluateWithElement(flow, owner, value, () =>
            {
                flow.env.game.runActions(flow, condition).Wait();
                return flow.getValue<bool>(condition.node.getOutputPorts<ValueOutput>().FirstOrDefault());
            });
        }
        public static bool evaluateBoolControlInput(Flow flow, NodeValueRef<bool> condition, object element, object value)
        {
            if (condition?.input == null || !condition.input.hasValue())
                return true;
            return evaluateWithElement(flow, condition.input.node, value, () => condition.getValue(flow).Result);
        }
        static bool evaluateWithElement(Flow flow, Node owner, object value, Func<bool> evaluate)
        {
            flow.EnterScope();
            flow.setValue(owner?.getOutputPort<ValueOutput>("element"), value);
            var result = evaluate();
            flow.ExitScope();
            return result;
        }
    }
}
