namespace AlviTor
{
    using System;
    using System.Collections.Generic;
    using System.Drawing;
    using System.IO;
    using System.Windows.Forms;
    using ComponentFactory.Krypton.Toolkit;
    using global::AlviTor.Browsers;
    using global::AlviTor.Licensing;
    using Resources = global::AlviTor.Properties.Resources;
    using Settings = global::AlviTor.Properties.Settings;

    public partial class ConfigurationForm
    {
        private KeywordDataSet keywordData;

        /// <summary>
        /// Creates the options dialog of the address bar and loads the keywords and the settings into it.
        /// </summary>
        public ConfigurationForm(AlviTor owner, Font headerFont, LicenseVerification license, List<BaseBrowser> browsers, bool askRunAsAdmin, bool showInvalidLinkQuestion)
        {
            this.InitializeComponent();
            this.addressBar = owner;
            this.License = license;
            this.browsers = browsers;
            this.kryptonComboBoxAddressBarPreview.StateCommon.Item.Content.LongText.Font = headerFont;
            this.kryptonTextBox6.Enabled = this.kryptonTextBox7.Enabled = Utility.IsPro(license);
            this.kryptonRadioButton6.Enabled = this.kryptonRadioButton7.Enabled = this.kryptonRadioButton8.Enabled = Utility.IsPro(license);
            this.selectedPageIndex = askRunAsAdmin ? 10 : (showInvalidLinkQuestion ? 6 : 0);
            this.kryptonNavigator1.SelectedIndex = this.selectedPageIndex;
            this.LoadKeywordGrid();
            this.ReloadSettings();
        }

        /// <summary>
        /// Represents the method that shows the print dialog.
        /// </summary>
        public delegate void ShowThePrintDialogEventHandler(object dialog);

        /// <summary>
        /// Loads the settings into the controls.
        /// </summary>
        private void ReloadSettings()
        {
            Settings settings = Settings.Default;
            this.kryptonCheckBox1.Checked = settings.CheckForUpdates;
            this.UpdateNumberCombo.SelectedIndex = settings.CheckForUpdateNumberInt;
            this.UpdateTimeframeCombo.SelectedIndex = settings.CheckForUpdateTimeframeInt;
            this.kryptonTextBox15.Text = settings.ProxyHost;
            this.ProxyPortNumeric.Value = settings.ProxyPort;
            this.kryptonTextBox16.Text = settings.ProxyUserName;
            this.ProxyPasswordTextBox.Text = settings.ProxyPassword;
            this.DecimalsComboBox.SelectedIndex = settings.CalculatorNumberOfDecimals;
            this.DisplayAnswerCombo.SelectedIndex = settings.CalculatorDisplayAnswer;
            this.kryptonCheckBox2.Checked = settings.ShowNotFoundPrompt;
            new[] { this.FirstChoiceRadio, this.SecondChoiceRadio, this.ThirdChoiceRadio }[(int)settings.NotFoundPromptChoice].Checked = true;
            new[] { this.kryptonRadioButton6, this.kryptonRadioButton7, this.kryptonRadioButton8 }[(int)settings.BookmarksAndHistoryChoice].Checked = true;
            this.kryptonCheckBox3.Checked = settings.ShowStartMenuLinks;
            this.kryptonCheckBox4.Checked = settings.EnableGlobalShortcutKey;
            this.hkControl1.Hotkey = (Keys)settings.GlobalShortcutKey & Keys.KeyCode;
            this.hkControl1.HotkeyModifiers = (Keys)settings.GlobalShortcutKey & Keys.Modifiers;
            this.kryptonCheckBox5.Checked = settings.EnabledRunAsAdministrator;
            this.kryptonTextBox6.Text = settings.GoImagePath;
            this.kryptonTextBox7.Text = settings.OptionsImagePath;
            this.RegisteredToLabel.Text = this.License.RegisteredToForAboutDialog;
            this.LoadPaletteList();
            this.ApplyLicenseState();
            this.LoadCustomButtonImages();
        }

        /// <summary>
        /// Saves the settings and the keywords when the dialog closes with OK.
        /// </summary>
        protected override void OnFormClosing(FormClosingEventArgs e)
        {
            if (this.DialogResult == DialogResult.OK)
            {
                this.SaveSettings();
            }

            base.OnFormClosing(e);
        }

