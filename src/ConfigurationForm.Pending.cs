namespace AlviTor
{
    using System.Collections.Generic;
    using System.Drawing;
    using System.Windows.Forms;
    using ComponentFactory.Krypton.Toolkit;
    using global::AlviTor.Browsers;
    using global::AlviTor.Licensing;

    // PENDING (issue 5): temporary declarations, to be replaced by the designer file's renamed fields and the real members.
    public partial class ConfigurationForm
    {
        public delegate void ShowThePrintDialogEventHandler(object dialog);

        private KeywordDataSet keywordData;
        private KryptonDataGridView EntriesGrid;
        private KryptonTextBox NameTextBox;
        private KryptonTextBox ValueTextBox;
        private KryptonComboBox PaletteComboBox;
        private KryptonSplitContainer LicenseSplitter;
        private KryptonHeaderGroup LicenseHeaderGroup;
        private KryptonLabel RegisteredToLabel;
        private KryptonButton PurchaseButton;
        private KryptonComboBox UpdateNumberCombo;
        private KryptonComboBox UpdateTimeframeCombo;
        private KryptonComboBox DecimalsComboBox;
        private KryptonComboBox DisplayAnswerCombo;
        private KryptonRadioButton FirstChoiceRadio;
        private KryptonRadioButton SecondChoiceRadio;
        private KryptonRadioButton ThirdChoiceRadio;
        private KryptonNumericUpDown ProxyPortNumeric;
        private KryptonTextBox ProxyPasswordTextBox;
        private LicenseVerification License;
        private ShowThePrintDialogEventHandler printDialogHandler;

        public ConfigurationForm(AlviTor owner, Font headerFont, LicenseVerification license, List<BaseBrowser> browsers, bool askRunAsAdmin, bool showInvalidLinkQuestion)
        {
            this.License = license;
        }

        private void SelectComboBoxPaletteItem(string name)
        {
        }

        private void OnSelectCustomPalette(string path)
        {
        }

        private void ReloadSettings()
        {
        }

        private void LoadCustomButtonImages()
        {
        }
    }
}
