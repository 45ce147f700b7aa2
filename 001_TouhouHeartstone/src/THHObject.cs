using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using TouhouCardEngine;

namespace TouhouHeartstone
{
    /// <summary>
    /// The old way of asking conditions written as graphs.
    /// </summary>
    public static class THHObject
    {
        /// <summary>
        /// Runs the actions of each input in a flow of its own, with the named values as flow variables;
        /// the input keeps the first value its node gives.
        /// </summary>
        public static async Task evaluate(CardEngine game, ControlInput[] inputs, Dictionary<string, object> vars)
        {
            foreach (var input in inputs.Where(i => i != null))
            {
                var flow = new Flow(new FlowEnv(game));
                foreach (var pair in vars)
                    flow.setFlowVariable(pair.Key, pair.Value);
                await game.runActions(flow, input);
                input.value = flow.getValue(input.node.getOutputPorts<ValueOutput>().FirstOrDefault());
            }
        }
    }
}
