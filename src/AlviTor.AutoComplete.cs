using System;
using System.Collections.Generic;
using System.Drawing;
using System.IO;
using AlviTor.Browsers;
using AlviTor.Properties;

namespace AlviTor
{
    public partial class AlviTor
    {
        /// <summary>
        /// Returns the icon of the given file path.
        /// </summary>
        /// <param name="path">The file path.</param>
        /// <param name="download">Whether a missing favicon may be downloaded.</param>
        /// <returns>Icon as type Bitmap.</returns>
        private Image GetPathIcon(string path, bool download)
        {
            try
            {
                //Return the empty icon if there is no path.
                if (string.IsNullOrEmpty(path))
                {
                    return EmptySheetIcon;
                }

                //Return an internet icon if this item is an internet path.
                if (string.Compare(path, Resources.InternetPathName, true) == 0)
                {
                    return Utility.LoadImageResource("Icon_InternetGlobe");
                }

                //Return the connected icon for the local machine.
                if (path.Equals("localhost", StringComparison.OrdinalIgnoreCase) ||
                    path == "127.0.0.1")
                {
                    return Utility.LoadImageResource("Icon_Connected");
                }

                //Return the network icon if this is an ip address.
                if (Utility.IsIPAddress(path))
                {
                    return Utility.LoadImageResource("Icon_Lan");
                }
            }
            catch
            {
                //No need for any logging, this is an optional, nonfunctional feature.
            }

            Image itemIco = null;
            int iconIndex;

            try
            {
                if (Utility.IsUri(path))
                {
                    itemIco = favIconList.GetURLFavIconImage(path, download);

                    if (itemIco == null)
                    {
                        //Get the standard internet icon.
                        iconIndex = sysImageList.IconIndex(Utility.GetHTMLIconKey(), false);
                        System.Drawing.Icon icon = sysImageList.Icon(iconIndex);
                        itemIco = icon.ToBitmap();
                    }
                }
                else
                {
                    try
                    {
                        //Trim trailing separators from the path.
                        string cleanPath = path.TrimEnd(Path.DirectorySeparatorChar);

                        //Verify the shortcuts.
                        if (cleanPath.StartsWith(@"shell:"))
                        {
                            if (cleanPath.Split(Path.DirectorySeparatorChar).Length > 3)
                            {
                                if (Utility.IsOSVistaOrGreater())
                                {
                                    return Utility.LoadImageResource("Icon_NetworkConnections");
                                }
                                else
                                {
                                    return Utility.LoadImageResource("Icon_MyNetworkPlaces");
                                }
                            }
                        }

                        if (Utility.IsIPAddress(cleanPath))
                        {
                            if (Utility.IsOSVistaOrGreater())
                            {
                                return Utility.LoadImageResource("Icon_Computer");
                            }
                            else
                            {
                                return Utility.LoadImageResource("Icon_ShellFsFolder");
                            }
                        }
                    }
                    catch (Exception ex)
                    {
                        Utility.LogException(Resources.ExceptionCheckingShortcuts, ex);
                    }

                    //Check to see if this is the user name.
                    try
                    {
                        if (string.Compare(path, Utility.ToTitleCase(Environment.UserName.Replace(".", " "))) == 0)
                        {
                            path = Utility.GetHistory(Utility.ToTitleCase(Environment.UserName.Replace(".", " "))).Path;
                        }
                    }
                    catch (Exception)
                    {
                        //No need to do anything.
                    }

                    iconIndex = sysImageList.IconIndex(path, true);
                    if (iconIndex == 0)
                    {
                        string directoryPath;

                        directoryPath = PathShortener(path, false);
                        iconIndex = sysImageList.IconIndex(directoryPath, true);

                        //If still no results then try again with the executable path.
                        if (iconIndex == 0)
                        {
                            directoryPath = ExtractExecutablePath(directoryPath);
                            iconIndex = sysImageList.IconIndex(directoryPath, true);
                        }
                    }

                    //Get the shortcut icon if possible.
                    if (iconIndex == 0)
                    {
                        //Get the standard file icon.
                        if (path.ToLower().EndsWith(".lnk"))
                        {
                            iconIndex = sysImageList.IconIndex(Utility.GetHTMLIconKey(), false);
                        }
                    }

                    //If no icons were found then set the default.
                    if (iconIndex == 0)
                    {
                        return EmptySheetIcon;
                    }

                    //Return the icon.
                    System.Drawing.Icon icon = sysImageList.Icon(iconIndex);
                    itemIco = icon.ToBitmap();
                }
            }
            catch   //If this fails just set the icon to nothing.
            {
                //Sometimes the icon fetch will error out for empty URL's so just move on.
            }

            if (itemIco == null)
            {
                return EmptySheetIcon;
            }
            
            return itemIco;
        }

