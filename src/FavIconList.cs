namespace AlviTor
{
    using System;
    using System.Collections.Generic;
    using System.Drawing;
    using System.IO;
    using System.Net;
    using System.Net.NetworkInformation;
    using App.Browsers;
    using global::AlviTor.Properties;

    /// <summary>
    /// The favicons of web sites, downloaded once and kept on disk.
    /// </summary>
    internal class FavIconList
    {
        private readonly HashSet<string> triedSites = new HashSet<string>();

        /// <summary>
        /// The site's favicon from the disk, downloaded first (through the proxy setting) when allowed; null when there is none.
        /// </summary>
        public Image GetURLFavIconImage(string url, bool download)
        {
            try
            {
                Uri uri = new Uri(url);
                string file = Path.Combine(Utility.GetUserDataDirectory(), "FavIcons", uri.Host + "_" + uri.Port + ".ico");
                if (!File.Exists(file))
                {
                    lock (this.triedSites)
                    {
                        if (!download || !this.triedSites.Add(file))
                        {
                            return null;
                        }
                    }

                    HttpWebRequest request = (HttpWebRequest)WebRequest.Create(uri.GetLeftPart(UriPartial.Authority) + "/favicon.ico");
                    request.Timeout = 5000;
                    if (!string.IsNullOrEmpty(Settings.Default.ProxyHost))
                    {
                        request.Proxy = ProxyFactory.CreateProxy(Settings.Default.ProxyHost, Settings.Default.ProxyPort, Settings.Default.ProxyUserName, Settings.Default.ProxyPassword);
                    }

                    using (WebResponse response = request.GetResponse())
                    using (MemoryStream data = new MemoryStream())
                    {
                        response.GetResponseStream().CopyTo(data);
                        data.Position = 0;
                        Image.FromStream(data).Dispose();
                        Directory.CreateDirectory(Path.GetDirectoryName(file));
                        File.WriteAllBytes(file, data.ToArray());
                    }
                }

                using (MemoryStream stream = new MemoryStream(File.ReadAllBytes(file)))
                using (Image image = Image.FromStream(stream))
                {
                    return new Bitmap(image, 16, 16);
                }
            }
            catch (Exception ex)
            {
                Utility.LogException("Getting the favicon of " + url, ex);
                return null;
            }
        }

        /// <summary>
        /// Whether a network is up; the sites whose favicon could not be downloaded are tried again.
        /// </summary>
        public bool CheckInternetConnection()
        {
            lock (this.triedSites)
            {
                this.triedSites.Clear();
            }

            return NetworkInterface.GetIsNetworkAvailable();
        }
    }
}
