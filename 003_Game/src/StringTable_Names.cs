/*
 * Finds the StringTable texts of a group by the names of their constants, such as the editor
 * names of events (EDITOR_EVENT_NAME_) or the names of keywords (KEYWORD_NAME_). A text is found
 * by the rest of its constant's name, in capitals and without underscores.
 */
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace Game
{
    public partial class StringTable
    {
        public static Dictionary<string, string> getTextsByName(string prefix)
        {
            return typeof(StringTable).GetFields(BindingFlags.Public | BindingFlags.Static)
                .Where(f => f.IsLiteral && f.Name.StartsWith(prefix))
                .ToDictionary(f => f.Name.Substring(prefix.Length).Replace("_", ""), f => (string)f.GetRawConstantValue());
        }
    }
}
