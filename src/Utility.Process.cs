namespace AlviTor
{
    using System;
    using ShellLib;

    internal static partial class Utility
    {
        internal static void ExecuteProcess(string path, bool showErrors)
        {
            throw new NotImplementedException();
        }

        internal static void ExecuteProcess(string file, string arguments, bool showErrors)
        {
            throw new NotImplementedException();
        }

        internal static void ExecuteFile(string path, bool newWindow)
        {
            throw new NotImplementedException();
        }

        internal static void ExecuteFile(string file, string arguments, bool newWindow)
        {
            throw new NotImplementedException();
        }

        internal static void OpenWebpage(string url)
        {
            throw new NotImplementedException();
        }

        internal static void RaiseBrowser()
        {
        }

        internal static DefaultBrowser GetDefaultBrowser()
        {
            return DefaultBrowser.None;
        }

        internal static string GetDefaultBrowserPath()
        {
            throw new NotImplementedException();
        }

        internal static ShellItem GetShellItem(string name)
        {
            throw new NotImplementedException();
        }

        internal static ShellItem GetHistory(string name)
        {
            throw new NotImplementedException();
        }
    }
}
