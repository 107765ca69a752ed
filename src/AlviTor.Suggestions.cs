namespace AlviTor
{
    using System;
    using System.Collections.Generic;
    using System.ComponentModel;
    using System.IO;
    using System.Linq;
    using System.Windows.Forms;
    using App.Browsers;
    using ComponentFactory.Krypton.Toolkit;
    using Microsoft.Win32;
    using global::AlviTor.Browsers;
    using global::AlviTor.Properties;

    public partial class AlviTor
    {
        /// <summary>
        /// All listed items; null while the list is being filled.
        /// </summary>
        private List<KryptonListItem> listItems;

        private HashSet<KryptonListItem> shownItems = new HashSet<KryptonListItem>();

        private int historyCount;

        /// <summary>
        /// Fills the list (on the populate worker) with the band's history and the collected items, and when asked
        /// fetches the favicons of the web items and fills it again with them.
        /// </summary>
        private void PopulateComboBoxIfNeeded(DoWorkEventArgs e, bool callPopulateAgainAfterGettingIcons)
        {
            List<string> items = this.IsHandleCreated ? this.CollectAutoCompleteItems(string.Empty) : null;
            if (items == null)
            {
                e.Cancel = true;
                return;
            }

            List<string> history = (List<string>)this.Invoke(new Func<List<string>>(() => this.caseInsensitiveMap.Keys.ToList()));
            this.historyCount = history.Count;
            items = Utility.RemoveDuplicates(history.Concat(items).ToList()).ToList();
            this.Invoke(new MethodInvoker(delegate
            {
                this.listItems = null;
                this.kryptonComboBoxAddressBar.Items.Clear();
            }));
            foreach (string item in items)
            {
                this.Invoke(new MethodInvoker(new AddressSuggestion { url = item, Owner = this }.AddComboItem));
            }

            this.Invoke(new MethodInvoker(delegate
            {
                this.listItems = this.kryptonComboBoxAddressBar.Items.Cast<KryptonListItem>().ToList();
                this.UpdateDropDownItems(false);
            }));
            if (callPopulateAgainAfterGettingIcons)
            {
                this.PreloadFavIcons(items.FindAll(Utility.IsUri));
                this.PopulateComboBoxIfNeeded(e, false);
            }
        }

        /// <summary>
        /// Shows the listed items that contain the text of the address bar, unless the text is the chosen item's;
        /// the next choice shows its icon.
        /// </summary>
        private void UpdateDropDownItems(bool select)
        {
            ComboBox comboBox = this.kryptonComboBoxAddressBar.ComboBox;
            string text = comboBox.Text;
            this.kryptonComboBoxAddressBar.SelectedValueChanged -= this.OnSelectedValueChangedOnce;
            this.kryptonComboBoxAddressBar.SelectedValueChanged += this.OnSelectedValueChangedOnce;
            if (this.listItems == null || (comboBox.SelectedItem != null && comboBox.SelectedItem.ToString() == text))
            {
                return;
            }

            //Items taken out of the shown list (Delete) leave the list.
            HashSet<object> left = new HashSet<object>(comboBox.Items.Cast<object>());
            this.listItems.RemoveAll(item => this.shownItems.Contains(item) && !left.Contains(item));
            List<KryptonListItem> matching = this.listItems.FindAll(item => item.ShortText.IndexOf(text, StringComparison.OrdinalIgnoreCase) >= 0);
            this.shownItems = new HashSet<KryptonListItem>(matching);
            comboBox.BeginUpdate();
            comboBox.Items.Clear();
            comboBox.Items.AddRange(matching.ToArray());
            comboBox.EndUpdate();
            this.SelectMatchingItem(select, text);
        }

        /// <summary>
        /// Whether the band's history grew or a browser's profile changed (that browser is read again).
        /// </summary>
        private bool IsARefreshNeeded()
        {
            if (this.populateWorker.IsBusy)
            {
                return false;
            }

            bool refresh = this.caseInsensitiveMap.Count != this.historyCount;
            foreach (BaseBrowser browser in this.browsers)
            {
                if (browser.ItemsNeedUpdated)
                {
                    browser.Populate();
                    refresh = true;
                }
            }

            return refresh;
        }

        private void SetupBaseBrowsers()
        {
            this.browsers = new List<BaseBrowser> { new FirefoxBrowser(), new BookmarkBrowser() };
        }

        /// <summary>
        /// The local path of a file address, without its file name unless it is kept.
        /// </summary>
        private string PathShortener(string path, bool keepFileName)
        {
            path = Utility.IsURL(path) ? Utility.ConvertURLToFile(path) : path;
            return keepFileName ? path : Path.GetDirectoryName(path.TrimEnd(Path.DirectorySeparatorChar)) ?? path;
        }

        /// <summary>
        /// The folder of the key from the registry's Shell Folders (Windows), else the matching special folder.
        /// </summary>
        private string GetShellFolderPath(string key)
        {
            using (RegistryKey shellFolders = Registry.CurrentUser.OpenSubKey(@"Software\Microsoft\Windows\CurrentVersion\Explorer\Shell Folders"))
            {
                string path = shellFolders == null ? null : shellFolders.GetValue(key) as string;
                Environment.SpecialFolder folder;
                if (string.IsNullOrEmpty(path) && Enum.TryParse(key.Replace(" ", string.Empty), out folder))
                {
                    path = Environment.GetFolderPath(folder);
                }

                return string.IsNullOrEmpty(path) ? Resources.ShellFolderNotFound : path;
            }
        }
    }
}
