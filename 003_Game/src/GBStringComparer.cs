/*
 * Orders texts as Chinese dictionaries do: by their GB encoding, in which the common characters
 * stand in the order of their pinyin.
 */
using System.Collections.Generic;
using System.Text;

namespace Game
{
    public class GBStringComparer : IComparer<string>
    {
        public static readonly GBStringComparer Default = new GBStringComparer();
        static readonly Encoding encoding;
        static GBStringComparer()
        {
            Encoding.RegisterProvider(CodePagesEncodingProvider.Instance);
            encoding = Encoding.GetEncoding("GB18030");
        }

        public int Compare(string x, string y)
        {
            if (x == null || y == null)
                return x == null ? (y == null ? 0 : -1) : 1;
            var a = encoding.GetBytes(x);
            var b = encoding.GetBytes(y);
            for (int i = 0; i < a.Length && i < b.Length; i++)
            {
                if (a[i] != b[i])
                    return a[i].CompareTo(b[i]);
            }
            return a.Length.CompareTo(b.Length);
        }
    }
}
