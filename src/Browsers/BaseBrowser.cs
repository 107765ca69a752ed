namespace AlviTor.Browsers
{
    using System;
    using System.Collections.Generic;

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

        protected void CallSQLiteQuery(string sql, string databasePath, bool bookmarks)
        {
        }
    }
}
