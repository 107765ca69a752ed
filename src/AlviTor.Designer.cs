namespace AlviTor
{
    using System;
    using System.ComponentModel;
    using System.Drawing;
    using System.Threading;
    using System.Windows.Forms;
    using CodeProject.SystemHotkey;
    using ComponentFactory.Krypton.Toolkit;
    using Resources = global::AlviTor.Properties.Resources;
    using Timer = System.Windows.Forms.Timer;

    public partial class AlviTor
    {
        private const string _RUN = " ";
        private const string _HTTP = "http://";
        private const string _WWW = "www.";
        private const string _MAILTO = "mailto:";
        private const string _URL_OPEN_SEPERATOR = "\"";
        private const string _URI_OPEN_SEPERATOR = "\" ";
        private const string _URI_ENCODE_REGEX_STRING = "%s";
        private const string _URI_ENCODE_REGEX_STRING_PLUS = "%S";
        private const string _INTERNET_EXPLORER = "iexplore.exe";
        private const string _TRAILING_FORWARD_SLASH = "/";
        private const string _TRAILING_BACK_SLASH = "\\";
        private const string _UNIVERSAL_PATH_WITH_QUES = @"\\?\";
        private const string _CHECKMENULINKS = "CheckMenuLinks";
        private const string _CHECKFORURL = "CheckForURL";
        private const string _CHECKUSERPROFILE = "CheckUserProfile";
        private const string _OPEN_FILE_DESKTOP = "OpenFileDesktop";
        private const string _OPENWEBNAMEDMAPPEDURI = "OpenWebNamedMappedURI";
        private const string _OPEN_NAMEDMAPPEDURI = "OpenNamedMappedURI";

        /// <summary>
        /// The start of a network path: two directory separators.
        /// </summary>
        private static readonly string UniversalNamingConvention = new string(System.IO.Path.DirectorySeparatorChar, 2);

        private void InitializeComponent()
        {
            this.components = new Container();
            this.kryptonPalette = new KryptonPalette();
            this.kryptonComboBoxAddressBar = new KryptonUltraComboBox();
            this.clearButtonSpec = new ButtonSpecAny();
            this.btnGo = new ButtonSpecAny();
            this.btnOptions = new ButtonSpecAny();
            this.timerPopulateComboBoxDropDown = new Timer(this.components);
            this.timerCheckForUpdates = new Timer(this.components);
            this.backgroundWorker = new BackgroundWorker();
            this.dropDownWorker = new BackgroundWorker();
            this.populateWorker = this.backgroundWorker;
            this.loadWorker = new BackgroundWorker();
            this.toolTip = new ToolTip(this.components);
            this.systemHotkey = new SystemHotkey(this.components);
            this.systemHotkey.Pressed += new EventHandler(this.OnGlobalHotkeyPressed);
            this.SuspendLayout();
            //
            // clearButtonSpec
            //
            this.clearButtonSpec.ToolTipTitle = "Item";
            //
            // btnGo
            //
            this.btnGo.Image = Resources.forward;
            this.btnGo.ToolTipTitle = "Go";
            this.btnGo.Click += new EventHandler(this.OnGoButtonClick);
            //
            // btnOptions
            //
            this.btnOptions.Image = Resources.advanced;
            this.btnOptions.ToolTipTitle = "Options";
            this.btnOptions.Click += new EventHandler(this.OnOptionsButtonClick);
            //
            // kryptonComboBoxAddressBar
            //
            this.kryptonComboBoxAddressBar.ButtonSpecs.AddRange(new ButtonSpecAny[] { this.btnOptions, this.btnGo, this.clearButtonSpec });
            this.kryptonComboBoxAddressBar.Dock = DockStyle.Fill;
            this.kryptonComboBoxAddressBar.DropDownStyle = ComboBoxStyle.DropDown;
            this.kryptonComboBoxAddressBar.Name = "kryptonComboBoxAddressBar";
            this.kryptonComboBoxAddressBar.KeyDown += new KeyEventHandler(this.HandleAddressBarKeyDown);
            this.kryptonComboBoxAddressBar.KeyDown += new KeyEventHandler(this.HandleAddressBarEnterKey);
            this.kryptonComboBoxAddressBar.DropDown += new EventHandler(this.HandleDropDownHotkey);
            this.kryptonComboBoxAddressBar.TextChanged += new EventHandler(this.HandleDropDownDelete);
            this.kryptonComboBoxAddressBar.SelectedValueChanged += new EventHandler(this.OnSelectedValueChangedOnce);
            //
            // timerPopulateComboBoxDropDown
            //
            this.timerPopulateComboBoxDropDown.Interval = 500;
            this.timerPopulateComboBoxDropDown.Enabled = true;
            this.timerPopulateComboBoxDropDown.Tick += new EventHandler(this.OnPopulateTimerTick);
            //
            // timerCheckForUpdates
            //
            this.timerCheckForUpdates.Interval = 3600000;
            this.timerCheckForUpdates.Tick += delegate { this.CheckForUpdatesIfDue(); };
            //
            // workers
            //
            this.backgroundWorker.WorkerSupportsCancellation = true;
            this.populateWorker.WorkerSupportsCancellation = true;
            this.populateWorker.DoWork += new DoWorkEventHandler(this.OnPopulateWorkerDoWork);
            //
            // AlviTor
            //
            this.Controls.Add(this.kryptonComboBoxAddressBar);
            this.MinimumSize = new Size(150, 24);
            this.Name = "AlviTor";
            this.Size = new Size(400, 24);
            this.MouseEnter += new EventHandler(this.OnFirstMouseEnter);
            this.ResumeLayout(false);
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing && this.components != null)
            {
                this.components.Dispose();
            }

            base.Dispose(disposing);
        }

        private void HandleUnhandledException(object sender, UnhandledExceptionEventArgs e)
        {
            Utility.LogException("Unhandled exception", e.ExceptionObject as Exception, e.IsTerminating);
        }

        private void HandleThreadExceptions(object sender, ThreadExceptionEventArgs e)
        {
            Utility.LogException("Unhandled thread exception", e.Exception);
        }

        private void KryptonComboBoxAddressBar_GotFocus(object sender, EventArgs e)
        {
            PopulateComboBoxWithTypedUrls(false, false);
        }

        /// <summary>
        /// Activates the window of the band and puts the keyboard focus into the address bar.
        /// </summary>
        private void RaiseKeyPressed()
        {
            Form host = this.FindForm();
            if (host != null)
            {
                host.Activate();
            }

            this.kryptonComboBoxAddressBar.Focus();
        }

        private sealed partial class NavigateWithPrompt
        {
            public string urlToLoad;

            public AlviTor Owner;
        }
    }
}
