namespace AlviTor
{
    using System;
    using System.Collections.Generic;
    using System.IO;
    using System.Linq;
    using App.Browsers;
    using global::AlviTor.Browsers;

    internal static partial class Utility
    {
        /// <summary>
        /// The history of the browser's default profile under the local application data folder: address to address.
        /// </summary>
        internal static Dictionary<string, string> GetChromeHistoryItems(string name)
        {
            return new ChromeHistory(Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.LocalApplicationData),
                name.Replace('\\', Path.DirectorySeparatorChar), "User Data", "Default", "History")).ItemsHistory;
        }

        /// <summary>
        /// The history of Firefox's profile.
        /// </summary>
        internal static Dictionary<string, string> GetFirefoxItems()
        {
            return new FirefoxBrowser().ItemsHistory;
        }

        /// <summary>
        /// Deletes the Favorites' shortcut that holds the line of the comment and the text; every such one if all.
        /// </summary>
        internal static void RemoveFileComment(string text, string comment, bool all)
        {
            foreach (string file in BookmarkBrowser.GetFavoriteFiles().Where(f => File.ReadAllLines(f).Contains(comment + text, StringComparer.OrdinalIgnoreCase)).Take(all ? int.MaxValue : 1))
            {
                File.Delete(file);
            }
        }

        /// <summary>
        /// Deletes the Favorites' shortcut whose file name is the text and the extension.
        /// </summary>
        internal static void RemoveFileBookmark(string text, string extension)
        {
            foreach (string file in BookmarkBrowser.GetFavoriteFiles().Where(f => string.Equals(Path.GetFileName(f), text + extension, StringComparison.OrdinalIgnoreCase)))
            {
                File.Delete(file);
            }
        }

        /// <summary>
        /// Shortens the file addresses (file:///) of the list to their paths.
        /// </summary>
        internal static void PathShortener(ref List<string> items)
        {
            items = items.ConvertAll(item => IsURL(item) ? ConvertURLToFile(item) : item);
        }

        /// <summary>
        /// Chrome's History database.
        /// </summary>
        private sealed class ChromeHistory : BaseBrowser
        {
            private readonly string path;

            public ChromeHistory(string path)
            {
                this.path = path;
                this.Populate();
            }

            public override void Populate()
            {
                this.CallSQLiteQuery("SELECT url FROM urls WHERE hidden = 0 ORDER BY visit_count DESC LIMIT 1000", this.path, false);
            }
        }
    }
}
