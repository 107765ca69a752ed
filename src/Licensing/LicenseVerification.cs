namespace AlviTor.Licensing
{
    /// <summary>
    /// The licence of the address bar.
    /// </summary>
    public class LicenseVerification
    {
        private readonly string product;

        public LicenseVerification(string product)
        {
            this.product = product;
        }

        public enum LicenseType
        {
            Free,
            Trial,
            Paid,
            Valid
        }

        public int DaysInUse
        {
            get { return 0; }
        }

        public string RegisteredToForAboutDialog
        {
            get { return "Registered to: Free License"; }
        }

        public LicenseType LicenseStatus()
        {
            return LicenseType.Free;
        }

        public bool IsExpired()
        {
            return Properties.Settings.Default.IsProTrialExpired;
        }
    }
}
