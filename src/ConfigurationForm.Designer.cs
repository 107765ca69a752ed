using ComponentFactory.Krypton.Toolkit;
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Drawing.Printing;
using System.Windows.Forms;
using global::AlviTor;
using global::AlviTor.Browsers;
using exscape;
using Microsoft.Win32;
using global::AlviTor.Licensing;

using KryptonNavigator = ComponentFactory.Krypton.Navigator.KryptonNavigator;
using KryptonPage = ComponentFactory.Krypton.Navigator.KryptonPage;

namespace AlviTor
{
    public partial class ConfigurationForm : KryptonForm
    {
        private System.ComponentModel.IContainer components;
        private KryptonCheckSet kryptonCheckSet1;
        private ToolTip toolTip;
        private KryptonSplitContainer kryptonSplitContainer1;
        private KryptonButton kryptonButton1;
        private KryptonButton kryptonButton2;
        private KryptonNavigator kryptonNavigator1;
        private KryptonPage kryptonPage1;
        private KryptonHeaderGroup kryptonHeaderGroup1;
        private KryptonCheckBox kryptonCheckBox1;
        private KryptonRadioButton kryptonRadioButton1;
        private KryptonRadioButton kryptonRadioButton2;
        private KryptonCheckBox kryptonCheckBox2;
        private KryptonHeaderGroup kryptonHeaderGroup2;
        private KryptonRadioButton FirstChoiceRadio;
        private KryptonRadioButton SecondChoiceRadio;
        private KryptonRadioButton ThirdChoiceRadio;
        private KryptonLabel kryptonLabel1;
        private KryptonLabel kryptonLabel2;
        private KryptonTextBox kryptonTextBox1;
        private KryptonLabel kryptonLabel3;
        private KryptonButton kryptonButton3;
        private KryptonComboBox UpdateNumberCombo;
        private KryptonComboBox UpdateTimeframeCombo;
        private KryptonCheckBox kryptonCheckBox3;
        private KryptonCheckBox kryptonCheckBox4;
        private KryptonCheckBox kryptonCheckBox5;
        private KryptonCheckBox kryptonCheckBox6;
        private KryptonCheckBox kryptonCheckBox7;
        public HotkeyControl hkControl1;
        private KryptonPage kryptonPage2;
        private KryptonPage kryptonPage3;
        private PrintDocument printDocument1;
        private KryptonDataGridViewTextBoxColumn kryptonDataGridViewTextBoxColumn1;
        private KryptonDataGridViewTextBoxColumn kryptonDataGridViewTextBoxColumn2;
        private ButtonSpecAny buttonSpecAny1;
        private KryptonPage kryptonPage4;
        private ButtonSpecAny buttonSpecAny2;
        private KryptonPage kryptonPage5;
        private TableLayoutPanel tableLayoutPanel1;
        private KryptonButton kryptonButton4;
        private KryptonButton kryptonButton5;
        private KryptonLabel kryptonLabel4;
        private KryptonTextBox kryptonTextBox2;
        private ButtonSpecAny buttonSpecAny3;
        private KryptonUltraComboBox kryptonUltraComboBox1;
        private KryptonCheckBox kryptonCheckBox8;
        private KryptonCheckBox kryptonCheckBox9;
        private KryptonComboBox PaletteComboBox;
        private KryptonLabel kryptonLabel5;
        private KryptonPage kryptonPage6;
        private KryptonHeaderGroup kryptonHeaderGroup3;
        private ButtonSpecHeaderGroup buttonSpecHeaderGroup1;
        private KryptonLabel kryptonLabel6;
        private KryptonLabel kryptonLabel7;
        private KryptonButton kryptonButton6;
        private KryptonUltraComboBox kryptonUltraComboBox2;
        private KryptonPage kryptonPage7;
        private KryptonHeaderGroup kryptonHeaderGroup4;
        private ButtonSpecHeaderGroup buttonSpecHeaderGroup2;
        private KryptonDropButton kryptonDropButton1;
        private KryptonContextMenuItems contextMenuItems;
        private KryptonContextMenuImageSelect kryptonContextMenuImageSelect1;
        private KryptonContextMenu kryptonContextMenu1;
        private KryptonContextMenuHeading kryptonContextMenuHeading1;
        private KryptonContextMenuCheckBox kryptonContextMenuCheckBox1;
        private KryptonContextMenuRadioButton kryptonContextMenuRadioButton1;
        private KryptonContextMenuLinkLabel kryptonContextMenuLinkLabel1;
        private KryptonContextMenuColorColumns kryptonContextMenuColorColumns1;
        private KryptonContextMenuImageSelect kryptonContextMenuImageSelect2;
        private KryptonContextMenuMonthCalendar kryptonContextMenuMonthCalendar1;
        private KryptonContextMenuItems kryptonContextMenuItems1;
        private KryptonContextMenuItem kryptonContextMenuItem1;
        private KryptonContextMenuItems kryptonContextMenuItems2;
        private KryptonContextMenuItem kryptonContextMenuItem2;
        private KryptonCommand kryptonCommand1;
        private KryptonCommand kryptonCommand2;
        private KryptonDropButton kryptonDropButton2;
        private KryptonContextMenu kryptonContextMenu2;
        private KryptonContextMenuItems kryptonContextMenuItems3;
        private KryptonContextMenuItem kryptonContextMenuItem3;
        private TableLayoutPanel tableLayoutPanel2;
        private PictureBox pictureBox1;
        private KryptonLabel kryptonLabel8;
        private KryptonLabel kryptonLabel9;
        private KryptonLabel kryptonLabel10;
        private KryptonLabel kryptonLabel11;
        private KryptonTextBox kryptonTextBox3;
        private KryptonLinkLabel kryptonLinkLabel1;
        private TableLayoutPanel tableLayoutPanel3;
        private KryptonLabel kryptonLabel12;
        private KryptonButton kryptonButton7;
        private KryptonLabel kryptonLabel13;
        private KryptonLabel kryptonLabel14;
        private KryptonHeaderGroup kryptonHeaderGroup5;
        private ButtonSpecHeaderGroup buttonSpecHeaderGroup3;
        private KryptonListBox kryptonListBox1;
        private KryptonHeaderGroup kryptonHeaderGroup6;
        private ButtonSpecHeaderGroup buttonSpecHeaderGroup4;
        private KryptonCheckBox kryptonCheckBox10;
        private KryptonCheckBox kryptonCheckBox11;
        private KryptonCheckBox kryptonCheckBox12;
        private ButtonSpecHeaderGroup buttonSpecHeaderGroup5;
        private ButtonSpecHeaderGroup buttonSpecHeaderGroup6;
        private TableLayoutPanel tableLayoutPanel4;
        private KryptonButton kryptonButton8;
        private KryptonButton kryptonButton9;
        private KryptonCheckBox kryptonCheckBox13;
        private KryptonCheckBox kryptonCheckBox14;
        private KryptonCheckBox kryptonCheckBox15;
        private KryptonButton kryptonButton10;
        private KryptonButton kryptonButton11;
        private KryptonButton kryptonButton12;
        private KryptonButton kryptonButton13;
        private TableLayoutPanel tableLayoutPanel5;
        private KryptonDropButton kryptonDropButton3;
        private KryptonContextMenu kryptonContextMenu3;
        private KryptonContextMenuItems kryptonContextMenuItems4;
        private KryptonContextMenuItem kryptonContextMenuItem4;
        private KryptonContextMenuItem kryptonContextMenuItem5;
        private KryptonContextMenuItem kryptonContextMenuItem6;
        private KryptonContextMenuItem kryptonContextMenuItem7;
        private KryptonContextMenuCheckBox kryptonContextMenuCheckBox2;
        private KryptonContextMenuHeading kryptonContextMenuHeading2;
        private KryptonContextMenuItems kryptonContextMenuItems5;
        private KryptonCommand kryptonCommand3;
        private KryptonContextMenuItem kryptonContextMenuItem8;
        private KryptonCommand kryptonCommand4;
        private KryptonCommand kryptonCommand5;
        private KryptonCommand kryptonCommand6;
        private KryptonCommand kryptonCommand7;
        private KryptonHeaderGroup kryptonHeaderGroup7;
        private ButtonSpecHeaderGroup buttonSpecHeaderGroup7;
        private KryptonSplitContainer kryptonSplitContainer2;
        private TableLayoutPanel tableLayoutPanel6;
        private KryptonButton kryptonButton14;
        private KryptonButton kryptonButton15;
        private KryptonLabel kryptonLabel15;
        private KryptonTextBox NameTextBox;
        private ButtonSpecAny buttonSpecAny4;
        private KryptonTextBox ValueTextBox;
        private ButtonSpecAny buttonSpecAny5;
        private KryptonLabel kryptonLabel16;
        private KryptonButton kryptonButton16;
        private KryptonButton kryptonButton17;
        private KryptonButton kryptonButton18;
        private KryptonDataGridView EntriesGrid;
        private KryptonDataGridViewTextBoxColumn kryptonDataGridViewTextBoxColumn3;
        private KryptonDataGridViewTextBoxColumn kryptonDataGridViewTextBoxColumn4;
        private KryptonHeaderGroup kryptonHeaderGroup8;
        private ButtonSpecHeaderGroup buttonSpecHeaderGroup8;
        private KryptonHeaderGroup kryptonHeaderGroup9;
        private KryptonLabel kryptonLabel17;
        private KryptonLabel kryptonLabel18;
        private KryptonButton kryptonButton19;
        private KryptonLabel kryptonLabel19;
        private KryptonTextBox kryptonTextBox6;
        private KryptonTextBox kryptonTextBox7;
        private KryptonButton kryptonButton20;
        private KryptonTextBox kryptonTextBox8;
        private KryptonTextBox kryptonTextBox9;
        private KryptonTextBox kryptonTextBox10;
        private KryptonTextBox kryptonTextBox11;
        private KryptonTextBox kryptonTextBox12;
        private KryptonTextBox kryptonTextBox13;
        private KryptonTextBox kryptonTextBox14;
        private ButtonSpecAny buttonSpecAny6;
        private KryptonCommand kryptonCommand8;
        private ButtonSpecHeaderGroup buttonSpecHeaderGroup9;
        private KryptonCommand kryptonCommand9;
        private KryptonSplitContainer LicenseSplitter;
        private KryptonHeaderGroup LicenseHeaderGroup;
        private KryptonButton PurchaseButton;
        private KryptonButton kryptonButton22;
        private KryptonButton kryptonButton23;
        private TableLayoutPanel tableLayoutPanel7;
        private KryptonLabel RegisteredToLabel;
        private KryptonLabel kryptonLabel21;
        private KryptonLabel kryptonLabel22;
        private KryptonLabel kryptonLabel23;
        private KryptonLabel kryptonLabel24;
        private KryptonLabel kryptonLabel25;
        private TableLayoutPanel tableLayoutPanel8;
        private KryptonRadioButton kryptonRadioButton6;
        private KryptonRadioButton kryptonRadioButton7;
        private KryptonRadioButton kryptonRadioButton8;
        private KryptonCommand kryptonCommand10;
        private KryptonContextMenuItem kryptonContextMenuItem9;
        private KryptonCommand kryptonCommand11;
        private KryptonHeaderGroup kryptonHeaderGroup11;
        private ButtonSpecHeaderGroup buttonSpecHeaderGroup10;
        private TableLayoutPanel tableLayoutPanel9;
        private KryptonLabel kryptonLabel26;
        private KryptonLabel kryptonLabel27;
        private KryptonLabel kryptonLabel28;
        private KryptonLabel kryptonLabel29;
        private KryptonButton kryptonButton24;
        private KryptonCheckBox kryptonCheckBox16;
        private KryptonCheckBox kryptonCheckBox17;
        private KryptonCheckBox kryptonCheckBox18;
        private KryptonContextMenuCheckBox kryptonContextMenuCheckBox3;
        private KryptonContextMenuCheckBox kryptonContextMenuCheckBox4;
        private KryptonContextMenuHeading kryptonContextMenuHeading3;
        private KryptonContextMenuItem kryptonContextMenuItem10;
        private KryptonCheckBox kryptonCheckBox19;
        private ButtonSpecHeaderGroup buttonSpecHeaderGroup11;
        private KryptonHeaderGroup kryptonHeaderGroup12;
        private ButtonSpecHeaderGroup buttonSpecHeaderGroup12;
        public KryptonUltraComboBox kryptonComboBoxAddressBarPreview;
        public ButtonSpecAny btnGo;
        public ButtonSpecAny btnOptions;
        private ButtonSpecAny clearButtonSpec;
        private KryptonHeaderGroup kryptonHeaderGroup13;
        private KryptonLabel kryptonLabel30;
        private KryptonTextBox kryptonTextBox15;
        private KryptonLabel kryptonLabel31;
        private KryptonTextBox kryptonTextBox16;
        private KryptonLabel kryptonLabel32;
        private KryptonLabel kryptonLabel33;
        private KryptonTextBox ProxyPasswordTextBox;
        private TableLayoutPanel tableLayoutPanel10;
        private KryptonRadioButton kryptonRadioButton9;
        private KryptonRadioButton kryptonRadioButton10;
        private KryptonRadioButton kryptonRadioButton11;
        private KryptonNumericUpDown ProxyPortNumeric;
        private KryptonButton kryptonButton25;
        private ButtonSpecHeaderGroup buttonSpecHeaderGroup13;
        private bool settingsLoaded;
        private int selectedPageIndex;
        private ConfigurationForm.ShowThePrintDialogEventHandler printDialogHandler;
        private AlviTor addressBar;
        private List<BaseBrowser> browsers;
        private LicenseVerification License;
        private bool licenseChecked;
        private bool settingsChanged;
        private KryptonComboBox DecimalsComboBox;
        private KryptonComboBox DisplayAnswerCombo;

        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            this.toolTip = new ToolTip(this.components);
            this.printDocument1 = new PrintDocument();
            this.printDocument1.PrintPage += new PrintPageEventHandler(this.HandlePrintPage);
            this.kryptonNavigator1 = new KryptonNavigator { Dock = DockStyle.Fill, Multiline = true };
            //
            // licence
            //
            this.PurchaseButton = new KryptonButton { Text = "Purchase Pro", AutoSize = true };
            this.RegisteredToLabel = new KryptonLabel();
            this.LicenseHeaderGroup = new KryptonHeaderGroup { Dock = DockStyle.Fill };
            this.LicenseHeaderGroup.ValuesPrimary.Heading = "Licence";
            this.LicenseHeaderGroup.Panel.Controls.Add(this.RegisteredToLabel);
            this.LicenseSplitter = new KryptonSplitContainer { Size = new Size(460, 160), Orientation = Orientation.Horizontal, SplitterDistance = 40 };
            this.LicenseSplitter.Panel1.Controls.Add(this.PurchaseButton);
            this.LicenseSplitter.Panel2.Controls.Add(this.LicenseHeaderGroup);
            this.AddPage("Licence", this.LicenseSplitter);
            //
            // appearance: the colour scheme, the preview bar and the custom images (Pro)
            //
            this.PaletteComboBox = new KryptonComboBox { DropDownStyle = ComboBoxStyle.DropDownList, Width = 300 };
            this.btnOptions = new ButtonSpecAny { ToolTipTitle = "Options" };
            this.btnGo = new ButtonSpecAny { ToolTipTitle = "Go" };
            this.clearButtonSpec = new ButtonSpecAny { ToolTipTitle = "Item" };
            this.kryptonComboBoxAddressBarPreview = new KryptonUltraComboBox { Width = 300, Text = "Preview" };
            this.kryptonComboBoxAddressBarPreview.ButtonSpecs.AddRange(new ButtonSpecAny[] { this.btnOptions, this.btnGo, this.clearButtonSpec });
            this.kryptonTextBox6 = new KryptonTextBox { Width = 300 };
            this.kryptonTextBox7 = new KryptonTextBox { Width = 300 };
            this.AddPage("Appearance", new KryptonLabel { Text = "Colour scheme:" }, this.PaletteComboBox, new KryptonLabel { Text = "Preview:" }, this.kryptonComboBoxAddressBarPreview,
                new KryptonLabel { Text = "Go button image (Pro):" }, this.kryptonTextBox6, new KryptonLabel { Text = "Options button image (Pro):" }, this.kryptonTextBox7);
            //
            // keywords
            //
            this.kryptonDataGridViewTextBoxColumn3 = new KryptonDataGridViewTextBoxColumn { HeaderText = "Name" };
            this.kryptonDataGridViewTextBoxColumn4 = new KryptonDataGridViewTextBoxColumn { HeaderText = "Value" };
            this.EntriesGrid = new KryptonDataGridView { Size = new Size(460, 150), AllowUserToAddRows = false, ReadOnly = true, MultiSelect = false, RowHeadersVisible = false,
                SelectionMode = DataGridViewSelectionMode.FullRowSelect, AutoSizeColumnsMode = DataGridViewAutoSizeColumnsMode.Fill };
            this.EntriesGrid.Columns.AddRange(new DataGridViewColumn[] { this.kryptonDataGridViewTextBoxColumn3, this.kryptonDataGridViewTextBoxColumn4 });
            this.buttonSpecAny4 = new ButtonSpecAny { ToolTipTitle = "Clear" };
            this.buttonSpecAny4.Click += new EventHandler(this.ClearNameTextBox);
            this.NameTextBox = new KryptonTextBox { Width = 300 };
            this.NameTextBox.ButtonSpecs.Add(this.buttonSpecAny4);
            this.buttonSpecAny5 = new ButtonSpecAny { ToolTipTitle = "Clear" };
            this.buttonSpecAny5.Click += new EventHandler(this.ClearValueTextBox);
            this.ValueTextBox = new KryptonTextBox { Width = 460 };
            this.ValueTextBox.ButtonSpecs.Add(this.buttonSpecAny5);
            this.kryptonButton14 = new KryptonButton { Text = "Save" };
            this.kryptonButton14.Click += new EventHandler(this.SaveEntryClick);
            this.kryptonButton15 = new KryptonButton { Text = "Print" };
            this.kryptonButton15.Click += new EventHandler(this.PrintButtonClick);
            this.AddPage("Keywords", this.EntriesGrid, new KryptonLabel { Text = "Name:" }, this.NameTextBox,
                new KryptonLabel { Text = "Value (%s stands for the search text):" }, this.ValueTextBox, this.kryptonButton14, this.kryptonButton15);
            //
            // updates
            //
            this.kryptonCheckBox1 = new KryptonCheckBox { Text = "Check for updates" };
            this.UpdateNumberCombo = new KryptonComboBox { DropDownStyle = ComboBoxStyle.DropDownList };
            this.UpdateNumberCombo.Items.AddRange(new object[] { "1", "2", "3", "4", "5", "6", "7", "8", "9", "10", "15", "20", "25", "30" });
            this.UpdateTimeframeCombo = new KryptonComboBox { DropDownStyle = ComboBoxStyle.DropDownList };
            this.UpdateTimeframeCombo.Items.AddRange(new object[] { "Days", "Weeks", "Months" });
            this.AddPage("Updates", this.kryptonCheckBox1, new KryptonLabel { Text = "Every:" }, this.UpdateNumberCombo, this.UpdateTimeframeCombo);
            //
            // proxy
            //
            this.kryptonTextBox15 = new KryptonTextBox { Width = 300 };
            this.ProxyPortNumeric = new KryptonNumericUpDown { Maximum = 65535 };
            this.kryptonTextBox16 = new KryptonTextBox { Width = 300 };
            this.ProxyPasswordTextBox = new KryptonTextBox { Width = 300, PasswordChar = '*' };
            this.AddPage("Proxy", new KryptonLabel { Text = "Host:" }, this.kryptonTextBox15, new KryptonLabel { Text = "Port:" }, this.ProxyPortNumeric,
                new KryptonLabel { Text = "User name:" }, this.kryptonTextBox16, new KryptonLabel { Text = "Password:" }, this.ProxyPasswordTextBox);
            //
            // calculator
            //
            this.DecimalsComboBox = new KryptonComboBox { DropDownStyle = ComboBoxStyle.DropDownList };
            this.DecimalsComboBox.Items.AddRange(new object[] { "0", "1", "2", "3", "4", "5", "6", "7", "8", "9" });
            this.DisplayAnswerCombo = new KryptonComboBox { DropDownStyle = ComboBoxStyle.DropDownList, Width = 300 };
            this.DisplayAnswerCombo.Items.AddRange(new object[] { "The answer only", "The expression and the answer" });
            this.AddPage("Calculator", new KryptonLabel { Text = "Number of decimals:" }, this.DecimalsComboBox, new KryptonLabel { Text = "Display:" }, this.DisplayAnswerCombo);
            //
            // when nothing is found
            //
            this.kryptonCheckBox2 = new KryptonCheckBox { Text = "Ask what to do" };
            this.FirstChoiceRadio = new KryptonRadioButton { Text = "Search this computer with Everything" };
            this.SecondChoiceRadio = new KryptonRadioButton { Text = "Search the web" };
            this.ThirdChoiceRadio = new KryptonRadioButton { Text = "Return to the address bar" };
            this.AddPage("Not Found", this.kryptonCheckBox2, new KryptonLabel { Text = "Otherwise, or as the default answer:" }, this.FirstChoiceRadio, this.SecondChoiceRadio, this.ThirdChoiceRadio);
            //
            // bookmarks and history (Pro)
            //
            this.kryptonRadioButton6 = new KryptonRadioButton { Text = "Bookmarks" };
            this.kryptonRadioButton7 = new KryptonRadioButton { Text = "History" };
            this.kryptonRadioButton8 = new KryptonRadioButton { Text = "Bookmarks and history" };
            this.AddPage("Bookmarks", new KryptonLabel { Text = "The drop-down lists the browsers' (Pro):" }, this.kryptonRadioButton6, this.kryptonRadioButton7, this.kryptonRadioButton8);
            //
            // start menu, hotkey, run as administrator
            //
            this.kryptonCheckBox3 = new KryptonCheckBox { Text = "List the start menu's links" };
            this.AddPage("Start Menu", this.kryptonCheckBox3);
            this.kryptonCheckBox4 = new KryptonCheckBox { Text = "Enable the global hotkey" };
            this.hkControl1 = new HotkeyControl { Width = 200 };
            this.AddPage("Hotkey", this.kryptonCheckBox4, this.hkControl1);
            this.kryptonCheckBox5 = new KryptonCheckBox { Text = "Ctrl+Shift+Enter runs as administrator without asking" };
            this.AddPage("Administrator", this.kryptonCheckBox5);
            //
            // buttons
            //
            this.kryptonButton1 = new KryptonButton { Text = "OK" };
            this.kryptonButton1.Click += new EventHandler(this.OkButtonClick);
            this.kryptonButton2 = new KryptonButton { Text = "Cancel" };
            this.kryptonButton2.Click += new EventHandler(this.CancelButtonClick);
            this.kryptonButton3 = new KryptonButton { Text = "Help" };
            this.kryptonButton3.Click += new EventHandler(this.OpenHelpPage);
            this.kryptonButton4 = new KryptonButton { Text = "Reset" };
            this.kryptonButton4.Click += new EventHandler(this.ConfirmAndResetSettings);
            this.kryptonButton5 = new KryptonButton { Text = "Reload" };
            this.kryptonButton5.Click += new EventHandler(this.OnReloadRequested);
            FlowLayoutPanel buttons = new FlowLayoutPanel { Dock = DockStyle.Bottom, FlowDirection = FlowDirection.RightToLeft, AutoSize = true };
            buttons.Controls.AddRange(new Control[] { this.kryptonButton2, this.kryptonButton1, this.kryptonButton3, this.kryptonButton5, this.kryptonButton4 });
            //
            // ConfigurationForm
            //
            this.Controls.Add(this.kryptonNavigator1);
            this.Controls.Add(buttons);
            this.ClientSize = new Size(520, 440);
            this.FormBorderStyle = FormBorderStyle.FixedDialog;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.ShowInTaskbar = false;
            this.StartPosition = FormStartPosition.CenterScreen;
            this.KeyPreview = true;
            this.KeyDown += new KeyEventHandler(this.HandleEscapeKey);
            this.Text = "TalvaBex Address Bar Options";
        }

        /// <summary>
        /// Adds a navigator page that shows the controls from top to bottom.
        /// </summary>
        private void AddPage(string text, params Control[] controls)
        {
            FlowLayoutPanel panel = new FlowLayoutPanel { Dock = DockStyle.Fill, FlowDirection = FlowDirection.TopDown, WrapContents = false, AutoScroll = true, Padding = new Padding(8) };
            panel.Controls.AddRange(controls);
            KryptonPage page = new KryptonPage { Text = text };
            page.Controls.Add(panel);
            this.kryptonNavigator1.TabPages.Add(page);
        }
    }
}
