namespace AlviTor.Browsers
{
    using System;
    using System.Collections.Generic;
    using System.Data.SQLite;
    using System.IO;

    /// <summary>
    /// A browser whose history and bookmarks the drop-down lists: name to address.
    /// </summary>
    public abstract class BaseBrowser : IDisposable
    {
        private readonly Dictionary<string, string> itemsHistory = new Dictionary<string, string>(StringComparer.OrdinalIgnoreCase);
        private readonly Dictionary<string, string> itemsBookmarks = new Dictionary<string, string>(StringComparer.OrdinalIgnoreCase);

        public Dictionary<string, string> ItemsHistory
        {
            get { return this.itemsHistory; }
        }

        public Dictionary<string, string> ItemsBookmarks
        {
            get { return this.itemsBookmarks; }
        }

        public virtual bool ItemsNeedUpdated { get; set; }

        public string BrowserType { get; protected set; }

        public string ExecutablePath { get; protected set; }

        public abstract void Populate();

        public virtual void Dispose()
        {
        }

        protected virtual string GetExecutablePath()
        {
            return string.Empty;
        }

        /// <summary>
        /// Adds the url column of the query's rows to the history (keyed by the url) or to the bookmarks (keyed by title1),
        /// read from a copy of the database, which the browser may hold locked. A missing database adds nothing.
        /// </summary>
        protected void CallSQLiteQuery(string sql, string databasePath, bool bookmarks)
        {
            if (string.IsNullOrEmpty(databasePath) || !File.Exists(databasePath))
            {
                return;
            }

            string copy = Path.GetTempFileName();
            try
            {
                File.Copy(databasePath, copy, true);
                if (File.Exists(databasePath + "-wal"))
                {
                    File.Copy(databasePath + "-wal", copy + "-wal", true);
                }

                using (SQLiteConnection connection = new SQLiteConnection("Data Source=" + copy))
                using (SQLiteCommand command = new SQLiteCommand(sql, connection))
                {
                    connection.Open();
                    using (SQLiteDataReader reader = command.ExecuteReader())
                    {
                        while (reader.Read())
                        {
                            string url = reader["url"] as string;
                            string name = bookmarks ? reader["title1"] as string : url;
                            if (!string.IsNullOrEmpty(url))
                            {
                                (bookmarks ? this.itemsBookmarks : this.itemsHistory)[string.IsNullOrEmpty(name) ? url : name] = url;
                            }
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                Utility.LogException("Reading the browser database " + databasePath, ex);
            }
            finally
            {
                File.Delete(copy);
                File.Delete(copy + "-wal");
            }
        }
    }
}
