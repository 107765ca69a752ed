using System;
using System.Data;
using System.ComponentModel;
using System.Windows.Forms;
using System.Drawing;
using System.Drawing.Printing;
using App.Browsers;

namespace AlviTor
{
    using ComponentFactory.Krypton.Toolkit;
    using global::AlviTor.Licensing;

    using Properties = global::AlviTor.Properties;
    using Settings = global::AlviTor.Properties.Settings;

    /// <summary>
    /// Summary description for Configuration.
    /// </summary>
    public partial class ConfigurationForm : KryptonForm
    {
        /// <summary>
        /// Occurs when the print dialog is to be shown.
        /// </summary>
        public event ShowThePrintDialogEventHandler ShowThePrintDialog
        {
            add
            {
                // Handlers are kept in printDialogHandler so that field can be passed straight to
                // BeginInvoke.
                this.printDialogHandler += value;
            }
            remove
            {
                this.printDialogHandler -= value;
            }
        }

        /// <summary>
        /// Sets the HeaderGroup license label per the license.
        /// </summary>
        private void ApplyLicenseState()
        {
            // set the headgroup label
            switch(this.License.LicenseStatus())
            {
                case LicenseVerification.LicenseType.Paid:
                    // A paid license collapses and disables the license panel and hides the trial
                    // line.
                    this.LicenseSplitter.Panel1Collapsed = true;
                    this.LicenseHeaderGroup.ValuesPrimary.Description = this.License.RegisteredToForAboutDialog;
                    this.RegisteredToLabel.Text = this.License.RegisteredToForAboutDialog;
                    this.LicenseHeaderGroup.Panel.Enabled = false;
                    this.LicenseHeaderGroup.HeaderVisibleSecondary = false;
                    break;

                case LicenseVerification.LicenseType.Trial:
                    // extract # of days left
                    int daysLeft = ((this.License.DaysInUse > 30) ? 0 : (30 - this.License.DaysInUse));
                    
                    this.LicenseHeaderGroup.ValuesPrimary.Description = "Registered to: Pro Trial License";
                    this.RegisteredToLabel.Text = "Registered to: Pro Trial License";

                    this.LicenseHeaderGroup.ValuesSecondary.Description = string.Format("Pro Trial expires in {0} days", daysLeft);
                    
                    this.PurchaseButton.Text = "Register";
                    // During the trial the button reads Register but stays disabled.
                    this.PurchaseButton.Enabled = false;
                    break;
                default:
                    // The default branch also receives statuses other than Free, and those leave
                    // the controls unchanged. A free license is forced back to the
                    // Office2007Silver palette.
                    if (this.License.LicenseStatus() == LicenseVerification.LicenseType.Free)
                    {
                        this.SelectComboBoxPaletteItem(PaletteMode.Office2007Silver.ToString());

                        if (this.License.IsExpired())
                        {
                            this.LicenseHeaderGroup.ValuesSecondary.Description = "Pro Trial expired. Please register.";
                            this.PurchaseButton.Text = "Pro Trial expired. Please register.";
                            this.PurchaseButton.Enabled = false;
                        }
                    }
                    break;
            }
        }

        /// <summary>
        /// Populates the color scheme combobox with user and build-in Krypton color schemas.
        /// </summary>
        private void LoadPaletteList()
        {
            this.PaletteComboBox.Items.Clear();

            var paletteNames = Enum.GetNames(typeof(PaletteMode));
            foreach (var palette in paletteNames)
            {
                // Each name is parsed back to its value; only these seven built-in modes are
                // offered, and every other mode is skipped.
                switch (((PaletteMode)Enum.Parse(typeof(PaletteMode), palette)))
                {
                    case PaletteMode.ProfessionalSystem:
                    case PaletteMode.Office2007Blue:
                    case PaletteMode.Office2007Silver:
                    case PaletteMode.Office2007Black:
                    case PaletteMode.SparkleBlue:
                    case PaletteMode.SparkleOrange:
                    case PaletteMode.SparklePurple:
                        this.PaletteComboBox.Items.Add(new KryptonListItem(palette));
                        break;
                    default:
                        break;
                }
            }
            
            // now add custom palettes
            try
            {
                // Application palettes are read first, then user palettes. An exception from
                // either directory read skips everything after it, including all user palettes,
                // and is only logged.
                var paletteFiles = System.IO.Directory.GetFiles(Utility.GetCurrentExecutableDirectory(), "*.qk4");
                foreach (var filePath in paletteFiles)
                {
                    UpdatePaletteItem(filePath, false);
                }
                
                var userPaletteFiles = System.IO.Directory.GetFiles(Utility.GetUserPaletteDirectory(), "*.qk4");
                foreach (var filePath in userPaletteFiles)
                {
                    UpdatePaletteItem(filePath, true);
                }
            }
            catch (Exception ex)
            {
                Utility.LogException("Failed to add custom palette.", ex, true);
            }

            var setCustomPalette = (Settings.Default.Palette == PaletteMode.Custom);

            // select the saved color scheme
            if (setCustomPalette && (Settings.Default.CustomPalettePath != null) && System.IO.File.Exists(Settings.Default.CustomPalettePath))
            {
                OnSelectCustomPalette(Settings.Default.CustomPalettePath);
            }
            else
            {
                this.SelectComboBoxPaletteItem(Settings.Default.Palette.ToString());

                // When no item matches the saved name, fall back to Office2007Silver. This covers
                // a saved Custom palette whose file is missing, since Custom is not among the
                // built-in names added above.
                if (this.PaletteComboBox.SelectedIndex == -1)
                    this.SelectComboBoxPaletteItem(PaletteMode.Office2007Silver.ToString());
            }
        }

