namespace AlviTor
{
    using System;
    using System.Net;
    using System.Reflection;
    using System.Windows.Forms;
    using App.Browsers;
    using ComponentFactory.Krypton.Toolkit;
    using global::AlviTor.Licensing;
    using global::AlviTor.Properties;

    internal static partial class Utility
    {
        /// <summary>
        /// Whether the Pro features are unlocked by the licence.
        /// </summary>
        internal static bool IsPro(LicenseVerification license)
        {
            LicenseVerification.LicenseType status = license.LicenseStatus();
            return status != LicenseVerification.LicenseType.Free && !license.IsExpired();
        }

        internal static bool CanUpgrade(LicenseVerification license)
        {
            LicenseVerification.LicenseType status = license.LicenseStatus();
            return status == LicenseVerification.LicenseType.Free || status == LicenseVerification.LicenseType.Trial;
        }

        internal static bool OverHistoryLimit(LicenseVerification license)
        {
            return IsPro(license);
        }

        internal static bool BookmarksFilesPresent(LicenseVerification license)
        {
            return IsPro(license);
        }

        /// <summary>
        /// Reads the newest version (first line) and its download page (second line) from the update address
        /// and offers the page when it is newer; unless quiet, also says when the version is current or the check failed.
        /// </summary>
        internal static bool CheckForUpdates(bool quiet)
        {
            try
            {
                using (WebClient client = new WebClient())
                {
                    if (!string.IsNullOrEmpty(Settings.Default.ProxyHost))
                    {
                        client.Proxy = ProxyFactory.CreateProxy(Settings.Default.ProxyHost, Settings.Default.ProxyPort, Settings.Default.ProxyUserName, Settings.Default.ProxyPassword);
                    }

                    string[] lines = client.DownloadString(Settings.Default.UpdateAddress).Split('\n');
                    Version newest = new Version(lines[0].Trim());
                    Version current = Assembly.GetExecutingAssembly().GetName().Version;
                    if (newest > current)
                    {
                        if (MessageDialog.Show("Version " + newest + " is out. Open its download page?", StringTable.GetString(1564), MessageBoxButtons.YesNo, MessageBoxIcon.Question) == DialogResult.Yes)
                        {
                            OpenWebpage(lines.Length > 1 && lines[1].Trim().Length > 0 ? lines[1].Trim() : Settings.Default.UpdateAddress);
                        }
                    }
                    else if (!quiet)
                    {
                        MessageDialog.Show("Version " + current + " is the newest version.", StringTable.GetString(1564), MessageBoxButtons.OK, MessageBoxIcon.Information);
                    }
                }

                return true;
            }
            catch (Exception ex)
            {
                LogException("Checking for updates", ex);
                if (!quiet)
                {
                    MessageDialog.Show("The update check failed: " + ex.Message, StringTable.GetString(1564), MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
                }

                return false;
            }
        }

        /// <summary>
        /// Turns the Pro-only settings back to their free values and saves them.
        /// </summary>
        internal static void ApplySettingChange()
        {
            Settings.Default.Palette = PaletteMode.Office2007Silver;
            Settings.Default.GoImagePath = string.Empty;
            Settings.Default.OptionsImagePath = string.Empty;
            Settings.Default.BookmarksAndHistoryChoice = BookmarksAndHistoryChoice.BookmarksAndHistory;
            Settings.Default.Save();
        }
    }
}
