namespace AlviTor
{
    /// <summary>
    /// The kind of an address that is kept in the history.
    /// </summary>
    public enum URLType
    {
        Path,
        Url,
        TextSearch
    }

    /// <summary>
    /// What the address bar shows and what the history keeps of a command.
    /// </summary>
    public enum DisplayCommand
    {
        DisplayFullCommandStoreFullCommand,
        DisplayShortCommandStoreShortCommand,
        DisplayLongCommandStoreLongCommand,
        DisplayOverwriteCommandStoreSearchCommand
    }

    /// <summary>
    /// How a command line is split into the program and its arguments.
    /// </summary>
    public enum Arguments
    {
        FirstSpace,
        RegEx,
        Executable
    }

    /// <summary>
    /// The browsers that open several web addresses at a time.
    /// </summary>
    public enum DefaultBrowser
    {
        None,
        Firefox,
        GoogleChrome,
        InternetExplorer,
        Opera
    }

    /// <summary>
    /// What is done with text that nothing could open.
    /// </summary>
    public enum NotFoundPromptChoice
    {
        TextSearchWithEverything,
        WebSearchWithGoogle,
        Search
    }

    /// <summary>
    /// What the drop-down lists of the browsers.
    /// </summary>
    public enum BookmarksAndHistoryChoice
    {
        Bookmarks,
        History,
        BookmarksAndHistory
    }

    /// <summary>
    /// The items of the band's context menu.
    /// </summary>
    public enum MainContextMenu
    {
        Separator,
        ProTrialExpired,
        StartProTrial,
        Upgrade,
        Activate,
        Update,
        Options,
        Hotkey,
        RefreshHistory
    }

    /// <summary>
    /// Whether the address bar shows the command of a text search.
    /// </summary>
    public enum SearchDisplay
    {
        HideCommand,
        DisplayOverwriteStoreSearchCommand
    }
}