        /// <summary>
        /// Adds the custom palette to combo box.
        /// </summary>
        /// <param name="filePath">The file path.</param>
        /// <param name="isUser">if set to <c>true</c> [is user].</param>
        private void UpdatePaletteItem(string filePath, bool isUser)
        {
            string fileName = System.IO.Path.GetFileNameWithoutExtension(filePath);

            foreach (KryptonListItem item in this.PaletteComboBox.Items)
            {
                if (string.Compare(item.ShortText, fileName, true) == 0)
                {
                    string type = item.LongText;
                    string value = (isUser) ? "User" : string.Empty;
                    if (string.Compare(type, value, true) == 0)
                    {
                        // Leave the loop right after removing, so the enumeration does not
                        // continue over the changed item collection. Only an item of the same kind
                        // (user or application) with the same name, ignoring case, is replaced. A
                        // user palette named like an application palette is listed beside it.
                        this.PaletteComboBox.Items.Remove(item);
                        break;
                    }
                }
            }

            string longText = (isUser) ? "User" : string.Empty;
            KryptonListItem newItem = new KryptonListItem(fileName, longText);
            newItem.Tag = filePath;
            this.PaletteComboBox.Items.Add(newItem);
        }
        
        /// <summary>
        /// Populates the bookmarklet with values from the database.
        /// </summary>
        private void LoadKeywordGrid()
        {
            this.keywordData = KeywordDataSet.Deserialize();

            foreach (DataRow dr in this.keywordData.Tables[0].Rows)
            {
                // ItemArray is placed into the grid columns by position, so the table's column
                // order must match the grid's. The dataset is cleared afterwards, which leaves the
                // grid holding the only copy of the rows.
                this.EntriesGrid.Rows.Add(dr.ItemArray);
            }

            this.keywordData.Clear();
            SortGridAscending();
        }

        /// <summary>
        /// Sorts the bookmarklet data grid view.
        /// </summary>
        private void SortGridAscending()
        {
            // sort datagrid
            this.EntriesGrid.Sort(this.EntriesGrid.Columns[0], System.ComponentModel.ListSortDirection.Ascending);
        }

        /// <summary>
        /// Closes the form when escape is pressed.
        /// </summary>
        /// <param name="sender">The sender.</param>
        /// <param name="e">The <see cref="System.Windows.Forms.KeyEventArgs"/> instance containing the event data.</param>
        private void HandleEscapeKey(object sender, KeyEventArgs e)
        {
            if (e.KeyCode == Keys.Escape)
            {
                // Marked handled so the key press is not processed further once the form closes.
                e.Handled = true;
                this.Close();
            }
        }

        /// <summary>
        /// Opens the help page.
        /// </summary>
        /// <param name="sender">The sender.</param>
        /// <param name="e">The <see cref="System.EventArgs"/> instance containing the event data.</param>
        private void OpenHelpPage(object sender, EventArgs e)
        {
            Utility.OpenWebpage(StringTable.GetString(2941));
        }

        /// <summary>
        /// Closes the form with a cancel result.
        /// </summary>
        /// <param name="sender">The sender.</param>
        /// <param name="e">The <see cref="System.EventArgs"/> instance containing the event data.</param>
        private void CancelButtonClick(object sender, EventArgs e)
        {
            this.DialogResult = DialogResult.Cancel;
            this.Close();
        }

