namespace AlviTor.Licensing
{
    using System;
    using System.IO;
    using System.Net;
    using global::AlviTor.Properties;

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

        /// <summary>
        /// The days of the Pro trial in use: none, as no trial was granted.
        /// </summary>
        public int DaysInUse
        {
            get { return 0; }
        }

        public string RegisteredToForAboutDialog
        {
            get { return "Registered to: " + this.LicenseStatus() + " License"; }
        }

        /// <summary>
        /// The licence's state: a licence comes only from the licence server, which granted none, so it is Free.
        /// </summary>
        public LicenseType LicenseStatus()
        {
            return LicenseType.Free;
        }

        public bool IsExpired()
        {
            return Properties.Settings.Default.IsProTrialExpired;
        }

        /// <summary>
        /// Asks the licence server for the action (a trial, an activation, an upgrade) and returns its answer.
        /// No key is made from it: the licence stays as it is.
        /// </summary>
        public string Request(string action)
        {
            using (WebClient client = new WebClient())
            {
                try
                {
                    return client.UploadString(Settings.Default.LicenseAddress, "product=" + Uri.EscapeDataString(this.product) + "&action=" + action);
                }
                catch (WebException ex)
                {
                    using (WebResponse response = ex.Response)
                    {
                        return response == null ? ex.Message : new StreamReader(response.GetResponseStream()).ReadToEnd();
                    }
                }
            }
        }
    }
}
