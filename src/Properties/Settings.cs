namespace AlviTor.Properties
{
    /// <summary>
    /// The user's settings of the address bar.
    /// </summary>
    [global::System.Runtime.CompilerServices.CompilerGeneratedAttribute()]
    internal sealed partial class Settings : global::System.Configuration.ApplicationSettingsBase
    {
        private static Settings defaultInstance = ((Settings)(global::System.Configuration.ApplicationSettingsBase.Synchronized(new Settings())));

        public static Settings Default
        {
            get { return defaultInstance; }
        }

        /// <summary>
        /// Takes the settings of the earlier version. Mono keeps one settings file for all versions, and its own
        /// Upgrade blanks every setting there, so under Mono there is nothing to take.
        /// </summary>
        public new void Upgrade()
        {
            if (global::System.Type.GetType("Mono.Runtime") == null)
            {
                base.Upgrade();
            }
        }

        /// <summary>
        /// Saves the settings. Mono writes a setting that still holds its default value as blank, so each is set first.
        /// </summary>
        public override void Save()
        {
            foreach (global::System.Configuration.SettingsPropertyValue value in this.PropertyValues)
            {
                value.PropertyValue = value.PropertyValue;
            }

            base.Save();
        }

        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("")]
        public string ApplicationVersion
        {
            get { return ((string)(this["ApplicationVersion"])); }
            set { this["ApplicationVersion"] = value; }
        }

        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("BookmarksAndHistory")]
        public global::AlviTor.BookmarksAndHistoryChoice BookmarksAndHistoryChoice
        {
            get { return ((global::AlviTor.BookmarksAndHistoryChoice)(this["BookmarksAndHistoryChoice"])); }
            set { this["BookmarksAndHistoryChoice"] = value; }
        }

        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("0")]
        public int CalculatorDisplayAnswer
        {
            get { return ((int)(this["CalculatorDisplayAnswer"])); }
            set { this["CalculatorDisplayAnswer"] = value; }
        }

        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("2")]
        public int CalculatorNumberOfDecimals
        {
            get { return ((int)(this["CalculatorNumberOfDecimals"])); }
            set { this["CalculatorNumberOfDecimals"] = value; }
        }

        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("0")]
        public int CheckForUpdateNumberInt
        {
            get { return ((int)(this["CheckForUpdateNumberInt"])); }
            set { this["CheckForUpdateNumberInt"] = value; }
        }

        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("1")]
        public int CheckForUpdateTimeframeInt
        {
            get { return ((int)(this["CheckForUpdateTimeframeInt"])); }
            set { this["CheckForUpdateTimeframeInt"] = value; }
        }

        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("True")]
        public bool CheckForUpdates
        {
            get { return ((bool)(this["CheckForUpdates"])); }
            set { this["CheckForUpdates"] = value; }
        }

        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("")]
        public string CustomPalettePath
        {
            get { return ((string)(this["CustomPalettePath"])); }
            set { this["CustomPalettePath"] = value; }
        }

        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("2000-01-01")]
        public global::System.DateTime DateLastCheckedForUpdates
        {
            get { return ((global::System.DateTime)(this["DateLastCheckedForUpdates"])); }
            set { this["DateLastCheckedForUpdates"] = value; }
        }

        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("False")]
        public bool Donated
        {
            get { return ((bool)(this["Donated"])); }
            set { this["Donated"] = value; }
        }

        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("True")]
        public bool EnableGlobalShortcutKey
        {
            get { return ((bool)(this["EnableGlobalShortcutKey"])); }
            set { this["EnableGlobalShortcutKey"] = value; }
        }

        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("False")]
        public bool EnabledRunAsAdministrator
        {
            get { return ((bool)(this["EnabledRunAsAdministrator"])); }
            set { this["EnabledRunAsAdministrator"] = value; }
        }

        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("http://localhost:8160/?search=%s")]
        public string EverythingSearchAddress
        {
            get { return ((string)(this["EverythingSearchAddress"])); }
            set { this["EverythingSearchAddress"] = value; }
        }

        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("True")]
        public bool FirstRunPro
        {
            get { return ((bool)(this["FirstRunPro"])); }
            set { this["FirstRunPro"] = value; }
        }

        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("CtrlShiftA")]
        public global::System.Windows.Forms.Shortcut GlobalShortcutKey
        {
            get { return ((global::System.Windows.Forms.Shortcut)(this["GlobalShortcutKey"])); }
            set { this["GlobalShortcutKey"] = value; }
        }

        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("")]
        public string GoImagePath
        {
            get { return ((string)(this["GoImagePath"])); }
            set { this["GoImagePath"] = value; }
        }

        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("False")]
        public bool IsProTrial
        {
            get { return ((bool)(this["IsProTrial"])); }
            set { this["IsProTrial"] = value; }
        }

        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("False")]
        public bool IsProTrialExpired
        {
            get { return ((bool)(this["IsProTrialExpired"])); }
            set { this["IsProTrialExpired"] = value; }
        }

        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("False")]
        public bool IsRegisteredForUpdateForm
        {
            get { return ((bool)(this["IsRegisteredForUpdateForm"])); }
            set { this["IsRegisteredForUpdateForm"] = value; }
        }

        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("http://localhost:8152/alvitor/license")]
        public string LicenseAddress
        {
            get { return ((string)(this["LicenseAddress"])); }
            set { this["LicenseAddress"] = value; }
        }

        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("True")]
        public bool MABHistory
        {
            get { return ((bool)(this["MABHistory"])); }
            set { this["MABHistory"] = value; }
        }

        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("Search")]
        public global::AlviTor.NotFoundPromptChoice NotFoundPromptChoice
        {
            get { return ((global::AlviTor.NotFoundPromptChoice)(this["NotFoundPromptChoice"])); }
            set { this["NotFoundPromptChoice"] = value; }
        }

        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("False")]
        public bool OnLinkExecutionAlwaysRunOnOtherExplorerDotExe
        {
            get { return ((bool)(this["OnLinkExecutionAlwaysRunOnOtherExplorerDotExe"])); }
            set { this["OnLinkExecutionAlwaysRunOnOtherExplorerDotExe"] = value; }
        }

        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("")]
        public string OptionsImagePath
        {
            get { return ((string)(this["OptionsImagePath"])); }
            set { this["OptionsImagePath"] = value; }
        }

        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("Office2007Silver")]
        public global::ComponentFactory.Krypton.Toolkit.PaletteMode Palette
        {
            get { return ((global::ComponentFactory.Krypton.Toolkit.PaletteMode)(this["Palette"])); }
            set { this["Palette"] = value; }
        }

        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("")]
        public string ProxyHost
        {
            get { return ((string)(this["ProxyHost"])); }
            set { this["ProxyHost"] = value; }
        }

        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("")]
        public string ProxyPassword
        {
            get { return ((string)(this["ProxyPassword"])); }
            set { this["ProxyPassword"] = value; }
        }

        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("8080")]
        public int ProxyPort
        {
            get { return ((int)(this["ProxyPort"])); }
            set { this["ProxyPort"] = value; }
        }

        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("")]
        public string ProxyUserName
        {
            get { return ((string)(this["ProxyUserName"])); }
            set { this["ProxyUserName"] = value; }
        }

        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("http://localhost:8152/alvitor/purchase")]
        public string PurchaseAddress
        {
            get { return ((string)(this["PurchaseAddress"])); }
            set { this["PurchaseAddress"] = value; }
        }

        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("DisplayOverwriteStoreSearchCommand")]
        public global::AlviTor.SearchDisplay SearchDisplay
        {
            get { return ((global::AlviTor.SearchDisplay)(this["SearchDisplay"])); }
            set { this["SearchDisplay"] = value; }
        }

        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("True")]
        public bool ShowNotFoundPrompt
        {
            get { return ((bool)(this["ShowNotFoundPrompt"])); }
            set { this["ShowNotFoundPrompt"] = value; }
        }

        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("True")]
        public bool ShowStartMenuLinks
        {
            get { return ((bool)(this["ShowStartMenuLinks"])); }
            set { this["ShowStartMenuLinks"] = value; }
        }

        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("http://localhost:8151/alvitor/version.txt")]
        public string UpdateAddress
        {
            get { return ((string)(this["UpdateAddress"])); }
            set { this["UpdateAddress"] = value; }
        }
    }
}