        /// <summary>
        /// Closes the form with an OK result.
        /// </summary>
        /// <param name="sender">The sender.</param>
        /// <param name="e">The <see cref="System.EventArgs"/> instance containing the event data.</param>
        private void OkButtonClick(object sender, EventArgs e)
        {
            this.DialogResult = DialogResult.OK;
            this.Close();
        }

        /// <summary>
        /// Asks for confirmation, then resets the settings while keeping license and update data.
        /// </summary>
        /// <param name="sender">The sender.</param>
        /// <param name="e">The <see cref="System.EventArgs"/> instance containing the event data.</param>
        private void ConfirmAndResetSettings(object sender, EventArgs e)
        {
            DialogResult result = MessageDialog.Show(StringTable.GetString(33833), StringTable.GetString(33942), MessageBoxButtons.YesNo, MessageBoxIcon.Question);
            if (result != DialogResult.Yes)
                return;

            // keep the values that survive a reset
            DateTime dateLastCheckedForUpdates = Settings.Default.DateLastCheckedForUpdates;
            bool isProTrial = Settings.Default.IsProTrial;
            bool isProTrialExpired = Settings.Default.IsProTrialExpired;
            bool isRegisteredForUpdateForm = Settings.Default.IsRegisteredForUpdateForm;
            bool firstRunPro = Settings.Default.FirstRunPro;
            bool donated = Settings.Default.Donated;

            Settings.Default.Reset();

            Settings.Default.DateLastCheckedForUpdates = dateLastCheckedForUpdates;
            Settings.Default.IsProTrial = isProTrial;
            Settings.Default.IsProTrialExpired = isProTrialExpired;
            Settings.Default.IsRegisteredForUpdateForm = isRegisteredForUpdateForm;
            Settings.Default.FirstRunPro = firstRunPro;
            Settings.Default.Donated = donated;
            Settings.Default.Save();

            // refresh the controls
            this.UpdateNumberCombo.SelectedIndex = Settings.Default.CheckForUpdateNumberInt;
            this.UpdateTimeframeCombo.SelectedIndex = Settings.Default.CheckForUpdateTimeframeInt;
            this.DecimalsComboBox.SelectedIndex = Settings.Default.CalculatorNumberOfDecimals;
            this.DecimalsComboBox.SelectedValue = Settings.Default.CalculatorNumberOfDecimals;
            this.DisplayAnswerCombo.SelectedIndex = Settings.Default.CalculatorDisplayAnswer;
            // Set in this order so FirstChoiceRadio ends up checked, provided the three share a
            // group.
            this.ThirdChoiceRadio.Checked = true;
            this.SecondChoiceRadio.Checked = true;
            this.FirstChoiceRadio.Checked = true;
            this.ProxyPortNumeric.Value = Settings.Default.ProxyPort;
            this.ProxyPasswordTextBox.Text = Settings.Default.ProxyPassword;
            // The hotkey is reset to Ctrl+Shift+A directly rather than read from settings.
            this.hkControl1.Hotkey = Keys.A;
            this.hkControl1.HotkeyModifiers = Keys.Shift | Keys.Control;

            // The palette setting was just reset, so the list and its selection are rebuilt from
            // it; Clear in LoadPaletteList keeps items from being added twice.
            LoadPaletteList();
            LoadCustomButtonImages();
            ReloadSettings();
        }

        /// <summary>
        /// Clears the value text box.
        /// </summary>
        /// <param name="sender">The sender.</param>
        /// <param name="e">The <see cref="System.EventArgs"/> instance containing the event data.</param>
        private void ClearValueTextBox(object sender, EventArgs e)
        {
            // Replaces the selection through the text box instead of assigning Text, so the
            // clearing acts as an ordinary edit in the box.
            this.ValueTextBox.SelectAll();
            this.ValueTextBox.TextBox.Paste(string.Empty);
        }

        /// <summary>
        /// Clears the name text box.
        /// </summary>
        /// <param name="sender">The sender.</param>
        /// <param name="e">The <see cref="System.EventArgs"/> instance containing the event data.</param>
        private void ClearNameTextBox(object sender, EventArgs e)
        {
            this.NameTextBox.SelectAll();
            this.NameTextBox.TextBox.Paste(string.Empty);
        }