        private void PreloadFavIcons(List<string> paths)
        {
            favIconList.CheckInternetConnection();

            foreach (string historyItem in paths)
            {
                favIconList.GetURLFavIconImage(historyItem, true);
            }
        }

        /// <summary>
        /// Method used for backgroundworker thread delegate for queueing up drop down entries.
        /// </summary>
        private List<string> CollectAutoCompleteItems(string filter)
        {
            Utility.LogInfo(Resources.QueueUpStatus);

            if (backgroundWorker.CancellationPending)
            {
                return null;
            }

            //Initialize items list.
            List<string> itemsPrepared = new List<string>();

            //Create a list that can hold the items.
            List<List<string>> items = new List<List<string>>();

            //Check if history is needed.
            if (backgroundWorker.CancellationPending)
            {
                return null;
            }

            if (!(Properties.Settings.Default.BookmarksAndHistoryChoice == BookmarksAndHistoryChoice.Bookmarks &&
                Utility.IsPro(licenseVerification)) &&
                Properties.Settings.Default.MABHistory)
            {
                using (PerformanceTester perform = new PerformanceTester("Queue_Up_History_Bookmarks"))
                {
                    items.Add(new List<string>(Utility.GetChromeHistoryItems(Resources.GoogleChromeName).Keys));
                    items.Add(new List<string>(Utility.GetFirefoxItems().Keys));
                }
            }

            //Check for cancellation.
            if (backgroundWorker.CancellationPending)
            {
                return null;
            }

            //Add desktop links.
            Utility.LogInfo(Resources.QueueUpDesktop);
            using (PerformanceTester performDesktop = new PerformanceTester(Resources.QueueUpDesktop))
            {
                items.Add(GetDesktopItems());
            }

            //Check for cancellation.
            if (backgroundWorker.CancellationPending)
            {
                return null;
            }

            //Add start menu locations.
            if (Properties.Settings.Default.ShowStartMenuLinks)
            {
                Utility.LogInfo(Resources.QueueUpStart);
                using (PerformanceTester performStart = new PerformanceTester(Resources.QueueUpStart))
                {
                    items.Add(GetStartMenuItems());
                }
            }

            //Check for cancellation.
            if (backgroundWorker.CancellationPending)
            {
                return null;
            }

            //Add special folder names.
            Utility.LogInfo(Resources.QueueUpSpecialFolders);
            using (PerformanceTester performSpecialFolders = new PerformanceTester(Resources.QueueUpSpecialFolders))
            {
                items.Add(GetSpecialFolderNames());
            }

            //Check for cancellation.
            if (backgroundWorker.CancellationPending)
            {
                return null;
            }

            //Combine collections into one list.
            Utility.LogInfo(Resources.QueueUpConsolidation);
            using (PerformanceTester performConsoli = new PerformanceTester(Resources.QueueUpConsolidation))
            {
                itemsPrepared = Utility.ConsolidateStrings(items);
            }

            //Check for cancellation.
            if (backgroundWorker.CancellationPending)
            {
                return null;
            }

            if (browsers != null)
            {
                //Add browser items to queue.
                foreach (BaseBrowser browser in browsers)
                {
                    Utility.LogInfo(Resources.QueueUpBrowser);

                    //Check for cancellation.
                    if (backgroundWorker.CancellationPending)
                    {
                        return null;
                    }

                    using (PerformanceTester performBrowserItems = new PerformanceTester(Resources.QueueUpBrowserItems + browser.BrowserType))
                    {
                        if (browser.ItemsNeedUpdated)
                        {
                            browser.Populate();
                            browser.ItemsNeedUpdated = false;
                        }

                        //Check for cancellation.
                        if (backgroundWorker.CancellationPending)
                        {
                            return null;
                        }

                        //Add only history or only bookmarks when that is chosen, otherwise both.
                        if (Properties.Settings.Default.BookmarksAndHistoryChoice == BookmarksAndHistoryChoice.History &&
                            Utility.IsPro(licenseVerification))
                        {
                            itemsPrepared.AddRange(browser.ItemsHistory.Keys);
                        }
                        else if (Properties.Settings.Default.BookmarksAndHistoryChoice == BookmarksAndHistoryChoice.Bookmarks &&
                            Utility.IsPro(licenseVerification))
                        {
                            itemsPrepared.AddRange(browser.ItemsBookmarks.Keys);
                        }
                        else
                        {
                            itemsPrepared.AddRange(browser.ItemsHistory.Keys);
                            itemsPrepared.AddRange(browser.ItemsBookmarks.Keys);
                        }
                    }

                    Utility.LogInfo(Resources.QueueUpBrowserEnd);
                }
            }

            //Check for cancellation.
            if (backgroundWorker.CancellationPending)
            {
                return null;
            }

            Utility.LogInfo(Resources.QueueUpDistinct + itemsPrepared.Count);
            using (PerformanceTester performDistinct = new PerformanceTester(Resources.QueueUpDistinctPerformance))
            {
                itemsPrepared = new List<string>(Utility.RemoveDuplicates(itemsPrepared));
            }

            //Check for cancellation.
            if (backgroundWorker.CancellationPending)
            {
                return null;
            }

            Utility.LogInfo(Resources.QueueUpPathShortener + itemsPrepared.Count);
            using (PerformanceTester performPathShort = new PerformanceTester(Resources.QueueUpPathShortenerPerformance))
            {
                Utility.PathShortener(ref itemsPrepared);
            }

            //Check for cancellation.
            if (backgroundWorker.CancellationPending)
            {
                return null;
            }

            Utility.LogInfo(Resources.QueueUpEnd + itemsPrepared.Count);
            return itemsPrepared;
        }

