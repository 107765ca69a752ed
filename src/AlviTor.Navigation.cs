namespace AlviTor
{
    using System;
    using System.IO;

    public partial class AlviTor
    {
        // PENDING (issue 3): the dispatcher and the members it calls.
        private void LinkListItem(object sender, EventArgs e)
        {
        }

        private void LinkListItem(string verb, bool alwaysRunOnOtherExplorer)
        {
        }

        private void LinkListItem(string verb, string arguments, bool runAsAdmin)
        {
        }

        private void NavigateTo(string path)
        {
        }

        private bool OpenFolder(string path, string name, bool newWindow)
        {
            return false;
        }

        private bool OpenVirtualFolder(string clsid, string name, bool newWindow)
        {
            return false;
        }

        private string GetShellDisplayName(string path)
        {
            return string.Empty;
        }

        private string RemoveOddFlags(string path, ref string command)
        {
            return path;
        }

        private string SplitCommand(ref string path, ref string executable, ref string arguments, Arguments splitBy)
        {
            return path;
        }

        private string GetFilenameFromDirectory(DirectoryInfo directory, string name)
        {
            return string.Empty;
        }

        private static string BuildEverythingSearch(string text, ref string display)
        {
            return text;
        }

        private void AddStringToAutoCompleteCollection(string display, string stored, URLType type, DisplayCommand displayCommand)
        {
        }

        private void SetupAutoCompleteCollection()
        {
        }

        private string Localize(string text)
        {
            return text;
        }
    }
}