        /// <summary>
        /// Shows the bookmarklet dialog.
        /// </summary>
        /// <returns>Always true.</returns>
        private bool ShowPrintDialogAsync()
        {
            PrintDialog openPrint = new PrintDialog();
            openPrint.UseEXDialog = true;
            openPrint.AllowCurrentPage = false;
            openPrint.AllowSelection = false;
            openPrint.PrintToFile = false;
            openPrint.ShowHelp = false;
            openPrint.ShowNetwork = false;

            // wire event
            ShowThePrintDialog += new ShowThePrintDialogEventHandler(PrintGridPreview);
            // BeginInvoke queues the handler on this form's message loop, so the print dialog
            // opens only after the current click handler returns. The delegate value is captured
            // at this call, and delegates are immutable, so removing the handler on the next line
            // does not cancel the queued call.
            BeginInvoke(this.printDialogHandler, openPrint);
            ShowThePrintDialog -= new ShowThePrintDialogEventHandler(PrintGridPreview);
            return true;
        }

        /// <summary>
        /// Shows the print dialog and, once a printer is chosen, the print preview of the keyword grid.
        /// </summary>
        /// <param name="dialog">The dialog.</param>
        private void PrintGridPreview(object dialog)
        {
            GridPrintSettings printSettings = new GridPrintSettings();
            // This method owns the dialog it is given and disposes it here, so the caller must not
            // touch the PrintDialog after queuing it. The printer settings are copied out before
            // the using block ends.
            using (PrintDialog printDialog = (PrintDialog)dialog)
            {
                if (printDialog.ShowDialog(this) != DialogResult.OK)
                {
                    return;
                }

                printSettings.PrinterSettings = printDialog.PrinterSettings;
            }

            printSettings.Title = "IPC_BOOKMARKLET_HEADER_PRINT";
            printSettings.TitleFormat = StringFormatFlags.LineLimit | StringFormatFlags.NoClip;
            printSettings.SetHeaderOnEveryPage = true;
            printSettings.SetFooterOnEveryPage = true;
            printSettings.PrintNumbersOnEachPage = false;
            printSettings.HeaderAlignment = (StringAlignment.Near);
            printSettings.CellFormatting = StringFormatFlags.LineLimit | StringFormatFlags.NoClip;
            printSettings.HeaderIcon = new Icon(Utility.GetIcon("page_add.ico"));
            printSettings.PrintPreviewDataGridView(this.EntriesGrid);
        }

        /// <summary>
        /// Handles the print page event.
        /// </summary>
        /// <param name="sender">The sender.</param>
        /// <param name="e">The <see cref="System.Drawing.Printing.PrintPageEventArgs"/> instance containing the event data.</param>
        private void HandlePrintPage(object sender, PrintPageEventArgs e)
        {
        }

        /// <summary>
        /// Prints the keyword grid, or tells the user that there is nothing to print.
        /// </summary>
        /// <param name="sender">The sender.</param>
        /// <param name="e">The <see cref="System.EventArgs"/> instance containing the event data.</param>
        private void PrintButtonClick(object sender, EventArgs e)
        {
            // Printing needs at least one row; an empty grid gets a message instead.
            if (this.EntriesGrid.Rows.Count > 0)
            {
                ShowPrintDialogAsync();
                return;
            }

            MessageDialog.Show(StringTable.GetString(34141), StringTable.GetString(34202));
        }

        /// <summary>
        /// Scrolls the grid so the selected row is near the middle.
        /// </summary>
        private void ScrollToSelectedRow()
        {
            this.EntriesGrid.Refresh();
            // With 10 rows shown, half is 5, and the two tests below cover every index, so the
            // grid always re-centres. With 11 rows shown and the first at 20, it stays put only
            // when the selected row is 25; otherwise the first shown row becomes the selected
            // index minus 5, clamped at 0.
            int halfDisplayed = this.EntriesGrid.DisplayedRowCount(false) / 2;
            // Needs at least one selected row; SelectedRows[0] throws on an empty selection.
            int selectedIndex = this.EntriesGrid.SelectedRows[0].Index;

            if ((this.EntriesGrid.FirstDisplayedScrollingRowIndex + halfDisplayed > selectedIndex)
                || (this.EntriesGrid.FirstDisplayedScrollingRowIndex + this.EntriesGrid.DisplayedRowCount(false) - halfDisplayed <= selectedIndex))
            {
                int firstIndex = this.EntriesGrid.SelectedRows[0].Index;
                firstIndex = Math.Max(firstIndex - halfDisplayed, 0);
                this.EntriesGrid.FirstDisplayedScrollingRowIndex = firstIndex;
            }
        }

