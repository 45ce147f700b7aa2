/*
 * Reads the kind of a built-in action define from its id: ids of the form 2xxxxx are actions,
 * the others (1xxxxx) are functions that give values.
 */
using TouhouCardEngine;

namespace Game
{
    public static class BuiltinActionDefineID
    {
        public static NodeDefineType getNodeDefineType(int id)
        {
            return id / 100000 == 2 ? NodeDefineType.Action : NodeDefineType.Function;
        }
    }
}
