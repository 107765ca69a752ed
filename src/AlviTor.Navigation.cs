namespace AlviTor
{
    using System;
    using System.IO;
    using System.Linq;
    using System.Text.RegularExpressions;
    using System.Threading;
    using System.Web;
    using System.Windows.Forms;
    using ComponentFactory.Krypton.Toolkit;
    using Microsoft.Win32;

    public partial class AlviTor
    {
        /// <summary>
        /// Opens the address bar's text: each way of opening is tried in turn up to the first that takes it;
        /// a text that none takes goes to the not-found prompt on a worker thread.
        /// </summary>
        private void LinkListItem(object sender, EventArgs e)
        {
            string text = this.kryptonComboBoxAddressBar.Text.Trim();
            if (string.IsNullOrEmpty(text))
            {
                return;
            }

            bool newWindow = Properties.Settings.Default.OnLinkExecutionAlwaysRunOnOtherExplorerDotExe;
            string links = string.Empty;
            int space = text.IndexOf(_RUN);
            string searchTerm = space > 0 && TryGetRegistryPath(text.Substring(0, space), ref links) && ("" + links).Contains(";") ? text : string.Empty;
            links = searchTerm.Length > 0 ? links : text;
            int dot = text.IndexOf('.') < text.LastIndexOf('.') ? text.IndexOf('.') + 1 : 0;

            if (links.Contains(";") && this.HandleCommandLine(links, searchTerm, false))
            {
                this.AddStringToAutoCompleteCollection(text, links, URLType.Url, DisplayCommand.DisplayFullCommandStoreFullCommand);
            }
            else if (!(this.TryNavigateKnownFolder(text, newWindow) ||
                (Regex.IsMatch(text, "^(explorer|windows #|winspector #)", RegexOptions.IgnoreCase) && this.TryProcessCommand(text, null, null, newWindow)) ||
                this.TryOpenUncPath(text, true, false) ||
                this.TryOpenSearch(text, false) ||
                this.TryOpenPath(text, newWindow) ||
                this.TryOpenBookmark(text, false) ||
                this.TryOpenDesktopItem(text, false) ||
                this.TryOpenUserFolderItem(text, false) ||
                this.TryOpenStartMenuShortcut(text, false) ||
                (Regex.IsMatch(text, @"^[\w-]+(\.[\w-]+)*\.[a-z]{2,}$", RegexOptions.IgnoreCase) &&
                    this.TryOpenUrl(text.Substring(dot), text.Substring(text.LastIndexOf('.')), dot > 0 ? text.Substring(0, dot) : _WWW, false))))
            {
                Thread thread = new Thread(new NavigateWithPrompt { urlToLoad = text, Owner = this }.ShowPromptAndNavigate) { IsBackground = true };
                thread.SetApartmentState(ApartmentState.STA);
                thread.Start();
            }
        }

        /// <summary>
        /// Opens the address bar's text through explorer.exe or the shell; "runas" asks first and runs it as administrator.
        /// </summary>
        private void LinkListItem(string verb, bool alwaysRunOnOtherExplorer)
        {
            string text = this.kryptonComboBoxAddressBar.Text.Trim();
            if (text.Length == 0)
            {
                return;
            }
            else if (verb == "runas")
            {
                if (MessageDialog.Show("Run \"" + text + "\" as administrator?", "Run as Administrator", MessageBoxButtons.YesNo, MessageBoxIcon.Question) == DialogResult.Yes)
                {
                    this.LinkListItem(string.Empty, string.Empty, true);
                }

                return;
            }

            try
            {
                if (verb == "explorer.exe")
                {
                    Utility.ExecuteProcess(verb, (alwaysRunOnOtherExplorer ? "/separate," : string.Empty) + "\"" + text + "\"", false);
                }
                else
                {
                    Utility.ExecuteFile(text, alwaysRunOnOtherExplorer);
                }

                this.AddStringToAutoCompleteCollection(text, text, URLType.Path, DisplayCommand.DisplayFullCommandStoreFullCommand);
            }
            catch (Exception ex)
            {
                Utility.LogException(verb, ex);
            }
        }

        /// <summary>
        /// Runs the address bar's text, a program and its arguments, with the verb and the extra arguments, or as administrator.
        /// </summary>
        private void LinkListItem(string verb, string arguments, bool runAsAdmin)
        {
            string text = this.kryptonComboBoxAddressBar.Text.Trim();
            string program = string.Empty;
            string programArguments = string.Empty;
            this.SplitCommand(ref text, ref program, ref programArguments, Arguments.Executable);
            try
            {
                Utility.ExecuteProcess(program, (programArguments + " " + arguments).Trim(), false, runAsAdmin ? "runas" : verb);
                this.AddStringToAutoCompleteCollection(text, text, URLType.Path, DisplayCommand.DisplayFullCommandStoreFullCommand);
            }
            catch (Exception ex)
            {
                Utility.LogException(verb, ex);
            }
        }

        /// <summary>
        /// Shows the path in the address bar, with its icon.
        /// </summary>
        private void NavigateTo(string path)
        {
            this.kryptonComboBoxAddressBar.Text = path;
            this.clearButtonSpec.Image = this.GetPathIcon(path, false);
        }

        /// <summary>
        /// Opens an existing folder in Explorer and records it under the name typed.
        /// </summary>
        private bool OpenFolder(string path, string name, bool newWindow)
        {
            return Directory.Exists(path) && this.OpenVirtualFolder(path, name, newWindow);
        }

        /// <summary>
        /// Opens a folder or shell folder ("::{CLSID}", "shell:name") in Explorer and records it under the name typed.
        /// </summary>
        private bool OpenVirtualFolder(string clsid, string name, bool newWindow)
        {
            try
            {
                Utility.ExecuteProcess("explorer.exe", (newWindow ? "/separate," : string.Empty) + "\"" + clsid + "\"", false);
                this.AddStringToAutoCompleteCollection(name, clsid, URLType.Path, DisplayCommand.DisplayFullCommandStoreFullCommand);
                return true;
            }
            catch (Exception ex)
            {
                Utility.LogException(clsid, ex);
                return false;
            }
        }

        /// <summary>
        /// The name the shell shows for a "::{CLSID}" folder, from the registry; the text itself where none is kept.
        /// </summary>
        private string GetShellDisplayName(string path)
        {
            using (RegistryKey key = Registry.ClassesRoot.OpenSubKey(@"CLSID\" + path.TrimStart(':')))
            {
                return key?.GetValue(string.Empty) as string ?? path;
            }
        }

        /// <summary>
        /// Removes Explorer's switches (/e, /n, /root, /select, /separate) and quotes; the command gets the text as given.
        /// </summary>
        private string RemoveOddFlags(string path, ref string command)
        {
            command = path;
            return Regex.Replace(path, @"^(\s*/(e|n|root|select|separate),)*", string.Empty, RegexOptions.IgnoreCase).Trim().Trim('"');
        }

        /// <summary>
        /// Splits a command into the program and its arguments: at the first space, by the program pattern, or at
        /// the longest start that names an existing file. Returns the command.
        /// </summary>
        private string SplitCommand(ref string path, ref string executable, ref string arguments, Arguments splitBy)
        {
            string command = path.Trim();
            int index = command.IndexOf(' ');
            if (splitBy == Arguments.RegEx)
            {
                Match match = Utility.GetExecutableRegex().Match(command);
                index = match.Success ? match.Length : -1;
            }
            else if (splitBy == Arguments.Executable)
            {
                for (index = command.Length; index > 0 && !File.Exists(command.Substring(0, index).Trim('"')); index = command.LastIndexOf(' ', index - 1))
                {
                }
            }

            executable = index > 0 ? command.Substring(0, index).Trim('"') : command;
            arguments = index > 0 ? command.Substring(index).Trim() : string.Empty;
            return path;
        }

        /// <summary>
        /// The first file under the folder whose name, with or without its extension, is the given name.
        /// </summary>
        private string GetFilenameFromDirectory(DirectoryInfo directory, string name)
        {
            FileInfo file = directory.GetFiles("*", SearchOption.AllDirectories).FirstOrDefault(f => f.Name.ToLower() == name || Path.GetFileNameWithoutExtension(f.Name).ToLower() == name);
            return file == null ? string.Empty : file.FullName;
        }

        /// <summary>
        /// The Everything search address (setting EverythingSearchAddress) for the text, which the display gets.
        /// </summary>
        private static string BuildEverythingSearch(string text, ref string display)
        {
            display = text;
            return Properties.Settings.Default.EverythingSearchAddress.Replace(_URI_ENCODE_REGEX_STRING, HttpUtility.UrlEncode(text));
        }

        /// <summary>
        /// Records an opened text in the history file, then lists it (on the band's thread).
        /// </summary>
        private void AddStringToAutoCompleteCollection(string display, string stored, URLType type, DisplayCommand displayCommand)
        {
            string key = displayCommand == DisplayCommand.DisplayShortCommandStoreShortCommand || displayCommand == DisplayCommand.DisplayOverwriteCommandStoreSearchCommand ? stored : display;
            string value = displayCommand == DisplayCommand.DisplayLongCommandStoreLongCommand ? display : stored;
            if (string.IsNullOrEmpty(key))
            {
                return;
            }

            lock (this.caseInsensitiveMap)
            {
                File.AppendAllText(Utility.HistoryFile, type + "\t" + key + "\t" + value + Environment.NewLine);
            }

            this.Invoke(new MethodInvoker(this.SetupAutoCompleteCollection));
        }

        /// <summary>
        /// Loads the history file into the suggestions: the map of shown text to address, and the drop-down.
        /// </summary>
        private void SetupAutoCompleteCollection()
        {
            lock (this.caseInsensitiveMap)
            {
                foreach (string[] entry in Utility.ReadHistory())
                {
                    this.caseInsensitiveMap[entry[1]] = entry[2];
                    if (!this.kryptonComboBoxAddressBar.Items.OfType<KryptonListItem>().Any(item => string.Equals(item.ShortText, entry[1], StringComparison.InvariantCultureIgnoreCase)))
                    {
                        new AddressSuggestion { url = entry[1], Owner = this }.AddComboItem();
                    }
                }
            }
        }

        /// <summary>
        /// The text in the language of the user interface: the address bar ships in English only, so the text itself.
        /// </summary>
        private string Localize(string text)
        {
            return text;
        }
    }
}
