/*
 * Turns the text typed into the band into launches. It handles semicolon separated links with
 * search placeholders, network shares, start menu shortcuts, items in the documents folder or on
 * the desktop, bookmarked addresses and search addresses looked up by keyword. HandleCommandLine
 * first runs every link through EncodeSearchTerm. It then sends several web addresses to the
 * default browser in one process and passes each other item to TryOpenUncPath and, failing that,
 * to OpenFileOrDirectory. The TryOpen methods each return true once they have launched something,
 * and they record the launch through AddStringToAutoCompleteCollection (TryOpenUncPath only when
 * asked to).
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Text.RegularExpressions;
using System.Web;
using System.Windows.Forms;
using App.Browsers;
using BandObjectLib;
using TalvaBex.Utilities;

namespace AlviTor
{
    public partial class AlviTor : BandObject
    {
        /// <summary>
        /// Opens each of the semicolon separated links. Several web addresses are
        /// opened together in the default browser, everything else is opened one by one.
        /// </summary>
        /// <param name="links">The links.</param>
        /// <param name="searchText">The search text.</param>
        /// <param name="fShowErrorMessages">if set to <c>true</c> [f show error messages].</param>
        /// <returns><c>true</c> if successful, <c>false</c> otherwise.</returns>
        private bool HandleCommandLine(string links, string searchText, bool fShowErrorMessages)
        {
            // The search text is put into each link before the links are sorted, so the URL test
            // below sees the finished link and not the placeholder.
            string[] SplitLinks = links.Split(';');
            if (SplitLinks.Length <= 0)
                return false;

            for (int i = 0; i < SplitLinks.Length; ++i)
                SplitLinks[i] = EncodeSearchTerm(SplitLinks[i], searchText);

            List<string> Urls = new List<string>();
            List<string> URIs = new List<string>();

            string CurrentLink = String.Empty;
            for (int i = 0; i < SplitLinks.Length; i++)
            {
                CurrentLink = SplitLinks[i];

                // Anything that fails the URL test, such as a path, a command line or an empty
                // piece from a doubled semicolon, goes to URIs for the launch-one-by-one path.
                if (!Utility.ValidURIOrURL(CurrentLink))
                {
                    URIs.Add(CurrentLink);
                }
                else
                {
                    Urls.Add(CurrentLink);
                }
            }

            bool URLToOpen = false;
            string BrowserPath = String.Empty;
            string ArgumentsForBrowser = String.Empty;

            // One browser process is started only for two or more URLs. With a single URL,
            // URLToOpen stays false and that URL is opened through the per-item loop further down.
            if (Urls.Count > 1)
            {
                switch (Utility.GetDefaultBrowser())
                {
                    // Firefox, Chrome and Opera get one argument string built from each URL
                    // wrapped in the two separators. Internet Explorer instead gets the joined URL
                    // list between two URL separators.
                    case DefaultBrowser.Firefox:
                        URLToOpen = true;
                        BrowserPath = Utility.GetDefaultBrowserPath();

                        foreach (string Url in Urls)
                            ArgumentsForBrowser += _URL_OPEN_SEPERATOR + Url + _URI_OPEN_SEPERATOR;

                        break;
                    case DefaultBrowser.GoogleChrome:
                        URLToOpen = true;
                        BrowserPath = Utility.GetDefaultBrowserPath();
                        foreach (string Url in Urls)
                            ArgumentsForBrowser += _URL_OPEN_SEPERATOR + Url + _URI_OPEN_SEPERATOR;

                        break;
                    case DefaultBrowser.InternetExplorer:
                        URLToOpen = true;
                        BrowserPath = _INTERNET_EXPLORER;
                        ArgumentsForBrowser = _URL_OPEN_SEPERATOR + Utility.StringCollectionToString(Urls) + _URL_OPEN_SEPERATOR;
                        break;
                    case DefaultBrowser.Opera:
                        URLToOpen = true;
                        BrowserPath = Utility.GetDefaultBrowserPath();

                        foreach (string Url in Urls)
                            ArgumentsForBrowser += _URL_OPEN_SEPERATOR + Url + _URI_OPEN_SEPERATOR;

                        break;
                    // A default browser that is not one of the four listed leaves URLToOpen false,
                    // so every link, URLs included, is opened one at a time.
                    default:
                    break;
                }
            }


            if (URLToOpen)
            {
                // A failed browser launch is swallowed, and the browser is still raised and the
                // non-URL items still opened.
                try
                {
                    Utility.ExecuteProcess(BrowserPath, ArgumentsForBrowser, fShowErrorMessages);
                }
                catch { }
                
                Utility.RaiseBrowser();

                // Only the non-URL items are left here, because the URLs were all passed to the
                // browser above.
                foreach (string URI in URIs)
                {
                    if (string.IsNullOrEmpty(URI))
                        continue;

                    try
                    {
                        // Passing false for fOpenDirectory means a share opened here is not added
                        // to the autocomplete list. Anything that is not a share falls through to
                        // OpenFileOrDirectory.
                        if (!TryOpenUncPath(URI, false, fShowErrorMessages))
                            OpenFileOrDirectory(URI, fShowErrorMessages);
                    }
                    catch { }
                }
            }
            else
            {
                // This branch walks SplitLinks, so URLs are opened singly too. OpenFileOrDirectory
                // passes each one straight to ExecuteProcess.
                foreach (string URI in SplitLinks)
                {
                    if (string.IsNullOrEmpty(URI))
                        continue;

                    try
                    {
                        if (!TryOpenUncPath(URI, false, fShowErrorMessages))
                            OpenFileOrDirectory(URI, fShowErrorMessages);
                    }
                    catch { }
                }
            }
            // Control.Invoke runs SetupAutoCompleteCollection on the thread that owns the band's
            // window handle, so the autocomplete list is rebuilt after the launches. Once the
            // split is done, the method returns true whatever the launches did.
            Invoke(new MethodInvoker(SetupAutoCompleteCollection));
            return true;
        }

        /// <summary>
        /// Opens a URL, a directory or a command line.
        /// </summary>
        /// <param name="path">
        /// The path.
        /// </param>
        /// <param name="fShowErrorMessages">
        /// The f show error messages.
        /// </param>
        private void OpenFileOrDirectory(string path, bool fShowErrorMessages)
        {
            // A URL and an existing directory are each handed to ExecuteProcess whole, with no
            // attempt to split off arguments.
            if (Utility.ValidURIOrURL(path))
            {
                Utility.ExecuteProcess(path, fShowErrorMessages);
            }
            else
            {
                if (Directory.Exists(path))
                {
                    Utility.ExecuteProcess(path, fShowErrorMessages);
                }
                else
                {
                    // Anything else is treated as a command line. It is split into a file name and
                    // arguments by the FirstSpace, RegEx and Executable strategies in that order,
                    // and each strategy is tried only when the launch from the one before throws.
                    try
                    {
                        string FileName = String.Empty;
                        string CommandArguments = String.Empty;
                        string FullCommand = SplitCommand(ref path, ref FileName, ref CommandArguments, Arguments.FirstSpace);

                        try
                        {
                            Utility.ExecuteProcess(FileName.Trim(), CommandArguments, fShowErrorMessages);
                        }
                        catch
                        {
                            try
                            {
                                // SplitCommand takes path by ref, so path is reset to the string
                                // the previous split returned before it is split again.
                                path = FullCommand;
                                FullCommand = SplitCommand(ref path, ref FileName, ref CommandArguments, Arguments.RegEx);
                                Utility.ExecuteProcess(FileName.Trim(), CommandArguments, fShowErrorMessages);
                            }
                            catch
                            {
                                path = FullCommand;
                                FullCommand = SplitCommand(ref path, ref FileName, ref CommandArguments, Arguments.Executable);
                                Utility.ExecuteProcess(FileName.Trim(), CommandArguments, fShowErrorMessages);
                           }
                        }
                    }
                    catch { }
                }
            }
        }

        /// <summary>
        /// Puts the search term found in the second string into the search placeholder of the link.
        /// </summary>
        /// <param name="s">The s.</param>
        /// <param name="searchText">The search text.</param>
        /// <returns></returns>
        private string EncodeSearchTerm(string s, string searchText)
        {
            string commandToRun = String.Empty;
            // commandToRun takes the text from the _RUN marker onward, marker included, not just
            // the words after it.
            int index = searchText.IndexOf(_RUN);

            // With no marker in the search text, the placeholder pattern is removed from the link
            // and the trimmed link is returned.
            if (index == -1)
                return Regex.Replace(s, _URI_ENCODE_REGEX_STRING, "", RegexOptions.IgnoreCase).Trim();
            else
                commandToRun = searchText.Substring(index).Trim();

            // The URL test is made on the link with the placeholder removed, because the raw
            // placeholder could make a real address fail the test.
            if (Utility.ValidURIOrURL(Regex.Replace(s, _URI_ENCODE_REGEX_STRING, "", RegexOptions.IgnoreCase).Trim()))
            {
                try
                {
                    // For a URL the search text is URL-encoded before it replaces the placeholder,
                    // so spaces and reserved characters survive in the query string.
                    commandToRun = HttpUtility.UrlEncode(commandToRun);
                    s = Regex.Replace(s, _URI_ENCODE_REGEX_STRING, commandToRun, RegexOptions.IgnoreCase).Trim();
                }
                catch { }
            }
            else
            {
                try
                {
                    // This check matches the two pattern constants as literal text, while the
                    // Replace below treats the first one as a regular expression.
                    if (!(s.Contains(_URI_ENCODE_REGEX_STRING) || s.Contains(_URI_ENCODE_REGEX_STRING_PLUS)))
                    {
                        // A non-URL link with no placeholder gets the marker and the unencoded
                        // search text appended. This result is not trimmed.
                        s += _RUN + commandToRun;
                    }
                    else
                    {
                        s = Regex.Replace(s, _URI_ENCODE_REGEX_STRING, commandToRun, RegexOptions.IgnoreCase).Trim();
                    }
                }
                catch { }
            }
            return s;
        }

        private bool TryOpenUncPath(string link, bool fOpenDirectory, bool fShowErrorMessages)
        {
            Utility.LogInfo("CheckNetShareComputer");
            try
            {
                // Trailing separators are trimmed so that a share typed with or without a final
                // backslash is read the same way.
                link = link.TrimEnd(Path.DirectorySeparatorChar);
                if (link.StartsWith(UniversalNamingConvention))
                {
                    // Splitting on the separator, a share such as \\srv\share gives four parts
                    // ("", "", "srv", "share"), which passes this test. A bare \\srv gives three
                    // parts and is rejected.
                    if (link.Split(Path.DirectorySeparatorChar).Length > 3)
                    {
                        try
                        {
                            // The share is connected before launching, so that Explorer can open a
                            // path that needs a session on that server.
                            ConnectToUNCPath Netshare = new ConnectToUNCPath();
                            Netshare.Connect(link);

                            Utility.ExecuteProcess(link, fShowErrorMessages);

                            if (fOpenDirectory)
                                AddStringToAutoCompleteCollection(link, link, URLType.Path, DisplayCommand.DisplayFullCommandStoreFullCommand);

                            return true;
                        }
                        catch
                        {
                            // Once the link has the form of a share, true is returned even if
                            // connecting or launching threw. Callers then stop trying other ways
                            // of opening it.
                            return true;
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                // Exceptions thrown before a share is recognised are logged, and the method
                // returns false.
                Utility.LogException("CheckNetShareComputer", ex);
            }
            return false;
        }


        /// <summary>
        /// Looks in the start menu links to see if the application exists and launches it
        /// </summary>
        /// <param name="link"></param>
        /// <param name="fShowErrorMessages"></param>
        /// <returns></returns>
        private bool TryOpenStartMenuShortcut(string link, bool fShowErrorMessages)
        {
            Utility.LogInfo(_CHECKMENULINKS);
            try
            {
                // The per-user start menu is searched first. The all-users start menu is searched
                // only when no match is found there. Both searches use the link in lower case.
                DirectoryInfo di = new DirectoryInfo(Environment.GetFolderPath(Environment.SpecialFolder.StartMenu));
                String FilenameToLaunch = GetFilenameFromDirectory(di, link.ToLower());

                if (String.IsNullOrEmpty(FilenameToLaunch))
                {
                    di = new DirectoryInfo(GetCommonStartMenuFolderPath());
                    FilenameToLaunch = GetFilenameFromDirectory(di, link.ToLower());
                }

                try
                {
                    if (!string.IsNullOrEmpty(FilenameToLaunch))
                    {
                        // The autocomplete entry keeps the typed link as its display text and the
                        // found file as the command that is run.
                        Utility.ExecuteProcess(FilenameToLaunch, fShowErrorMessages);
                        AddStringToAutoCompleteCollection(link, FilenameToLaunch, URLType.Path, DisplayCommand.DisplayFullCommandStoreFullCommand);
                        return true;
                    }
                }
                catch 
                {
                    // If launching the found file throws, its shortcut target is resolved and
                    // launched instead, and that target is stored in the autocomplete entry.
                    try
                    {
                        if (!string.IsNullOrEmpty(FilenameToLaunch))
                        {
                            FilenameToLaunch = ResolveLink.ResolveShortcut(FilenameToLaunch);

                            Utility.ExecuteProcess(FilenameToLaunch, fShowErrorMessages);
                            AddStringToAutoCompleteCollection(link, FilenameToLaunch, URLType.Path, DisplayCommand.DisplayFullCommandStoreFullCommand);
                            return true;
                        }
                    }
                    catch { }
                }
            }
            catch (Exception ex)
            {
                Utility.LogException(_CHECKMENULINKS, ex);
            }
            return false;
        }

        /// <summary>
        /// Builds a URL from the link, the given prefix and the given ending, and opens it
        /// </summary>
        /// <param name="link"></param>
        /// <param name="ending"></param>
        /// <param name="prefix"></param>
        /// <param name="fShowErrorMessages"></param>
        /// <returns></returns>
        private bool TryOpenUrl(string link, string ending, string prefix, bool fShowErrorMessages)
        {
            Utility.LogInfo(_CHECKFORURL);
            // Both ending and prefix must be non-empty. Otherwise nothing is built and the method
            // returns false.
            if (!String.IsNullOrEmpty(ending) && !String.IsNullOrEmpty(prefix))
            {
                try
                {
                    if (!link.StartsWith(_HTTP, StringComparison.OrdinalIgnoreCase) &&
                        !link.StartsWith(_WWW, StringComparison.OrdinalIgnoreCase))
                    {
                        // A link starting with neither _HTTP nor _WWW is built up. Plain text gets
                        // _HTTP and the prefix in front, so "example" becomes _HTTP + prefix +
                        // "example" + ending. A _MAILTO link gets only _HTTP in front.
                        if (!link.StartsWith(_MAILTO, StringComparison.OrdinalIgnoreCase))
                        {
                            if (link.EndsWith(ending, StringComparison.OrdinalIgnoreCase))
                            {
                                link = _HTTP + prefix + link;
                            }
                            else
                            {
                                link = _HTTP + prefix + link + ending;
                            }
                        }
                        else
                        {
                            if (link.EndsWith(ending, StringComparison.OrdinalIgnoreCase))
                            {
                                link = _HTTP + link;
                            }
                            else
                            {
                                link = _HTTP + link + ending;
                            }
                        }
                    }
                    else
                    {
                        // A link that already starts with _HTTP or _WWW only gets the ending
                        // added, and only when it does not already end with it.
                        if (!link.EndsWith(ending, StringComparison.OrdinalIgnoreCase))
                            link = link + ending;
                    }

                    if (link.EndsWith(_TRAILING_FORWARD_SLASH))
                        link = link.TrimEnd(Path.DirectorySeparatorChar);

                    // Any exception while building or launching the link makes the method return
                    // false, and no autocomplete entry is added.
                    Utility.ExecuteProcess(link, fShowErrorMessages);
                    AddStringToAutoCompleteCollection(link, link, URLType.Url, DisplayCommand.DisplayFullCommandStoreFullCommand);

                    return true;
                }
                catch
                {
                    return false;
                }
            }
            return false;
        }

        /// <summary>
        /// Sees if application exists in the user, personal folder
        /// </summary>
        /// <param name="link"></param>
        /// <param name="fShowErrorMessages"></param>
        /// <returns></returns>
        private bool TryOpenUserFolderItem(string link, bool fShowErrorMessages)
        {
            Utility.LogInfo(_CHECKUSERPROFILE);
            try
            {
                DirectoryInfo UserProfileDirectory = new DirectoryInfo(Environment.GetFolderPath(Environment.SpecialFolder.Personal));
                string FilenameToLaunch = String.Empty;

                try
                {
                    // Path.Combine returns link unchanged when link is rooted, so an absolute path
                    // that exists anywhere is launched here too, not just items in the documents
                    // folder.
                    FilenameToLaunch = Path.Combine(UserProfileDirectory.FullName, link);

                    if (Directory.Exists(FilenameToLaunch) ||
                        File.Exists(FilenameToLaunch))
                    {
                        if (!string.IsNullOrEmpty(FilenameToLaunch))
                        {
                            Utility.ExecuteProcess(FilenameToLaunch, fShowErrorMessages);
                            // Unlike the other handlers, both the display text and the stored
                            // command are the combined full path.
                            AddStringToAutoCompleteCollection(FilenameToLaunch, FilenameToLaunch, URLType.Path, DisplayCommand.DisplayFullCommandStoreFullCommand);
                            return true;
                        }

                    }
                    return false;
                }
                catch { return false; }

            }
            catch (Exception ex)
            {
                Utility.LogException(_CHECKUSERPROFILE, ex);
            }
            return false;
        }

        /// <summary>
        /// Opens a file on the desktop
        /// </summary>
        /// <param name="link"></param>
        /// <param name="fShowErrorMessages"></param>
        /// <returns></returns>
        private bool TryOpenDesktopItem(string link, bool fShowErrorMessages)
        {
            Utility.LogInfo(_OPEN_FILE_DESKTOP);
            try
            {
                string desktopPath = Environment.GetFolderPath(Environment.SpecialFolder.DesktopDirectory);

                // Environment variables are expanded first, so a link written with a %NAME%
                // variable is resolved before it is combined with the desktop path.
                link = Environment.ExpandEnvironmentVariables(link);

                string opendocFilename = Path.Combine(desktopPath, link);
                opendocFilename = opendocFilename.Replace(_UNIVERSAL_PATH_WITH_QUES, _TRAILING_FORWARD_SLASH);

                if (!File.Exists(opendocFilename))
                {
                    // A path that is not a file but is an existing directory also counts as found.
                    // If it ends with the volume separator, it is upper-cased and given a
                    // separator. For example, a typed "c:" combines to "c:" and becomes "C:\".
                    if (Directory.Exists(opendocFilename))
                    {
                        if (opendocFilename.EndsWith(Path.VolumeSeparatorChar.ToString()))
                        {
                            opendocFilename = opendocFilename.ToUpper() + Path.DirectorySeparatorChar;
                        }
                    }
                    else
                    {
                        // When the path is neither a file nor a directory on the user's desktop,
                        // the common desktop is tried. Only a file there counts as found.
                        string TMPpath = GetCommonDesktopFolderPath();
                        string file = string.Empty;
                        if (!string.IsNullOrEmpty(TMPpath))
                        {
                            file = Path.Combine(TMPpath, link);
                        }

                        if(File.Exists(file))
                        {
                            Utility.ExecuteProcess(file, fShowErrorMessages);
                            AddStringToAutoCompleteCollection(link, file, URLType.Path, DisplayCommand.DisplayFullCommandStoreFullCommand);
                            return true;
                        }
                        return false;
                    }
                }

                // The first character is upper-cased before launching. The typed link, not the
                // full path, becomes the autocomplete display text.
                opendocFilename = Utility.UppercaseFirstCharacter(opendocFilename);
                Utility.ExecuteProcess(opendocFilename, fShowErrorMessages);
                AddStringToAutoCompleteCollection(link, opendocFilename, URLType.Path, DisplayCommand.DisplayFullCommandStoreFullCommand);
                
                return true;
            }
            catch (Exception ex)
            {
                Utility.LogException(_OPEN_FILE_DESKTOP, ex);
            }
            return false;
        }

        /// <summary>
        /// Opens the bookmarked address whose name matches the link
        /// </summary>
        /// <param name="link"></param>
        /// <param name="fShowErrorMessages"></param>
        /// <returns></returns>
        private bool TryOpenBookmark(string link, bool fShowErrorMessages)
        {
            Utility.LogInfo(_OPENWEBNAMEDMAPPEDURI);

            try
            {
                // The bookmark lookup is skipped when the setting chooses history and
                // Utility.BookmarksFilesPresent returns true.
                if (Properties.Settings.Default.BookmarksAndHistoryChoice == BookmarksAndHistoryChoice.History &&
                    Utility.BookmarksFilesPresent(licenseVerification))
                {
                    return false;
                }

                // Browsers are checked in list order, and the first one whose bookmarks hold the
                // name is launched.
                foreach (Browsers.BaseBrowser Browser in browsers)
                {
                    if (Browser is BookmarkBrowser)
                    {
                        string UrlBookmark;
                        // TryGetValue leaves UrlBookmark null when the name is missing, and
                        // IsNullOrEmpty treats that as no match.
                        Browser.ItemsBookmarks.TryGetValue(link, out UrlBookmark);

                        if (string.IsNullOrEmpty(UrlBookmark))
                        {
                            // For a BookmarkBrowser, the name is tried again with every forward
                            // slash removed and then with every backslash removed. Other browsers
                            // get only the exact-name lookup.
                            Browser.ItemsBookmarks.TryGetValue(link.Replace(_TRAILING_FORWARD_SLASH, ""), out UrlBookmark);
                        }

                        if (string.IsNullOrEmpty(UrlBookmark))
                        {
                            Browser.ItemsBookmarks.TryGetValue(link.Replace(_TRAILING_BACK_SLASH, ""), out UrlBookmark);
                        }

                        try
                        {
                            if (!string.IsNullOrEmpty(UrlBookmark))
                            {
                                Utility.ExecuteProcess(UrlBookmark, fShowErrorMessages);
                                AddStringToAutoCompleteCollection(link, UrlBookmark, URLType.Path, DisplayCommand.DisplayFullCommandStoreFullCommand);
                                return true;
                            }
                        }
                        catch { }
                    }
                    else
                    {
                        string UrlBookmark;
                        Browser.ItemsBookmarks.TryGetValue(link, out UrlBookmark);

                        try
                        {
                            if (!string.IsNullOrEmpty(UrlBookmark))
                            {
                                Utility.ExecuteProcess(UrlBookmark, fShowErrorMessages);
                                AddStringToAutoCompleteCollection(link, UrlBookmark, URLType.Path, DisplayCommand.DisplayFullCommandStoreFullCommand);
                                return true;
                            }
                        }
                        catch { }
                    }
                }
            }
            catch (Exception ex)
            {
                Utility.LogException(_OPENWEBNAMEDMAPPEDURI, ex);
            }
            return false;
        }

        /// <summary>
        /// Opens a search address looked up for the text before the search term
        /// </summary>
        /// <param name="link"></param>
        /// <param name="fShowErrorMessages"></param>
        /// <returns></returns>
        private bool TryOpenSearch(string link, bool fShowErrorMessages)
        {
            Utility.LogInfo(_OPEN_NAMEDMAPPEDURI);

            // returnValue starts true and is set false only by a missing marker or a failed
            // launch. An exception logged by the outer catch leaves it true.
            bool returnValue = true;

            try
            {
                string keyword = String.Empty;
                string searchTerm = String.Empty;

                int index = link.IndexOf(_RUN);
                if (index == -1)
                {
                    return false;
                }

                // For input of the form keyword, marker, term, the text before the marker is the
                // registry keyword. The search term keeps the marker at its start, just as in
                // EncodeSearchTerm.
                keyword = link.Substring(0, index).Trim();
                searchTerm = link.Substring(index).Trim();

                string searchCommand = String.Empty;
                // TryGetRegistryPath fills searchCommand by ref, and its return value is not
                // checked.
                TryGetRegistryPath(keyword, ref searchCommand);

                try
                {
                    // The term is URL-encoded and then put in place of every match of the
                    // placeholder pattern. The final address is recorded as a URL entry.
                    searchTerm = HttpUtility.UrlEncode(searchTerm);
                    searchCommand = Regex.Replace(searchCommand, _URI_ENCODE_REGEX_STRING, searchTerm, RegexOptions.IgnoreCase);
                    Utility.ExecuteProcess(searchCommand, fShowErrorMessages);
                    AddStringToAutoCompleteCollection(searchCommand, searchCommand, URLType.Url, DisplayCommand.DisplayFullCommandStoreFullCommand);
                    returnValue = true;
                }
                catch
                {
                    returnValue = false;
                }
            }
            catch(Exception ex)
            {
                Utility.LogException(_OPEN_NAMEDMAPPEDURI, ex);
            }
            return returnValue;
        }
    }
}
