/*
 * Implements a COM-visible taskbar toolbar band that hosts the address combo box. The constructor
 * prepares icon lists, the license check and settings, builds the controls, browsers, autocomplete
 * and hotkey, then applies the palette and fonts. Its outer try catches failures from any of these
 * steps. After that try, it always calls UpdateContextMenu and then attaches the result; the menu
 * getters only return what that call built. The context menu objects are static, so all instances
 * share them. Most other members are small handlers that react to focus, mouse and setting
 * changes.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Configuration;
using System.Drawing;
using System.IO;
using System.Reflection;
using System.Runtime.InteropServices;
using System.Text;
using System.Windows.Forms;
using ComponentFactory.Krypton.Toolkit;
using BandObjectLib;
using AlviTor.Licensing;
using AlviTor.Properties;
using AlviTor.Browsers;
using vbAccelerator.Components.ImageList;
using ShellLib;
using CodeProject.SystemHotkey;
using Bestcode.MathParser;
using App.Browsers;
using Timer = System.Windows.Forms.Timer;
using Application = System.Windows.Forms.Application;
using MenuItem = System.Windows.Forms.MenuItem;
using MessageBoxButtons = System.Windows.Forms.MessageBoxButtons;
using MessageBoxIcon = System.Windows.Forms.MessageBoxIcon;
using Size = System.Drawing.Size;
using ToolStripMenuItem = System.Windows.Forms.ToolStripMenuItem;
using ToolStripSeparator = System.Windows.Forms.ToolStripSeparator;
using Resources = AlviTor.Properties.Resources;

namespace AlviTor {
[Guid("9F1411FE-697A-4345-B2FB-16E187F4B95F"), BandObjectAttribute("TalvaBex Address Bar", BandObjectStyle.TaskbarToolBar, HelpText = "TalvaBex Address Bar"), ComVisible(true)]
public partial class AlviTor : BandObject {
	/// <summary>
	/// Shell CSIDL value for the all-users desktop folder, in the form SHGetSpecialFolderPath takes
	/// as nFolder.
	/// </summary>
	private const int CsidlCommonDesktopDirectory = 25;

	/// <summary>
	/// Shell CSIDL value for the all-users Start menu folder.
	/// </summary>
	private const int CsidlCommonStartMenu = 22;

	private bool isInitialized;

	private BackgroundWorker backgroundWorker;

	private Image emptySheetIcon;

	private string[] keywords;

	private MathParser mathParser;

	private SysImageList sysImageList;

	private FavIconList favIconList;

	private bool isBusy;

	internal LicenseVerification licenseVerification;

	private static ContextMenuStrip contextMenuStrip;

	private static ContextMenu contextMenu;

	/// <summary>
	/// Lookups ignore case using invariant-culture rules, so keys differing only in letter case
	/// collide.
	/// </summary>
	private Dictionary<string, string> caseInsensitiveMap;

	private ShellAutoComplete autoComplete;

	private SystemHotkey systemHotkey;

	private ToolTip toolTip;

	public KryptonUltraComboBox kryptonComboBoxAddressBar;

	public ButtonSpecAny btnGo;

	public ButtonSpecAny btnOptions;

	private IContainer components;

	private List<BaseBrowser> browsers;

	private KryptonContextMenuItems contextMenuItems;

	private ButtonSpecAny clearButtonSpec;

	public Timer timerPopulateComboBoxDropDown;

	private BackgroundWorker dropDownWorker;

	public KryptonPalette kryptonPalette;

	private BackgroundWorker populateWorker;

	public Timer timerCheckForUpdates;

	private BackgroundWorker loadWorker;

	private bool firstRunChecked;

	private bool historyListOpenedFromGlobalHotkey;

	[DllImport("shell32.dll", EntryPoint = "SHGetSpecialFolderPath")]
	private static extern bool SHGetSpecialFolderPath(IntPtr hwndOwner, [Out] StringBuilder lpszPath, int nFolder, bool fCreate);

	/// <summary>
	/// Starts at construction time, not at the first drop-down.
	/// </summary>
	private System.DateTime lastDropDownTime = System.DateTime.Now;

	/// <summary>
	/// Stays IntPtr.Zero unless the constructor gets far enough to read the combo box handle.
	/// </summary>
	private IntPtr comboBoxHandle = IntPtr.Zero;

	/// <summary>
	/// A ConfigurationErrorsException is logged and reported, and the config file is handed to
	/// HandleCorruptConfig. That file is taken from the inner configuration exception when there is
	/// one, otherwise from the outer one. Any other exception is logged and triggers
	/// Application.Exit.
	/// </summary>
	public AlviTor() {
		try {
			AssemblyLoader.RegisterResourceResolver();
			this.sysImageList = new SysImageList(SysImageListSize.smallIcons);
			this.favIconList = new FavIconList();
			this.licenseVerification = new LicenseVerification(StringTable.GetString(10770));
			this.caseInsensitiveMap = new Dictionary<string, string>(StringComparer.InvariantCultureIgnoreCase);
			// Ten string-table entries are loaded eagerly here.
			this.keywords = new string[]
			{
				StringTable.GetString(10809),
				StringTable.GetString(1755),
				StringTable.GetString(3827),
				StringTable.GetString(3276),
				StringTable.GetString(10812),
				StringTable.GetString(10815),
				StringTable.GetString(10818),
				StringTable.GetString(10821),
				StringTable.GetString(10826),
				StringTable.GetString(10831)
			};
			// Catches exceptions from any thread; the next line catches unhandled exceptions
			// raised on the UI thread.
			AppDomain.CurrentDomain.UnhandledException += this.HandleUnhandledException;
			Application.ThreadException += this.HandleThreadExceptions;
			base.IntegralSize = new Size(1, 1);
			Assembly assembly = Assembly.GetExecutingAssembly();
			Version version = assembly.GetName().Version;
			// Upgrade pulls user settings forward from the previous version. Stamping and saving
			// the current version keeps the upgrade from running again until the assembly version
			// changes.
			if (Settings.Default.ApplicationVersion != version.ToString()) {
				Settings.Default.Upgrade();
				Settings.Default.ApplicationVersion = version.ToString();
				Settings.Default.Save();
			}
			try {
				// If reading or checking the stored choice fails, the catch below also resets it
				// to Search; the next block does the same for the bookmarks and history choice.
				if (string.IsNullOrEmpty(Settings.Default.NotFoundPromptChoice.ToString())) {
					Settings.Default.NotFoundPromptChoice = NotFoundPromptChoice.Search;
				}
			}
			catch (Exception) {
				Settings.Default.NotFoundPromptChoice = NotFoundPromptChoice.Search;
			}
			try {
				if (string.IsNullOrEmpty(Settings.Default.BookmarksAndHistoryChoice.ToString())) {
					Settings.Default.BookmarksAndHistoryChoice = BookmarksAndHistoryChoice.BookmarksAndHistory;
				}
			}
			catch (Exception) {
				Settings.Default.BookmarksAndHistoryChoice = BookmarksAndHistoryChoice.BookmarksAndHistory;
			}
			Application.EnableVisualStyles();
			this.InitializeComponent();
			KeyboardInfo.StartTracking();
			this.SetupBaseBrowsers();
			this.SetupAutoCompleteCollection();
			this.RegisterHotKey();
			// The handler is attached only while the trial has not expired, so later setting
			// changes are ignored once it has.
			if (!Settings.Default.IsProTrialExpired) {
				Settings.Default.SettingChanging += this.OnSettingChanging;
			}
			this.ApplyUpdateCheckSetting();
			this.kryptonComboBoxAddressBar.IntegralHeight = true;
			// An empty path makes GetPathIcon return EmptySheetIcon directly.
			this.clearButtonSpec.Image = this.GetPathIcon(string.Empty, false);
			// Reading Handle forces the native combo box window to be created if it does not exist
			// yet.
			this.comboBoxHandle = this.kryptonComboBoxAddressBar.ComboBox.Handle;
			this.LoadCustomButtonImages();
			try {
				this.kryptonComboBoxAddressBar.ResetPalette();
				this.kryptonComboBoxAddressBar.ResetPaletteMode();
				PaletteMode palette = Settings.Default.Palette;
				// A custom palette needs all four conditions: Custom mode, a non-null path, an
				// existing file and a pro license. A null load result falls back to
				// Office2007Silver, as does Global mode or any exception here.
				if (palette == PaletteMode.Custom && Settings.Default.CustomPalettePath != null && File.Exists(Settings.Default.CustomPalettePath) && Utility.IsPro(this.licenseVerification)) {
					KryptonPalette customPalette = Utility.LoadPalette(Settings.Default.CustomPalettePath);
					if (customPalette != null) {
						this.kryptonComboBoxAddressBar.Palette = customPalette;
					}
					else {
						Settings.Default.Palette = PaletteMode.Office2007Silver;
						this.kryptonComboBoxAddressBar.PaletteMode = PaletteMode.Office2007Silver;
					}
				}
				else if (Settings.Default.Palette == PaletteMode.Global) {
					Settings.Default.Palette = PaletteMode.Office2007Silver;
					this.kryptonComboBoxAddressBar.PaletteMode = PaletteMode.Office2007Silver;
				}
			}
			catch (Exception) {
				Settings.Default.Palette = PaletteMode.Office2007Silver;
				this.kryptonComboBoxAddressBar.PaletteMode = PaletteMode.Office2007Silver;
			}
			this.Refresh();
			this.LoadKeywords();
			this.kryptonComboBoxAddressBar.LostFocus += this.OnAddressBarLostFocus;
			this.kryptonComboBoxAddressBar.GotFocus += this.KryptonComboBoxAddressBar_GotFocus;
			this.kryptonComboBoxAddressBar.Focus();
			// Uses the palette's button-panel long-text font name and size, but bold, for the list
			// items.
			Font contentLongTextFont = this.kryptonPalette.GetContentLongTextFont(PaletteContentStyle.ButtonPanel, PaletteState.Normal);
			this.kryptonComboBoxAddressBar.StateCommon.Item.Content.LongText.Font = new Font(contentLongTextFont.Name, contentLongTextFont.SizeInPoints, FontStyle.Bold);
			// NotCheckButton makes these plain push buttons with no checked state.
			this.btnGo.Checked = ButtonCheckState.NotCheckButton;
			this.btnOptions.Checked = ButtonCheckState.NotCheckButton;
			this.clearButtonSpec.Checked = ButtonCheckState.NotCheckButton;
		}
		catch (ConfigurationErrorsException ex) {
			try {
				Utility.LogException(StringTable.GetString(10836), ex, true);
				string filename = ((ex.InnerException as ConfigurationErrorsException) ?? ex).Filename;
				MessageDialog.Show(StringTable.GetString(10963), StringTable.GetString(11639), MessageBoxButtons.OK, MessageBoxIcon.Hand);
				Utility.HandleCorruptConfig(filename);
			}
			catch (Exception ex2) {
				Utility.LogException(StringTable.GetString(11722), ex2, true);
			}
		}
		catch (Exception ex) {
			Utility.LogException(StringTable.GetString(11872), ex, true);
			Application.Exit();
		}
		// Runs even after a caught exception above, so the band always gets a menu. On Vista or
		// later the classic ContextMenu is used, otherwise the strip.
		this.UpdateContextMenu();
		if (Utility.IsOSVistaOrGreater()) {
			this.ContextMenu = this.GetContextMenu();
		}
		else {
			this.ContextMenuStrip = this.GetContextMenuStrip();
		}
	}

	public bool HistoryListOpenedFromGlobalHotkey {
		get {
			return this.historyListOpenedFromGlobalHotkey;
		}
		set {
			this.historyListOpenedFromGlobalHotkey = value;
		}
	}

	public Image EmptySheetIcon {
		get {
			// The image is loaded on first use. If loading fails, the error is swallowed and null
			// is returned, and the next read tries again.
			if (this.emptySheetIcon == null) {
				try {
					this.emptySheetIcon = Utility.LoadImageResource(StringTable.GetString(761));
				}
				catch {
				}
			}
			return this.emptySheetIcon;
		}
		set {
			this.emptySheetIcon = value;
		}
	}

	private void ApplyUpdateCheckSetting() {
		if (Settings.Default.CheckForUpdates) {
			this.timerCheckForUpdates.Enabled = true;
		}
		else {
			this.timerCheckForUpdates.Enabled = false;
		}
	}

	private void OnSettingChanging(object sender, SettingChangingEventArgs e) {
		string settingName = e.SettingName;
		// Matches the setting name case-insensitively against a string-table entry.
		int num = string.Compare(settingName, StringTable.GetString(780), true);
		if (num == 0) {
			bool flag = (bool)Settings.Default.PropertyValues[settingName].PropertyValue;
			// Acts only when that boolean setting changes from false to true.
			bool flag2 = !flag && (bool)e.NewValue;
			if (flag2) {
				// Unsubscribing first makes the prompt and ApplySettingChange run at most once per
				// instance, even if applying raises further setting changes.
				Settings.Default.SettingChanging -= this.OnSettingChanging;
				try {
					MessageDialog.Show(StringTable.GetString(815), StringTable.GetString(1223));
					Utility.ApplySettingChange();
				}
				catch {
				}
			}
		}
	}

	private void OnFirstMouseEnter(object sender, EventArgs e) {
		// Detaches itself, so the first-run check happens only on the first mouse entry.
		this.MouseEnter -= this.OnFirstMouseEnter;
		bool firstRunPro = Settings.Default.FirstRunPro;
		// The configuration form is shown only for a first run that is not licensed pro and whose
		// trial has not expired. FirstRunPro is cleared and saved before the form opens.
		if (firstRunPro) {
			bool flag = Utility.IsPro(this.licenseVerification);
			if (!flag) {
				bool flag2 = !Settings.Default.IsProTrialExpired;
				if (flag2) {
					Settings.Default.FirstRunPro = false;
					Settings.Default.Save();
					this.ShowConfigurationForm(true, false);
				}
			}
		}
		// The update check runs on that first entry whether or not the form was shown.
		this.CheckForUpdatesIfDue();
	}

	public void LoadCustomButtonImages() {
		// Without a pro license the button images are left untouched.
		bool flag = Utility.IsPro(this.licenseVerification);
		if (flag) {
			bool flag2 = !string.IsNullOrEmpty(Settings.Default.GoImagePath);
			if (flag2) {
				try {
					// A set path whose file is missing leaves the current image in place; only a
					// load failure or an empty path restores the default.
					bool flag3 = File.Exists(Settings.Default.GoImagePath);
					if (flag3) {
						Image image = Image.FromFile(Settings.Default.GoImagePath);
						this.btnGo.Image = image;
					}
				}
				catch {
					this.btnGo.Image = Resources.forward;
				}
			}
			else {
				this.btnGo.Image = Resources.forward;
			}
			bool flag4 = !string.IsNullOrEmpty(Settings.Default.OptionsImagePath);
			if (flag4) {
				try {
					bool flag5 = File.Exists(Settings.Default.OptionsImagePath);
					if (flag5) {
						Image image2 = Image.FromFile(Settings.Default.OptionsImagePath);
						this.btnOptions.Image = image2;
					}
				}
				catch {
					this.btnOptions.Image = Resources.advanced;
				}
			}
			else {
				this.btnOptions.Image = Resources.advanced;
			}
		}
	}

	private void OnAddressBarLostFocus(object sender, EventArgs e) {
		// Re-enables the timer that repopulates the drop-down after focus leaves, and clears the
		// text selection.
		this.timerPopulateComboBoxDropDown.Enabled = true;
		this.kryptonComboBoxAddressBar.Select(0, 0);
	}

	public ContextMenu GetContextMenu() {
		return contextMenu;
	}

	public ContextMenuStrip GetContextMenuStrip() {
		return contextMenuStrip;
	}

	/// <summary>
	/// The caller must invoke this before GetContextMenu or GetContextMenuStrip, because those only
	/// return the static fields built here. Because the menus are shared, the click handlers end up
	/// bound to the instance that rebuilt them last.
	/// </summary>
	public void UpdateContextMenu() {
		Dictionary<string, MainContextMenu> menuItems = new Dictionary<string, MainContextMenu>();
		bool flag = Utility.IsPro(this.licenseVerification);
		// Unlicensed users see either the expired notice or the trial offer, followed by a
		// separator.
		if (!flag) {
			bool flag2 = this.licenseVerification.IsExpired();
			if (flag2) {
				menuItems.Add(StringTable.GetString(1300), MainContextMenu.ProTrialExpired);
			}
			else {
				menuItems.Add(StringTable.GetString(1379), MainContextMenu.StartProTrial);
			}
			// Each separator gets a fresh GUID key, because Dictionary.Add throws on duplicate
			// keys.
			menuItems.Add(Guid.NewGuid().ToString(), MainContextMenu.Separator);
		}
		bool flag3 = Utility.CanUpgrade(this.licenseVerification);
		if (flag3) {
			menuItems.Add(StringTable.GetString(1426), MainContextMenu.Upgrade);
			menuItems.Add(StringTable.GetString(1497), MainContextMenu.Activate);
			menuItems.Add(Guid.NewGuid().ToString(), MainContextMenu.Separator);
		}
		menuItems.Add(StringTable.GetString(1564), MainContextMenu.Update);
		menuItems.Add(StringTable.GetString(1601), MainContextMenu.Options);
		menuItems.Add(Guid.NewGuid().ToString(), MainContextMenu.Separator);
		// Both branches add the Hotkey kind; only the label text depends on whether the global
		// shortcut is enabled.
		if (Settings.Default.EnableGlobalShortcutKey) {
			menuItems.Add(StringTable.GetString(1618), MainContextMenu.Hotkey);
		}
		else {
			menuItems.Add(StringTable.GetString(1663), MainContextMenu.Hotkey);
		}
		menuItems.Add(StringTable.GetString(1706), MainContextMenu.RefreshHistory);
		if (Utility.IsOSVistaOrGreater()) {
			if (contextMenu == null) {
				contextMenu = new ContextMenu();
			}
			// Clearing first keeps repeated calls from duplicating entries.
			contextMenu.MenuItems.Clear();
			foreach (string key in menuItems.Keys) {
				MainContextMenu mainContextMenu;
				menuItems.TryGetValue(key, out mainContextMenu);
				MenuItem menuItem = new MenuItem();
				// In the classic menu a separator is a MenuItem whose text comes from the string
				// table, not a separate object.
				if (mainContextMenu == MainContextMenu.Separator) {
					menuItem.Text = StringTable.GetString(1755);
				}
				else {
					menuItem.Text = key;
				}
				menuItem.Tag = mainContextMenu;
				menuItem.Click += this.SmallContextMenuItem_Click;
				contextMenu.MenuItems.Add(menuItem);
			}
			// Only the menu type for the current OS is rebuilt on each call.
			return;
		}
		if (contextMenuStrip == null) {
			contextMenuStrip = new ContextMenuStrip();
		}
		contextMenuStrip.Items.Clear();
		foreach (string key in menuItems.Keys) {
			MainContextMenu mainContextMenu;
			menuItems.TryGetValue(key, out mainContextMenu);
			// The strip uses real ToolStripSeparator objects, which get no Tag or click handler.
			if (mainContextMenu == MainContextMenu.Separator) {
				contextMenuStrip.Items.Add(new ToolStripSeparator());
			}
			else {
				ToolStripMenuItem toolStripMenuItem = new ToolStripMenuItem();
				toolStripMenuItem.Text = key;
				toolStripMenuItem.Tag = mainContextMenu;
				toolStripMenuItem.Click += this.SmallContextMenuItem_Click;
				// Every non-separator kind this method adds has its own icon case.
				switch (mainContextMenu) {
				case MainContextMenu.Activate:
					toolStripMenuItem.Image = Utility.LoadImageResource(StringTable.GetString(1758));
					break;
				case MainContextMenu.Hotkey:
					toolStripMenuItem.Image = Utility.LoadImageResource(StringTable.GetString(1773));
					break;
				case MainContextMenu.Options:
					toolStripMenuItem.Image = Utility.LoadImageResource(StringTable.GetString(1792));
					break;
				case MainContextMenu.ProTrialExpired:
					toolStripMenuItem.Image = Utility.LoadImageResource(StringTable.GetString(1817));
					break;
				case MainContextMenu.StartProTrial:
					toolStripMenuItem.Image = Utility.LoadImageResource(StringTable.GetString(1834));
					break;
				case MainContextMenu.RefreshHistory:
					toolStripMenuItem.Image = Utility.LoadImageResource(StringTable.GetString(1861));
					break;
				case MainContextMenu.Update:
					toolStripMenuItem.Image = Utility.LoadImageResource(StringTable.GetString(1896));
					break;
				case MainContextMenu.Upgrade:
					toolStripMenuItem.Image = Utility.LoadImageResource(StringTable.GetString(1923));
					break;
				}
				contextMenuStrip.Items.Add(toolStripMenuItem);
			}
		}
	}
}
}
