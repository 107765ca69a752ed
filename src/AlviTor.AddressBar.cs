/*
 * Drives a Krypton combo box used as an address bar: it turns key presses into calls to
 * LinkListItem, opens and refreshes the drop-down list, deletes entries, and turns a few typed
 * folder words into real paths. It also shows the settings dialog, decides when an update check is
 * due, and starts the background fill of the typed-URL list. The handlers share the fields
 * firstRunChecked, isBusy, lastDropDownTime and HistoryListOpenedFromGlobalHotkey. Closing the
 * settings dialog reloads every dependent setting, including a forced repopulation that is handed
 * to populateWorker.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Text;
using System.Windows.Forms;
using App.Browsers;
using ComponentFactory.Krypton.Toolkit;
using AlviTor.Browsers;
using AlviTor.Licensing;

namespace AlviTor
{
    public partial class AlviTor
    {
        #region Public Methods

        private static string GetCommonDesktopFolderPath()
        {
            // SHGetSpecialFolderPath writes the path into this buffer; if the call fails without
            // throwing, the buffer stays empty and an empty string is returned.
            var sb = new StringBuilder(256);
            // Errors from the native call, such as a missing entry point, are turned into an empty
            // string instead of being passed to the caller.
            try
            {
                SHGetSpecialFolderPath(IntPtr.Zero, sb, CsidlCommonDesktopDirectory, false);
            }
            catch
            {
                return string.Empty;
            }

            return sb.ToString();
        }

        private static string GetCommonStartMenuFolderPath()
        {
            // Same pattern as the desktop lookup, but for the all-users Start Menu folder.
            var sb = new StringBuilder(256);
            try
            {
                SHGetSpecialFolderPath(IntPtr.Zero, sb, CsidlCommonStartMenu, false);
            }
            catch
            {
                return string.Empty;
            }

            return sb.ToString();
        }
        
        private void OnOptionsButtonClick(object sender, EventArgs e)
        {
            ShowConfigurationForm(false, false);
        }

        private void ShowConfigurationForm(bool askRunAsAdmin, bool showInvalidLinkQuestion)
        {
            try
            {
                // The license state is captured before the dialog opens, so it can be compared
                // with the state after the user closes it.
                var licenseDisabled = (licenseVerification.LicenseStatus() != LicenseVerification.LicenseType.Valid);

                var configurationForm = new ConfigurationForm(this, kryptonPalette.GetContentLongTextFont(PaletteContentStyle.HeaderSecondary, PaletteState.Tracking), licenseVerification, browsers, askRunAsAdmin, showInvalidLinkQuestion);
                // FormClosed fires while the modal dialog is closing, before ShowDialog returns,
                // so all settings are reloaded before the license check below runs.
                configurationForm.FormClosed += new FormClosedEventHandler(this.OnConfigurationFormClosed);
                RaiseKeyPressed();
                configurationForm.ShowDialog();
                // ShowDialog does not dispose the form when it closes, so it is disposed here.
                configurationForm.Dispose();

                if (licenseDisabled)
                {
                    // The address bar is cleared only if the license changed from not valid to
                    // valid during this dialog and the bar still holds the disabled placeholder
                    // text, compared without regard to case.
                    if (licenseVerification.LicenseStatus() == LicenseVerification.LicenseType.Valid && string.Compare(kryptonComboBoxAddressBar.Text, "*** Disabled ***", StringComparison.OrdinalIgnoreCase) == 0)
                    {
                        kryptonComboBoxAddressBar.Text = string.Empty;
                    }
                }

                // Focus is set on the Krypton wrapper and then on its inner ComboBox, so that the
                // editable box itself receives the keyboard input.
                kryptonComboBoxAddressBar.Focus();
                kryptonComboBoxAddressBar.ComboBox.Focus();
            }
            catch (Exception ex)
            {
                MessageDialog.Show("Exception settings form:" + ex.ToString());
            }
        }

        private void OnConfigurationFormClosed(object sender, FormClosedEventArgs e)
        {
            // Reloads every feature that depends on settings. The typed-URL list is forced to
            // refresh even when it already has items.
            ApplyUpdateCheckSetting();
            SetupBaseBrowsers();
            PopulateComboBoxWithTypedUrls(true, true);
            LoadKeywords();
            RegisterHotKey();
            LoadCustomButtonImages();
            UpdateContextMenu();
        }

        #region Events

        private void OnGoButtonClick(object sender, EventArgs e)
        {
            Utility.LogInfo("Displaying settings with shift key");
            LinkListItem(null, null);
        }

        private void HandleAddressBarEnterKey(object sender, KeyEventArgs e)
        {
            // Modifiers are compared for exact equality, so Ctrl+Shift+Enter never reaches the
            // Ctrl-only or Shift-only branches, whatever order the branches are in.
            if (e.KeyCode == Keys.Return && (e.Modifiers == (Keys.Shift | Keys.Control)))
            {
                // When the setting is off, "runas" is passed together with the other-explorer
                // option. When it is on, LinkListItem is called with empty strings and the extra
                // true flag.
                if (!Properties.Settings.Default.EnabledRunAsAdministrator)
                {
                    Utility.LogInfo("Running as admin, asking the choice from the user because the setting is disabled");
                    LinkListItem("runas", Properties.Settings.Default.OnLinkExecutionAlwaysRunOnOtherExplorerDotExe);
                }
                else
                {
                    Utility.LogInfo("Running as admin");
                    LinkListItem("", "", true);
                }
            }
            else if (e.KeyCode == Keys.Return && e.Modifiers == Keys.Control)
            {
                Utility.LogInfo("Running the link (ctrl + enter)");
                LinkListItem("explorer.exe", Properties.Settings.Default.OnLinkExecutionAlwaysRunOnOtherExplorerDotExe);
            }
            else if (e.KeyCode == Keys.Return && e.Modifiers == Keys.Shift)
            {
                Utility.LogInfo("Running the link (shift + enter)");
                LinkListItem("ShellExecute", Properties.Settings.Default.OnLinkExecutionAlwaysRunOnOtherExplorerDotExe);
            }
        }

        private void ShowDropDownAndFocus()
        {
            // The list is closed first and its items rebuilt, so the reopened list shows current
            // data.
            kryptonComboBoxAddressBar.DroppedDown = false;
            UpdateDropDownItems(true);

            kryptonComboBoxAddressBar.Focus();
            kryptonComboBoxAddressBar.ComboBox.Focus();
            kryptonComboBoxAddressBar.Text = string.Empty;
            // The short pause comes before F4, the standard key that toggles a Windows combo box
            // drop-down, is sent to the focused box. SendWait blocks until the key has been
            // processed.
            System.Threading.Thread.Sleep(100);
            SendKeys.SendWait("{F4}");
        }

        private void HandleDropDownHotkey(object sender, EventArgs e)
        {
            // A flag set elsewhere for a global-hotkey opening is used once: it is cleared here
            // and only the items are refreshed.
            if (this.HistoryListOpenedFromGlobalHotkey)
            {
                this.HistoryListOpenedFromGlobalHotkey = false;
                UpdateDropDownItems(false);
                return;
            }

            var keyStateLeftAlt = KeyboardInfo.GetKeyState(Keys.LMenu);
            var keyStateRightAlt = KeyboardInfo.GetKeyState(Keys.RMenu);
            var keyStateDownArrow = KeyboardInfo.GetKeyState(Keys.Down);
            var keyStateUpArrow = KeyboardInfo.GetKeyState(Keys.Up);

            // Alt held without Up or Down starts one of the special openings; any other state goes
            // to the bookmarks branch below.
            if ((keyStateLeftAlt.IsPressed || keyStateRightAlt.IsPressed) && !keyStateDownArrow.IsPressed && !keyStateUpArrow.IsPressed)
            {
                var shiftState = KeyboardInfo.GetKeyState(Keys.ShiftKey);
                var controlState = KeyboardInfo.GetKeyState(Keys.ControlKey);

                // Alt combined with Shift or Ctrl refreshes the items and requests a repopulation
                // that is not forced, so it only runs if the list is empty or IsARefreshNeeded
                // says so.
                if (shiftState.IsPressed || controlState.IsPressed)
                {
                    UpdateDropDownItems(false);
                    PopulateComboBoxWithTypedUrls(false, false);
                }
                else
                {
                    this.firstRunChecked = true;
                    // IntegralHeight is flipped twice, which leaves it at its starting value.
                    this.kryptonComboBoxAddressBar.IntegralHeight = !this.kryptonComboBoxAddressBar.IntegralHeight;
                    this.kryptonComboBoxAddressBar.IntegralHeight = !this.kryptonComboBoxAddressBar.IntegralHeight;
                    // BeginInvoke posts the opening to the message queue, so it runs after this
                    // event handler has returned.
                    this.BeginInvoke(new VoidCallback(this.ShowDropDownAndFocus));
                }
            }
            else
            {
                // In bookmarks mode, and only when Utility.OverHistoryLimit returns true for the
                // license, the list is opened the same way as for Alt. Otherwise the items are
                // just refreshed.
                if (Properties.Settings.Default.BookmarksAndHistoryChoice == BookmarksAndHistoryChoice.Bookmarks && Utility.OverHistoryLimit(licenseVerification))
                {
                    this.firstRunChecked = true;
                    this.kryptonComboBoxAddressBar.IntegralHeight = !this.kryptonComboBoxAddressBar.IntegralHeight;
                    this.kryptonComboBoxAddressBar.IntegralHeight = !this.kryptonComboBoxAddressBar.IntegralHeight;
                    this.BeginInvoke(new VoidCallback(this.ShowDropDownAndFocus));
                }
                else
                {
                    UpdateDropDownItems(false);
                }
            }
        }

        private void HandleAddressBarKeyDown(object sender, KeyEventArgs e)
        {
            if (e.KeyCode == Keys.Escape)
            {
                // The first Escape closes an open list and clears the selection. An Escape on a
                // closed list clears the typed text and resets the clear button's icon.
                if (this.kryptonComboBoxAddressBar.DroppedDown == true)
                {
                    this.firstRunChecked = true;
                    this.kryptonComboBoxAddressBar.SelectedIndex = -1;
                    this.kryptonComboBoxAddressBar.DroppedDown = false;
                }
                else
                {
                    this.kryptonComboBoxAddressBar.Text = string.Empty;
                    this.clearButtonSpec.Image = GetPathIcon(string.Empty, false);
                }

                return;
            }
            else if ((e.KeyCode == Keys.Back) || (e.KeyCode == Keys.Delete))
            {
                // The icon is reset only when Backspace or Delete leaves the box empty. This check
                // runs on KeyDown, so the text is read before the key takes effect.
                if (string.IsNullOrEmpty(this.kryptonComboBoxAddressBar.Text))
                {
                    this.firstRunChecked = true;
                    this.clearButtonSpec.Image = GetPathIcon(string.Empty, false);
                }
            }
            else if (e.KeyCode == Keys.OemBackslash || e.KeyCode == Keys.OemPipe)
            {
                if (this.kryptonComboBoxAddressBar.Text != "***START PROTECTED BLOCK***")
                {
                    // The text is lowercased before it is matched against the special folder words
                    // in NavigateToSpecialPath.
                    this.NavigateToSpecialPath(this.kryptonComboBoxAddressBar.Text.ToLower());
                }
                
                return;
            }
            else if (e.KeyCode == Keys.Enter)
            {
                // Enter with Ctrl, Shift or both is ignored here, because HandleAddressBarEnterKey
                // acts on exactly those combinations. Only a plain Enter reaches the opening logic
                // below.
                if (e.KeyCode == Keys.Return && e.Modifiers == (Keys.Shift | Keys.Control))
                {
                    return;
                }
                else if (e.KeyCode == Keys.Return && e.Modifiers == Keys.Control)
                {
                    return;
                }
                else if (e.KeyCode == Keys.Return && e.Modifiers == Keys.Shift)
                {
                    return;
                }

                // While isBusy is set, one Enter is consumed to clear the flag and nothing is
                // opened.
                if (!this.isBusy)
                {
                    try
                    {
                        TimeSpan ts = DateTime.Now.Subtract(this.lastDropDownTime);
                        Utility.LogInfo("Time since last enter key with autocomplete appending: " + ts.TotalMilliseconds);

                        // This debounce drops repeated Enter presses. For example, a press 80 ms
                        // after an accepted one is ignored, and the timestamp is updated only when
                        // a press is accepted, so the next press is measured from the last one
                        // that was opened.
                        if (ts.TotalMilliseconds > 125)
                        {
                            this.lastDropDownTime = DateTime.Now;

                            Utility.LogInfo("time since last click: " + ts.TotalMilliseconds);
                            this.LinkListItem(null, null);
                        }
                    }
                    catch (Exception ex)
                    {
                        Utility.LogException("Unable to open the typed address", ex);
                    }
                }
                else
                {
                    this.isBusy = false;
                }
            }
        }

        private void NavigateToSpecialPath(string address)
        {
            var atTheEnd = false;
            
            // Trailing backslashes are removed first, so "favorites\\" matches the same way as
            // "favorites".
            address = address.TrimEnd('\\');

            if (address == "drives")
            {
                address = System.Environment.GetFolderPath(Environment.SpecialFolder.DesktopDirectory);
                atTheEnd = true;
            }
            else if (address == "This PC" || address == "this computer" || address == Localize("This PC").ToLower())
            {
                address = System.Environment.GetFolderPath(Environment.SpecialFolder.Personal);
                atTheEnd = true;
            }
            else if (address == "my pictures" || address == "my images")
            {
                address = System.Environment.GetFolderPath(Environment.SpecialFolder.MyPictures);
                atTheEnd = true;
            }
            else if (address == "my music" || address == "music")
            {
                address = System.Environment.GetFolderPath(Environment.SpecialFolder.MyMusic);
                atTheEnd = true;
            }
            else if (address == "favorites")
            {
                address = System.Environment.GetFolderPath(Environment.SpecialFolder.Favorites);
                atTheEnd = true;
            }

            // When a word matched, the resolved folder path replaces the text. The caret moves to
            // the end, and two Right arrow keys are sent to the focused box.
            if (atTheEnd)
            {
                this.kryptonComboBoxAddressBar.Text = address;
                this.kryptonComboBoxAddressBar.Focus();
                this.kryptonComboBoxAddressBar.ComboBox.Focus();
                this.kryptonComboBoxAddressBar.Select(this.kryptonComboBoxAddressBar.Text.Length, 0);
                SendKeys.SendWait("{RIGHT 2}");
            }
        }

        private void HandleDropDownDelete(object sender, EventArgs e)
        {
            // When the box holds text, firstRunChecked is cleared if nothing is selected, or if
            // the selected text equals the selected item. The items are then refreshed and no
            // entry is deleted.
            if (!string.IsNullOrEmpty(this.kryptonComboBoxAddressBar.Text))
            {
                if (string.IsNullOrEmpty(this.kryptonComboBoxAddressBar.SelectedText))
                {
                    if (this.firstRunChecked)
                    {
                        this.firstRunChecked = false;
                    }
                }
                else if (this.kryptonComboBoxAddressBar.SelectedItem != null && this.kryptonComboBoxAddressBar.SelectedItem.ToString() == this.kryptonComboBoxAddressBar.SelectedText)
                {
                    if (this.firstRunChecked)
                    {
                        this.firstRunChecked = false;
                    }
                }

                UpdateDropDownItems(true);
                return;
            }

            try
            {
                // An entry is deleted only when the Delete key is physically down at this moment,
                // as read from the keyboard state.
                KeyStateInfo keyState = KeyboardInfo.GetKeyState(Keys.Delete);
                if (keyState.IsPressed)
                {
                    if (this.kryptonComboBoxAddressBar.SelectedItem != null && Utility.OverHistoryLimit(this.licenseVerification))
                    {
                        string itemText = this.kryptonComboBoxAddressBar.SelectedItem.ToString();
                        // The selected entry's text is passed to both Utility.RemoveFileComment
                        // and Utility.RemoveFileBookmark before the matching list item is removed.
                        Utility.RemoveFileComment(itemText, "URL=", false);
                        Utility.RemoveFileBookmark(itemText, ".url");
                        foreach (KryptonListItem item in this.kryptonComboBoxAddressBar.Items)
                        {
                            // Matching ignores case and stops at the first hit. The break is
                            // required because changing Items while the foreach is still running
                            // would throw.
                            if (string.Compare(item.ShortText, itemText, true) == 0)
                            {
                                this.kryptonComboBoxAddressBar.Items.Remove(item);
                                break;
                            }
                        }

                        // The list is reopened so the user can keep deleting entries.
                        this.kryptonComboBoxAddressBar.DroppedDown = true;
                    }
                    else
                    {
                        MethodInvoker mi = delegate() 
                        {
                            var result = MessageDialog.Show("Praises, you have successfully deleted, not really. :)");
                        };
                        // Invoke shows the dialog on the thread that owns the form, even if this
                        // handler is running on another thread.
                        this.Invoke(mi);
                    }
                }
            }
            catch (Exception ex)
            {
                Utility.LogException("Removing bookmark", ex);
            }

            UpdateDropDownItems(true);
        }

        private void SelectMatchingItem(bool select, string text)
        {
            if (select && !string.IsNullOrEmpty(text))
            {
                for (int i = 0; i < this.kryptonComboBoxAddressBar.Items.Count; i++)
                {
                    KryptonListItem item = (KryptonListItem)this.kryptonComboBoxAddressBar.Items[i];
                    if (item.ShortText == text)
                    {
                        return;
                    }
                }
            }
        }

        private void OnSelectedValueChangedOnce(object sender, EventArgs e)
        {
            // The handler removes itself first, so each subscription runs it only once. Removal
            // works with a new delegate because delegates are equal when their target and method
            // are equal.
            this.kryptonComboBoxAddressBar.SelectedValueChanged -= new EventHandler(this.OnSelectedValueChangedOnce);

            this.clearButtonSpec.Image = GetPathIcon(this.kryptonComboBoxAddressBar.Text, true);
        }

        private void CheckForUpdatesIfDue()
        {
            try
            {
                bool checkNow = false;

                // CheckForUpdateTimeframeInt picks the unit: 0 is days, 1 is weeks and 2 is months
                // counted as 31 days, both using whole-day integer division. Any other value never
                // triggers a check. For example, count setting 1 gives 2; in weeks, 20 days gives
                // 20/7 = 2, which is at least 2, so a check runs.
                if (Properties.Settings.Default.CheckForUpdates)
                {
                    TimeSpan ts = DateTime.Now - Properties.Settings.Default.DateLastCheckedForUpdates;

                    if (Properties.Settings.Default.CheckForUpdateTimeframeInt == 0)
                    {
                        if (ts.Days >= GetUpdateIntervalCount())
                        {
                            checkNow = true;
                        }
                    }
                    else if (Properties.Settings.Default.CheckForUpdateTimeframeInt == 1)
                    {
                        if ((ts.Days / 7) >= GetUpdateIntervalCount())
                        {
                            checkNow = true;
                        }
                    }
                    else if (Properties.Settings.Default.CheckForUpdateTimeframeInt == 2)
                    {
                        if ((ts.Days / 31) >= GetUpdateIntervalCount())
                        {
                            checkNow = true;
                        }
                    }
                }

                if (checkNow)
                {
                    // The date is saved before the check runs, so a check that fails is not
                    // retried on the next call.
                    Properties.Settings.Default.DateLastCheckedForUpdates = DateTime.Now;
                    Properties.Settings.Default.Save();
                    Utility.CheckForUpdates(true);
                }
            }
            catch
            {

            }

            return;
        }

        private int GetUpdateIntervalCount()
        {
            // Settings 0 to 9 map to 1 to 10, settings 10 to 13 map to 15, 20, 25 and 30, and any
            // other value defaults to 7.
            switch (Properties.Settings.Default.CheckForUpdateNumberInt)
            {
                case 0:
                    return 1;
                case 1:
                    return 2;
                case 2:
                    return 3;
                case 3:
                    return 4;
                case 4:
                    return 5;
                case 5:
                    return 6;
                case 6:
                    return 7;
                case 7:
                    return 8;
                case 8:
                    return 9;
                case 9:
                    return 10;
                case 10:
                    return 15;
                case 11:
                    return 20;
                case 12:
                    return 25;
                case 13:
                    return 30;
                default:
                    return 7;
            }
        }

        private void OnPopulateTimerTick(object sender, EventArgs e)
        {
            // The timer is disabled, so it fires once per enabling. The new two-minute interval
            // applies the next time it is enabled.
            this.timerPopulateComboBoxDropDown.Interval = 120000;    ////Two minutes
            this.timerPopulateComboBoxDropDown.Enabled = false;
            PopulateComboBoxWithTypedUrls(false, false);
        }

        public void PopulateComboBoxWithTypedUrls(bool force, bool callPopulateAgainAfterGettingIcons)
        {
            // Without force, nothing happens if the list already has items and IsARefreshNeeded
            // reports no change. An empty list is always filled.
            if (!force && this.kryptonComboBoxAddressBar.Items.Count > 0 && !this.IsARefreshNeeded())
            {
                return;
            }

            // A run already in progress is not queued again. isInitialized is set, and the request
            // is dropped.
            if (this.populateWorker.IsBusy)
            {
                this.isInitialized = true;
                return;
            }
            
            try
            {
                // The flag is boxed as the worker argument and unboxed in OnPopulateWorkerDoWork.
                // Any exception thrown when starting the run is ignored.
                this.populateWorker.RunWorkerAsync(callPopulateAgainAfterGettingIcons);
            }
            catch { }
        }

        /// <summary>
        /// Runs on the worker's background thread. Any exception from the population is logged
        /// here, so it does not reach the worker's completion result.
        /// </summary>
        private void OnPopulateWorkerDoWork(object sender, DoWorkEventArgs e)
        {
            try
            {
                this.PopulateComboBoxIfNeeded(e, (bool)e.Argument);
            }
            catch (Exception ex)
            {
                Utility.LogException("Unable to populate combobox", ex);
            }
            
            return;
        }
        #endregion
        #endregion
    }
}