        #region Browser Items

        /// <summary>
        /// Get the names of the special folders to queue and populate.
        /// </summary>
        /// <returns>List of special folder names<String></returns>
        private List<string> GetSpecialFolderNames()
        {
            //Initialize list of string.
            List<string> items = new List<string>();

            string firstFolderPath;
            string secondFolderPath;
            string thirdFolderPath;
            string fourthFolderPath;

            //Common folders.
            items.AddRange(new string[] { "localhost",
                Resources.MicrosoftInternetExplorerName,
                Resources.MozillaFirefoxName,
                Resources.NetscapeName,
                Resources.UrlEntriesLabel,
                Resources.ControlPanelLabel,
                Resources.ProgramFilesLabel,
                Resources.SystemLabel,
                Resources.ComputerAndDevicesLabel,
                Resources.NetworkLabel,
                Resources.ConnectionToLabel,
                Resources.LibrariesLabel,
                Resources.RecentPlacesLabel,
                Resources.MyDocumentsLabel,
                Utility.ToTitleCase(Environment.UserName.Replace(".", " "))
            });

            if (Utility.IsOSVistaOrGreater())
            {
                items.AddRange(new string[] { "::{20D04FE0-3AEA-1069-A2D8-08002B30309D}", //Computer.
                    "::{21EC2020-3AEA-1069-A2DD-08002B30309D}", //Control Panel.
                    "::{7B81BE6A-CE2B-4676-A29E-EB907A5126C5}", //Programs and Features.
                    "::{20D04FE0-3AEA-1069-A2D8-08002B30309D}", //My Computer.
                    Resources.NetworkConnectionName,
                    Resources.ControlForConnectToNetworkFolderName,
                    Resources.DownloadsLabel,
                    Resources.MusicLabel,
                    Resources.PicturesLabel,
                    Resources.VideosLabel,
                    Resources.DesktopLabel,
                    Resources.DocumentsLabel
                });
            }
            else
            {
                items.AddRange(new string[] { Resources.SystemInfoName,
                    Resources.MyComputerLabel,
                    Resources.MyNetworkPlacesName,
                    Resources.ControlForConnectToNetworkFolderName,
                    Resources.MyPicturesLabel
                });
            }

            //Add the shell folder paths that could be found.
            firstFolderPath = GetShellFolderPath(Resources.PersonalShellFolderKey);
            if (!string.IsNullOrEmpty(firstFolderPath) && firstFolderPath != Resources.ShellFolderNotFound)
            {
                items.Add(firstFolderPath);
            }

            secondFolderPath = GetShellFolderPath(Resources.FavoritesShellFolderKey);
            if (!string.IsNullOrEmpty(secondFolderPath) && secondFolderPath != Resources.ShellFolderNotFound)
            {
                items.Add(secondFolderPath);
            }

            thirdFolderPath = GetShellFolderPath(Resources.FavoritesShellFolderKey);
            if (!string.IsNullOrEmpty(thirdFolderPath) && thirdFolderPath != Resources.ShellFolderNotFound)
            {
                items.Add(thirdFolderPath);
            }

            fourthFolderPath = GetShellFolderPath(Resources.MyMusicShellFolderKey);
            if (!string.IsNullOrEmpty(fourthFolderPath) && fourthFolderPath != Resources.ShellFolderNotFound)
            {
                items.Add(fourthFolderPath);
            }

            return items;
        }

