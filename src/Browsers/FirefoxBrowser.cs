/*
 * Finds the Firefox places database under the roaming application data profile folder and fills
 * the base class's bookmark and history lists from it with SQLite queries. The constructor's order
 * matters: it resolves the database path, hands that path to a write tracker, and only then
 * populates the lists. Afterwards, callers learn whether the lists are stale from the tracker,
 * which compares the database file's write time.
 */
using System;
using System.Text;
using System.IO;
using AlviTor.Browsers;

namespace App.Browsers
{
    internal class FirefoxBrowser : BaseBrowser
    {
        #region Private Instance Variables        

        private FileWriteTracker _fileWriteTracker;
        private string _placesLocation;

        #endregion

        #region Constructors and Related to Constructor

        public FirefoxBrowser()
        {
            this.ExecutablePath = this.GetExecutablePath();
            this.BrowserType = StringTable.GetString(66003);
            this.PlacesLocation = GetPlacesLocation();
            // The tracker is created after PlacesLocation is assigned because it is given that
            // path. Populate runs last, so the lists are already filled when construction
            // finishes.
            this._fileWriteTracker = new FileWriteTracker(PlacesLocation);
            Populate();
        }

        #endregion

        #region Private Instance Properties

        private string PlacesLocation
        {
            get { return _placesLocation; }
            set { _placesLocation = value; }
        }
        #endregion
        #region Public Status Properties

        /// <summary>
        /// Specifies whether the string list of items is outdated
        /// </summary>
        public override bool ItemsNeedUpdated
        {
            get
            {
                // The getter ignores the base value, so the false that Populate assigns never
                // changes what callers read here; staleness comes only from the tracker's
                // write-time check.
                return this._fileWriteTracker.IsFileWriteDateTimeNewer();
            }
            set
            {
                base.ItemsNeedUpdated = value;
            }
        }

        #endregion

        #region Public Functions

        public override void Dispose()
        {

        }


        /// <summary>
        /// (Re)Populate the internal string list of items
        /// </summary>
        public override void Populate()
        {
            // Both lists are emptied first so that repeated calls replace the entries rather than
            // appending duplicates.
            ItemsHistory.Clear();
            ItemsBookmarks.Clear();
            PopulateBookmarksFromPlaces();
            PopulateHistoryFromPlaces();
            ItemsNeedUpdated = false;
        }

        #endregion

        private void PopulateBookmarksFromPlaces()
        {
            StringBuilder sb = new StringBuilder();
            // Each bookmark row is joined to its place row and carries its own title (title1) plus
            // the titles of its parent, grandparent and great-grandparent folders (title2 to
            // title4). It also carries the root name when its parent folder is listed in
            // moz_bookmarks_roots.
            sb.AppendLine("SELECT * FROM moz_places p JOIN (SELECT b.fk, places_root, parent, title AS title1, ");
            sb.AppendLine("    (SELECT title FROM moz_bookmarks bn WHERE b.parent = bn.id) title2, ");
            sb.AppendLine("    (SELECT title FROM moz_bookmarks bn WHERE d.grandparent = bn.id) title3, ");
            sb.AppendLine("     (SELECT title FROM moz_bookmarks bn WHERE d.greatgrandparent = bn.id) title4 ");
            sb.AppendLine("    FROM moz_bookmarks b ");
            sb.AppendLine("    JOIN( SELECT bn.id, bn.parent AS grandparent, bn1.parent AS greatgrandparent, ");
            sb.AppendLine("     (SELECT root_name FROM moz_bookmarks_roots mbr WHERE mbr.folder_id = bn.id LIMIT 1) places_root ");
            sb.AppendLine("   FROM moz_bookmarks bn");
            sb.AppendLine("    JOIN moz_bookmarks bn1 ON bn.parent = bn1.id) d ON d.id = b.parent) j ");
            sb.AppendLine("   ON (p.id = j.fk) WHERE url LIKE 'http%' OR url LIKE 'ftp%' OR url LIKE 'file:///%'");
            // The true flag marks this as the bookmark query; the history call passes false.
            CallSQLiteQuery(sb.ToString(), PlacesLocation, true);
        }

        private void PopulateHistoryFromPlaces()
        {
            StringBuilder sb = new StringBuilder();
            // The history query text is assembled from five string table entries, one per line.
            sb.AppendLine(StringTable.GetString(65454));
            sb.AppendLine(StringTable.GetString(65503));
            sb.AppendLine(StringTable.GetString(65574));
            sb.AppendLine(StringTable.GetString(65730));
            sb.AppendLine(StringTable.GetString(65825));
            CallSQLiteQuery(sb.ToString(), PlacesLocation, false);
        }

        protected override string GetExecutablePath()
        {
            string resolvedPath = string.Empty;
            string fileName = StringTable.GetString(62718);
            try
            {
                string localAppDataPath = System.Environment.GetFolderPath(System.Environment.SpecialFolder.LocalApplicationData);
                resolvedPath = System.IO.Path.Combine(localAppDataPath, StringTable.GetString(62739));
                // A path is returned only when the directory exists and the file name is
                // non-empty; otherwise, or on any exception, the result is an empty string.
                if (Directory.Exists(resolvedPath) && !string.IsNullOrEmpty(fileName))
                {
                    resolvedPath = Path.Combine(resolvedPath, fileName);
                }
                else
                {
                    resolvedPath = string.Empty;
                }
            }
            catch
            {
                resolvedPath = string.Empty;
            }
            return resolvedPath;
        }

        private static string GetPlacesLocation()
        {
            string retval = string.Empty;
            try
            {
                string appDataPath = System.Environment.GetFolderPath(System.Environment.SpecialFolder.ApplicationData);
                string profileFolderPath = System.IO.Path.Combine(appDataPath, "Mozilla\\Firefox\\Profiles");
                if (Directory.Exists(profileFolderPath))
                {
                    string[] profileDirectories = Directory.GetDirectories(profileFolderPath);

                    foreach (string profileDirectory in profileDirectories)
                    {
                        // Matching is case-insensitive; if several profiles match, the last one
                        // enumerated wins, and if none match the result stays empty. The
                        // places.sqlite file itself is not checked for existence.
                        if (profileDirectory.EndsWith(".default-release", StringComparison.OrdinalIgnoreCase))
                        {
                            retval = Path.Combine(profileDirectory, "places.sqlite");
                        }
                    }
                }
            }
            catch
            {
                retval = string.Empty;
            }
            return retval;
        }
    }
}
