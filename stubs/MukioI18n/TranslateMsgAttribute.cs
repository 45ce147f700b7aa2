// Stand-in for the MukioI18n library (not served by any registry): marks a string constant as a
// source text for translators, with a note and an optional context.
using System;

namespace MukioI18n
{
    [AttributeUsage(AttributeTargets.All, AllowMultiple = true)]
    public class TranslateMsgAttribute : Attribute
    {
        public string comment;
        public string context;
        public TranslateMsgAttribute(string comment = null, string context = null)
        {
            this.comment = comment;
            this.context = context;
        }
    }
}