        /// <summary>
        /// Get the start menu items from the start menu folders to queue and populate.
        /// </summary>
        /// <returns>List of Start Menu Items<String></returns>
        private List<string> GetStartMenuItems()
        {
            //Initialize list of string.
            List<string> items = new List<string>();

            //Get items from folders.
            foreach (string folder in new string[] { Environment.GetFolderPath(Environment.SpecialFolder.StartMenu), GetCommonStartMenuFolderPath() })
            {
                //Mono has no start menu folders.
                if (folder.Length > 0)
                {
                    items.AddRange(GetFolderEntryNames(new DirectoryInfo(folder)));
                }
            }

            return items;
        }

        /// <summary>
        /// Get the shortcut names from the given folder and its subfolders.
        /// </summary>
        /// <returns>List of Start Menu Items<String></returns>
        private List<string> GetFolderEntryNames(DirectoryInfo startMenu)
        {
            //Initialize list of string.
            List<string> items = new List<string>();

            //Get the items in the path.
            try
            {
                foreach (FileInfo file in startMenu.GetFiles(Resources.ShortcutFileExtension))
                {
                    items.Add(file.Name);
                }
            }
            catch (Exception ex)
            {
                Utility.LogException(Resources.CheckingStartMenues, ex);
            }

            //Check for and call this method for any subfolders.
            try
            {
                string path;

                if (Path.GetDirectoryName(startMenu.FullName + (startMenu.FullName.EndsWith(Path.DirectorySeparatorChar.ToString()) ?
                    string.Empty : Path.DirectorySeparatorChar.ToString())) == null)
                {
                    path = null;
                }
                else
                {
                    path = Path.GetDirectoryName(startMenu.FullName +
                        (startMenu.FullName.EndsWith(Path.DirectorySeparatorChar.ToString()) ?
                        string.Empty : Path.DirectorySeparatorChar.ToString()));
                }

                if (Directory.Exists(path))
                {
                    foreach (string directory in Directory.GetDirectories(path))
                    {
                        items.AddRange(GetFolderEntryNames(new DirectoryInfo(directory)));
                    }
                }
            }
            catch (Exception ex)
            {
                Utility.LogException(Resources.CheckingSubFolders, ex);
            }

            return items;
        }

        /// <summary>
        /// Get the desktop items from the desktop folders to queue and populate.
        /// </summary>
        /// <returns>List of Desktop Items<String></returns>
        private List<string> GetDesktopItems()
        {
            //Initialize list of string.
            List<string> items = new List<string>();

            try
            {
                // Added Desktop Folder Items 2/5/2013.
                DirectoryInfo directory;
                directory = new DirectoryInfo(Environment.GetFolderPath(Environment.SpecialFolder.DesktopDirectory));

                try
                {
                    foreach (FileSystemInfo fsItem in directory.GetFileSystemInfos())
                    {
                        items.Add(fsItem.Name);
                    }
                }
                catch (Exception ex)
                {
                    Utility.LogException(Resources.ExceptionReadingDesktopFolder, ex);
                }

                // Added Working Desktop Folder Items 29/05/2013.
                try
                {
                    DirectoryInfo commonDirectory;
                    commonDirectory = new DirectoryInfo(GetCommonDesktopFolderPath());

                    foreach (FileSystemInfo fsItem in commonDirectory.GetFileSystemInfos())
                    {
                        items.Add(fsItem.Name);
                    }
                }
                catch (Exception ex)
                {
                    Utility.LogException(Resources.ExceptionReadingCommonDesktopFolder, ex);
                }
            }
            catch (Exception ex)
            {
                Utility.LogException(Resources.ExceptionReadingDesktopItems, ex);
            }

            return items;
        }

        #endregion
    }
}
