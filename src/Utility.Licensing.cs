namespace AlviTor
{
    using global::AlviTor.Licensing;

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

        internal static bool CheckForUpdates(bool quiet)
        {
            return false;
        }

        internal static void ApplySettingChange()
        {
        }
    }
}
