namespace AlviTor
{
    using System;
    using System.Collections.Generic;
    using System.ComponentModel;
    using System.Diagnostics;
    using System.IO;
    using System.Linq;
    using System.Runtime.InteropServices;
    using System.Text.RegularExpressions;
    using System.Windows.Forms;
    using Microsoft.Win32;
    using ShellLib;

    internal static partial class Utility
    {
        internal static void ExecuteProcess(string path, bool showErrors)
        {
            ExecuteProcess(path, string.Empty, showErrors);
        }

        /// <summary>
        /// Starts the file, folder, address or program through the shell, with the verb. Under Mono a program (also
        /// one next to the address bar) is started itself, and anything else that exists or is an address is handed
        /// to xdg-open. Fails as Windows does when there is no such target.
        /// </summary>
        internal static void ExecuteProcess(string file, string arguments, bool showErrors, string verb = null)
        {
            bool windows = Environment.OSVersion.Platform == PlatformID.Win32NT;
            LogInfo("Starting " + file + " " + arguments);
            try
            {
                string local = windows ? file : Path.Combine(GetCurrentExecutableDirectory(), file);
                try
                {
                    Process.Start(new ProcessStartInfo(File.Exists(local) ? local : file, arguments) { UseShellExecute = windows, Verb = verb });
                }
                catch (Win32Exception) when (!windows && (File.Exists(file) || Directory.Exists(file) || file.StartsWith("//") ||
                    file.StartsWith("www.", StringComparison.OrdinalIgnoreCase) || (Uri.TryCreate(file, UriKind.Absolute, out Uri uri) && !uri.IsFile)))
                {
                    string target = (file.StartsWith("//") ? "smb:" : file.StartsWith("www.", StringComparison.OrdinalIgnoreCase) ? "http://" : string.Empty) + file;
                    LogInfo("Opening " + target + " with xdg-open");
                    Process.Start(new ProcessStartInfo("xdg-open", "\"" + target.Replace("\\", "\\\\").Replace("\"", "\\\"") + "\"") { UseShellExecute = false });
                }
            }
            catch (Exception ex)
            {
                LogException("Unable to start " + file, ex);
                if (showErrors)
                {
                    MessageDialog.Show(ex.Message, file, MessageBoxButtons.OK, MessageBoxIcon.Error);
                }

                throw;
            }
        }

        internal static void ExecuteFile(string path, bool newWindow)
        {
            ExecuteFile(path, string.Empty, newWindow);
        }

        /// <summary>
        /// Opens the file, folder or program; with newWindow a folder opens in a separate Explorer.
        /// </summary>
        internal static void ExecuteFile(string file, string arguments, bool newWindow)
        {
            if (newWindow && Directory.Exists(file))
            {
                arguments = "/separate,\"" + file + "\"";
                file = "explorer.exe";
            }

            ExecuteProcess(file, arguments, false);
        }

        internal static void OpenWebpage(string url)
        {
            ExecuteProcess(url, false);
        }

        /// <summary>
        /// Brings the default browser's windows to the front (Windows; an X11 window manager raises a new window itself).
        /// </summary>
        internal static void RaiseBrowser()
        {
            if (Environment.OSVersion.Platform == PlatformID.Win32NT)
            {
                foreach (Process browser in Process.GetProcessesByName(Path.GetFileNameWithoutExtension(GetDefaultBrowserPath())))
                {
                    SetForegroundWindow(browser.MainWindowHandle);
                }
            }
        }

        internal static DefaultBrowser GetDefaultBrowser()
        {
            string name = Path.GetFileNameWithoutExtension(GetDefaultBrowserPath()).ToLower();
            return name.Contains("firefox") ? DefaultBrowser.Firefox : name.Contains("chrom") ? DefaultBrowser.GoogleChrome :
                name == "iexplore" ? DefaultBrowser.InternetExplorer : name.Contains("opera") ? DefaultBrowser.Opera : DefaultBrowser.None;
        }

        /// <summary>
        /// The default browser's program: from the web address handler's command in the registry, else the BROWSER variable.
        /// </summary>
        internal static string GetDefaultBrowserPath()
        {
            string command;
            using (RegistryKey key = Registry.ClassesRoot.OpenSubKey(@"http\shell\open\command"))
            {
                command = key?.GetValue(string.Empty) as string ?? Environment.GetEnvironmentVariable("BROWSER") ?? string.Empty;
            }

            Match match = GetExecutableRegex().Match(command);
            return (match.Success ? match.Value : command.Split(' ')[0]).Trim('"');
        }

        /// <summary>
        /// The folder of a known folder name: program files, program data, downloads, system32, public documents and
        /// pictures, else the user's own.
        /// </summary>
        internal static ShellItem GetShellItem(string name)
        {
            switch (name)
            {
                case "program files":
                case "programfiles":
                    return new ShellItem(Environment.GetFolderPath(Environment.SpecialFolder.ProgramFiles));
                case "program data":
                case "programdata":
                    return new ShellItem(Environment.GetFolderPath(Environment.SpecialFolder.CommonApplicationData));
                case "downloads":
                    return new ShellItem(Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.UserProfile), "Downloads"));
                case "system32":
                    return new ShellItem(Environment.SystemDirectory);
                case "public documents":
                    return new ShellItem(Environment.GetFolderPath(Environment.SpecialFolder.CommonDocuments));
                case "public pictures":
                    return new ShellItem(Path.GetDirectoryName(Environment.GetFolderPath(Environment.SpecialFolder.CommonPictures)));
                default:
                    return new ShellItem(Environment.GetFolderPath(Environment.SpecialFolder.UserProfile));
            }
        }

        /// <summary>
        /// The history file: a line (type, shown text, address) for each text opened.
        /// </summary>
        internal static string HistoryFile
        {
            get { return Path.Combine(GetUserDataDirectory(), "history.txt"); }
        }

        /// <summary>
        /// The entries of the history file (type, shown text, address), oldest first.
        /// </summary>
        internal static IEnumerable<string[]> ReadHistory()
        {
            return (File.Exists(HistoryFile) ? File.ReadAllLines(HistoryFile) : new string[0]).Select(line => line.Split('\t')).Where(entry => entry.Length == 3);
        }

        /// <summary>
        /// The address last opened under the shown text, from the history file; null when there is none.
        /// </summary>
        internal static ShellItem GetHistory(string name)
        {
            string[] entry = ReadHistory().LastOrDefault(parts => string.Equals(parts[1], name, StringComparison.InvariantCultureIgnoreCase));
            return entry == null ? null : new ShellItem(entry[2]);
        }

        [DllImport("user32.dll")]
        private static extern bool SetForegroundWindow(IntPtr window);
    }
}
