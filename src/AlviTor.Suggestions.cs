namespace AlviTor
{
    using System.ComponentModel;

    public partial class AlviTor
    {
        // PENDING (issue 4): filling the drop-down.
        private void PopulateComboBoxifNeeded(DoWorkEventArgs e, bool callPopulateAgainAfterGettingIcons)
        {
        }

        private void UpdateDropDownItems(bool select)
        {
        }

        private bool IsARefreshNeeded()
        {
            return false;
        }

        private void SetupBaseBrowsers()
        {
        }

        private string PathShortener(string path, bool keepFileName)
        {
            return path;
        }

        private string GetShellFolderPath(string key)
        {
            return string.Empty;
        }
    }
}
