namespace AlviTor.Properties
{
    using System.Drawing;

    /// <summary>
    /// The address bar's texts (labels, log texts, registry keys) and button images.
    /// </summary>
    internal static class Resources
    {
        internal static Image forward { get { return Utility.LoadImageResource("forward"); } }
        internal static Image advanced { get { return Utility.LoadImageResource("advanced"); } }

        internal const string InternetPathName = "Internet";
        internal const string GoogleChromeName = "Google\\Chrome";
        internal const string MicrosoftInternetExplorerName = "Internet Explorer";
        internal const string MozillaFirefoxName = "Mozilla Firefox";
        internal const string NetscapeName = "Netscape";
        internal const string UrlEntriesLabel = "Favorites";
        internal const string ControlPanelLabel = "Control Panel";
        internal const string ProgramFilesLabel = "Program Files";
        internal const string SystemLabel = "System32";
        internal const string ComputerAndDevicesLabel = "Devices and Printers";
        internal const string NetworkLabel = "Network";
        internal const string ConnectionToLabel = "Network Connections";
        internal const string LibrariesLabel = "Libraries";
        internal const string RecentPlacesLabel = "Recent Places";
        internal const string MyDocumentsLabel = "My Documents";
        internal const string NetworkConnectionName = "::{7007ACC7-3202-11D1-AAD2-00805FC1270E}";
        internal const string ControlForConnectToNetworkFolderName = "::{F02C1A0D-BE21-4350-88B0-7367FC96EF3C}";
        internal const string DownloadsLabel = "Downloads";
        internal const string MusicLabel = "Music";
        internal const string PicturesLabel = "Pictures";
        internal const string VideosLabel = "Videos";
        internal const string DesktopLabel = "Desktop";
        internal const string DocumentsLabel = "Documents";
        internal const string SystemInfoName = "System Information";
        internal const string MyComputerLabel = "My Computer";
        internal const string MyNetworkPlacesName = "My Network Places";
        internal const string MyPicturesLabel = "My Pictures";
        internal const string PersonalShellFolderKey = "Personal";
        internal const string FavoritesShellFolderKey = "Favorites";
        internal const string MyMusicShellFolderKey = "My Music";
        internal const string ShellFolderNotFound = "Not Found";
        internal const string ShortcutFileExtension = "*.lnk";
        internal const string QueueUpStatus = "Queueing up the drop-down items";
        internal const string QueueUpDesktop = "Queue_Up_Desktop";
        internal const string QueueUpStart = "Queue_Up_Start_Menu";
        internal const string QueueUpSpecialFolders = "Queue_Up_Special_Folders";
        internal const string QueueUpConsolidation = "Queue_Up_Consolidation";
        internal const string QueueUpBrowser = "Queueing up a browser";
        internal const string QueueUpBrowserItems = "Queue_Up_Browser_Items_";
        internal const string QueueUpBrowserEnd = "Browser queued";
        internal const string QueueUpDistinct = "Removing duplicates from items: ";
        internal const string QueueUpDistinctPerformance = "Queue_Up_Distinct";
        internal const string QueueUpPathShortener = "Shortening paths of items: ";
        internal const string QueueUpPathShortenerPerformance = "Queue_Up_Path_Shortener";
        internal const string QueueUpEnd = "Drop-down items queued: ";
        internal const string ExceptionCheckingShortcuts = "Exception checking the shortcuts";
        internal const string ExceptionReadingDesktopFolder = "Exception reading the desktop folder";
        internal const string ExceptionReadingDesktopItems = "Exception reading the desktop items";
        internal const string ExceptionReadingCommonDesktopFolder = "Exception reading the common desktop folder";
        internal const string CheckingStartMenues = "Exception checking the start menu";
        internal const string CheckingSubFolders = "Exception checking the start menu's sub folders";
    }
}