        /// <summary>
        /// Adds the entered keyword to the grid, or merges its value into an existing one.
        /// </summary>
        /// <param name="sender">The sender.</param>
        /// <param name="e">The <see cref="System.EventArgs"/> instance containing the event data.</param>
        private void SaveEntryClick(object sender, EventArgs e)
        {
            if (string.IsNullOrWhiteSpace(this.NameTextBox.Text))
            {
                MessageDialog.Show(StringTable.GetString(35392));
                return;
            }

            // An empty value is ignored without a message; a value of only whitespace is still
            // saved.
            if (string.IsNullOrEmpty(this.ValueTextBox.Text))
                return;

            // Names may not contain this string. Yes strips every occurrence and goes on saving;
            // No stops without saving.
            if (this.NameTextBox.Text.Contains(StringTable.GetString(3636)))
            {
                DialogResult removeResult = MessageDialog.Show(StringTable.GetString(34285), StringTable.GetString(34483), MessageBoxButtons.YesNo, MessageBoxIcon.Question);
                if (removeResult == DialogResult.Yes)
                {
                    this.NameTextBox.Text = this.NameTextBox.Text.Replace(StringTable.GetString(3636), "");
                }
                else
                {
                    MessageDialog.Show(StringTable.GetString(34586), StringTable.GetString(34796), MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
                    return;
                }
            }

            DataGridViewRow existingRow = FindRowByName(this.NameTextBox.Text);
            KryptonMessageBoxEx.DialogResultSaveResponse response = new KryptonMessageBoxEx.DialogResultSaveResponse();
            // Starts as No, so without a matching row the merge branch below is skipped. A
            // matching row plus a No answer falls through to the end, where the name is selected
            // for editing.
            response.DialogResultEx = DialogResult.No;

            if (existingRow != null)
            {
                response = MessageDialog.Show(StringTable.GetString(34873), StringTable.GetString(35235), MessageBoxButtons.YesNo, MessageBoxIcon.Question, StringTable.GetString(35332), StringTable.GetString(35365));
            }

            if (existingRow != null && response.DialogResultEx == DialogResult.Yes)
            {
                // append the value to the existing entry
                string newValue = this.ValueTextBox.Text;
                // The separator string goes in only when the existing value is non-empty, so "a"
                // plus "b" becomes "a", the separator, then "b", while an empty value plus "b"
                // becomes "b". The value cell must not be null, or ToString throws.
                string combinedValue = existingRow.Cells[1].Value.ToString();
                if (!string.IsNullOrEmpty(combinedValue))
                    newValue = StringTable.GetString(2076) + newValue;

                combinedValue += newValue;
                existingRow.Cells[1].Value = combinedValue;

                this.EntriesGrid.ClearSelection();
                this.EntriesGrid.Refresh();
                // Scroll before selecting so the merged row is visible when it gets the selection.
                this.EntriesGrid.FirstDisplayedScrollingRowIndex = existingRow.Index;
                existingRow.Selected = true;

                this.NameTextBox.Text = string.Empty;
                this.ValueTextBox.Text = string.Empty;
                this.NameTextBox.Focus();
                this.NameTextBox.Select();
                return;
            }

            if (existingRow == null)
            {
                // add a new entry
                int rowIndex = this.EntriesGrid.Rows.Add(this.NameTextBox.Text, this.ValueTextBox.Text);
                this.EntriesGrid.ClearSelection();
                this.EntriesGrid.Refresh();
                this.EntriesGrid.FirstDisplayedScrollingRowIndex = rowIndex;
                this.EntriesGrid.Rows[rowIndex].Selected = true;

                // Sorting moves the new row, and its selection moves with it, so the scroll
                // position is taken again from the selected row's new index.
                SortGridAscending();
                this.EntriesGrid.FirstDisplayedScrollingRowIndex = this.EntriesGrid.SelectedRows[0].Index;

                this.NameTextBox.Text = string.Empty;
                this.ValueTextBox.Text = string.Empty;
                this.NameTextBox.Focus();
                this.NameTextBox.Select();
                return;
            }

            this.NameTextBox.Focus();
            this.NameTextBox.SelectAll();
        }

        /// <summary>
        /// Finds the grid row whose name matches, ignoring case.
        /// </summary>
        /// <param name="name">The name.</param>
        /// <returns>The matching row, or null.</returns>
        private DataGridViewRow FindRowByName(string name)
        {
            foreach (DataGridViewRow row in this.EntriesGrid.Rows)
            {
                // Matches ignoring case and returns the first hit; every row's name cell must hold
                // a non-null value.
                if (string.Compare(row.Cells[0].Value.ToString(), name, true) == 0)
                    return row;
            }

            return null;
        }

        /// <summary>
        /// Reloads the settings on request.
        /// </summary>
        /// <param name="sender">The sender.</param>
        /// <param name="e">The <see cref="System.EventArgs"/> instance containing the event data.</param>
        private void OnReloadRequested(object sender, EventArgs e)
        {
            ReloadSettings();
        }
    }
}
