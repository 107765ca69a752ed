namespace App.Browsers
{
    using System;
    using System.IO;
    using System.Linq;
    using AlviTor.Browsers;

    /// <summary>
    /// The Favorites folder's internet shortcuts (.url files): name to address.
    /// </summary>
    internal class BookmarkBrowser : BaseBrowser
    {
        public BookmarkBrowser()
        {
            this.BrowserType = "Favorites";
            this.Populate();
        }

        /// <summary>
        /// The internet shortcuts of the Favorites folder and its subfolders; under Mono, which has no
        /// Favorites folder, of the one that Windows keeps in the user's profile.
        /// </summary>
        internal static string[] GetFavoriteFiles()
        {
            string path = Environment.GetFolderPath(Environment.SpecialFolder.Favorites);
            path = path.Length > 0 ? path : Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.UserProfile), "Favorites");
            return Directory.Exists(path) ? Directory.GetFiles(path, "*.url", SearchOption.AllDirectories) : new string[0];
        }

        public override void Populate()
        {
            this.ItemsBookmarks.Clear();
            foreach (string file in GetFavoriteFiles())
            {
                string url = File.ReadAllLines(file).FirstOrDefault(line => line.StartsWith("URL=", StringComparison.OrdinalIgnoreCase));
                if (url != null)
                {
                    this.ItemsBookmarks[Path.GetFileNameWithoutExtension(file)] = url.Substring(4);
                }
            }
        }
    }
}