        /// <summary>
        /// Writes the controls back to the settings, and the keywords to disk and the registry.
        /// </summary>
        private void SaveSettings()
        {
            Settings settings = Settings.Default;
            settings.CheckForUpdates = this.kryptonCheckBox1.Checked;
            settings.CheckForUpdateNumberInt = this.UpdateNumberCombo.SelectedIndex;
            settings.CheckForUpdateTimeframeInt = this.UpdateTimeframeCombo.SelectedIndex;
            settings.ProxyHost = this.kryptonTextBox15.Text;
            settings.ProxyPort = (int)this.ProxyPortNumeric.Value;
            settings.ProxyUserName = this.kryptonTextBox16.Text;
            settings.ProxyPassword = this.ProxyPasswordTextBox.Text;
            settings.CalculatorNumberOfDecimals = this.DecimalsComboBox.SelectedIndex;
            settings.CalculatorDisplayAnswer = this.DisplayAnswerCombo.SelectedIndex;
            settings.ShowNotFoundPrompt = this.kryptonCheckBox2.Checked;
            settings.NotFoundPromptChoice = (NotFoundPromptChoice)Array.FindIndex(new[] { this.FirstChoiceRadio, this.SecondChoiceRadio, this.ThirdChoiceRadio }, radio => radio.Checked);
            settings.BookmarksAndHistoryChoice = (BookmarksAndHistoryChoice)Array.FindIndex(new[] { this.kryptonRadioButton6, this.kryptonRadioButton7, this.kryptonRadioButton8 }, radio => radio.Checked);
            settings.ShowStartMenuLinks = this.kryptonCheckBox3.Checked;
            settings.EnableGlobalShortcutKey = this.kryptonCheckBox4.Checked;
            settings.GlobalShortcutKey = (Shortcut)(this.hkControl1.Hotkey | this.hkControl1.HotkeyModifiers);
            settings.EnabledRunAsAdministrator = this.kryptonCheckBox5.Checked;
            settings.GoImagePath = this.kryptonTextBox6.Text;
            settings.OptionsImagePath = this.kryptonTextBox7.Text;

            KryptonListItem palette = (KryptonListItem)this.PaletteComboBox.SelectedItem;
            settings.Palette = (palette.Tag == null) ? (PaletteMode)Enum.Parse(typeof(PaletteMode), palette.ShortText) : PaletteMode.Custom;
            if (palette.Tag != null)
            {
                settings.CustomPalettePath = (string)palette.Tag;
            }

            settings.Save();

            foreach (DataGridViewRow row in this.EntriesGrid.Rows)
            {
                this.keywordData.Tables[0].Rows.Add(row.Cells[0].Value, row.Cells[1].Value);
            }

            this.keywordData.Serialize();
        }

        /// <summary>
        /// Selects the built-in colour scheme of the given name.
        /// </summary>
        private void SelectComboBoxPaletteItem(string name)
        {
            foreach (KryptonListItem item in this.PaletteComboBox.Items)
            {
                if (item.Tag == null && item.ShortText == name)
                {
                    this.PaletteComboBox.SelectedItem = item;
                }
            }
        }

        /// <summary>
        /// Selects the custom colour scheme kept in the given file.
        /// </summary>
        private void OnSelectCustomPalette(string path)
        {
            foreach (KryptonListItem item in this.PaletteComboBox.Items)
            {
                if (string.Equals(item.Tag as string, path, StringComparison.OrdinalIgnoreCase))
                {
                    this.PaletteComboBox.SelectedItem = item;
                }
            }
        }

        /// <summary>
        /// Shows the Go and Options images of the settings in the preview bar; custom images are for Pro.
        /// </summary>
        private void LoadCustomButtonImages()
        {
            bool pro = Utility.IsPro(this.License);
            this.btnGo.Image = (pro && File.Exists(Settings.Default.GoImagePath)) ? Image.FromFile(Settings.Default.GoImagePath) : Resources.forward;
            this.btnOptions.Image = (pro && File.Exists(Settings.Default.OptionsImagePath)) ? Image.FromFile(Settings.Default.OptionsImagePath) : Resources.advanced;
        }
    }
}
