namespace AlviTor
{
    using System;
    using System.Windows.Forms;
    using App.Browsers;
    using global::AlviTor.Properties;

    public partial class AlviTor
    {
        /// <summary>
        /// Does the job of a context menu item, chosen by its <see cref="MainContextMenu"/> tag.
        /// </summary>
        private void SmallContextMenuItem_Click(object sender, EventArgs e)
        {
            MainContextMenu choice = (MainContextMenu)(sender is ToolStripItem ? ((ToolStripItem)sender).Tag : ((MenuItem)sender).Tag);
            try
            {
                switch (choice)
                {
                    case MainContextMenu.ProTrialExpired:
                        MessageDialog.Show(StringTable.GetString(815), StringTable.GetString(1223));
                        break;
                    case MainContextMenu.StartProTrial:
                    case MainContextMenu.Activate:
                    case MainContextMenu.Upgrade:
                        string answer = this.licenseVerification.Request(choice.ToString());
                        MessageDialog.Show(answer + Environment.NewLine + "The licence stays " + this.licenseVerification.LicenseStatus() + ".", StringTable.GetString(10770), MessageBoxButtons.OK, MessageBoxIcon.Information);
                        if (choice == MainContextMenu.Upgrade)
                        {
                            Utility.OpenWebpage(Settings.Default.PurchaseAddress);
                        }

                        break;
                    case MainContextMenu.Update:
                        Utility.CheckForUpdates(false);
                        break;
                    case MainContextMenu.Options:
                        this.ShowConfigurationForm(false, false);
                        break;
                    case MainContextMenu.Hotkey:
                        Settings.Default.EnableGlobalShortcutKey = !Settings.Default.EnableGlobalShortcutKey;
                        Settings.Default.Save();
                        this.RegisterHotKey();
                        this.UpdateContextMenu();
                        break;
                    case MainContextMenu.RefreshHistory:
                        this.PopulateComboBoxWithTypedUrls(true, true);
                        break;
                }
            }
            catch (Exception ex)
            {
                Utility.LogException("Context menu item " + choice, ex);
            }
        }

        /// <summary>
        /// Sets the global hotkey from the settings, or drops it when it is turned off.
        /// </summary>
        private void RegisterHotKey()
        {
            this.systemHotkey.Shortcut = Settings.Default.EnableGlobalShortcutKey ? Settings.Default.GlobalShortcutKey : Shortcut.None;
        }

        /// <summary>
        /// Puts the focus into the address bar and opens its suggestion list.
        /// </summary>
        private void OnGlobalHotkeyPressed(object sender, EventArgs e)
        {
            this.HistoryListOpenedFromGlobalHotkey = true;
            this.RaiseKeyPressed();
            this.kryptonComboBoxAddressBar.DroppedDown = true;
        }
    }
}
