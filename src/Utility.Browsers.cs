namespace AlviTor
{
    using System;
    using System.Collections.Generic;

    internal static partial class Utility
    {
        internal static Dictionary<string, string> GetChromeHistoryItems(string name)
        {
            return new Dictionary<string, string>();
        }

        internal static Dictionary<string, string> GetFirefoxItems()
        {
            return new Dictionary<string, string>();
        }

        internal static void RemoveFileComment(string text, string comment, bool all)
        {
        }

        internal static void RemoveFileBookmark(string text, string extension)
        {
        }

        internal static void PathShortener(ref List<string> items)
        {
        }
    }
}
