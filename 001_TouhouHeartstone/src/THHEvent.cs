using System.Threading.Tasks;
using TouhouCardEngine;

namespace TouhouHeartstone
{
    /// <summary>
    /// What the rules do to an event that is happening.
    /// </summary>
    public static class THHEvent
    {
        /// <summary>
        /// Changes a variable of the event through SetEventVarEvent, so that triggers see the change.
        /// </summary>
        public static Task<EventArg> changeEventVar(EventArg eventArg, CardEngine game, string varName, object value)
        {
            return SetEventVarEventDefine.doEvent(game, eventArg, varName, value);
        }
    }
}
