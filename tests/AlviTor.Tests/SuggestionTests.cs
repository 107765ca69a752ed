namespace AlviTor.Tests
{
    using System;
    using System.Collections.Generic;
    using System.ComponentModel;
    using System.Data.SQLite;
    using System.Drawing;
    using System.Drawing.Imaging;
    using System.IO;
    using System.Linq;
    using System.Net;
    using System.Net.Sockets;
    using System.Reflection;
    using System.Text;
    using System.Threading;
    using System.Windows.Forms;
    using ComponentFactory.Krypton.Toolkit;
    using global::AlviTor.Properties;
    using Xunit;

    /// <summary>
    /// The drop-down from the test's own Firefox, Chrome, desktop and Favorites folders.
    /// </summary>
    public sealed class SuggestionTests : IDisposable
    {
        private static readonly string[] Folders = { "XDG_CONFIG_HOME", "XDG_DATA_HOME", "XDG_DESKTOP_DIR" };
        private static readonly string Favorites = Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.UserProfile), "Favorites");
        private readonly Dictionary<string, string> saved = Folders.ToDictionary(name => name, Environment.GetEnvironmentVariable);
        private readonly string root = Path.Combine(Path.GetTempPath(), Path.GetRandomFileName());
        private Form window;

        public SuggestionTests()
        {
            //The settings file stays where the run's HOME puts it: the settings are read before the folders move.
            Settings.Default.Reload();
            Settings.Default.MABHistory = true;
            foreach (string name in Folders)
            {
                Environment.SetEnvironmentVariable(name, Directory.CreateDirectory(Path.Combine(this.root, name)).FullName);
            }

            Directory.CreateDirectory(Path.GetDirectoryName(FirefoxDb));
            Directory.CreateDirectory(Path.GetDirectoryName(ChromeDb));
        }

        private static string FirefoxDb => Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.ApplicationData), "Mozilla\\Firefox\\Profiles", "t.default-release", "places.sqlite");

        private static string ChromeDb => Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.LocalApplicationData), "Google", "Chrome", "User Data", "Default", "History");

        public void Dispose()
        {
            this.window?.Dispose();
            Settings.Default.MABHistory = true;
            Settings.Default.ProxyHost = string.Empty;
            foreach (var name in this.saved)
            {
                Environment.SetEnvironmentVariable(name.Key, name.Value);
            }

            Directory.Delete(this.root, true);
            if (Directory.Exists(Favorites))
            {
                Directory.Delete(Favorites, true);
            }
        }

        [Theory]
        [InlineData(true)]
        [InlineData(false)]
        public void ListHoldsEachSourceOnceChromeWithMABHistory(bool mabHistory)
        {
            MakeSources();
            Settings.Default.MABHistory = mabHistory;
            var items = Texts(this.StartPopulated(band => Map(band)["typed.example"] = Map(band)["https://example.org/"] = string.Empty));
            foreach (string item in new[] { "https://example.org/", "https://history.example/", "Example Site", "notes.txt", "Projects", "Fav Site", "typed.example", Environment.GetFolderPath(Environment.SpecialFolder.MyMusic) })
            {
                Assert.Single(items, item);
            }

            Assert.Equal(mabHistory ? 1 : 0, items.Count(item => item == "https://chrome.example/page"));
        }

        [Theory]
        [InlineData(null)]
        [InlineData("not a database")]
        public void MissingOrBrokenProfileGivesEmptySource(string content)
        {
            if (content != null)
            {
                File.WriteAllText(FirefoxDb, content);
                File.WriteAllText(ChromeDb, content);
            }

            Assert.Empty(Utility.GetFirefoxItems());
            Assert.Empty(Utility.GetChromeHistoryItems(Resources.GoogleChromeName));
            Assert.Equal(content != null, File.Exists(FirefoxDb) && File.Exists(ChromeDb));
        }

        [Fact]
        public void TypedTextNarrowsTheList()
        {
            MakeSources();
            AlviTor band = this.StartPopulated();
            int all = band.kryptonComboBoxAddressBar.Items.Count;
            band.kryptonComboBoxAddressBar.Text = "EXAM";
            Assert.Equal(new[] { "https://chrome.example/page", "https://example.org/", "https://history.example/", "Example Site" }, Texts(band));
            band.kryptonComboBoxAddressBar.Text = string.Empty;
            Assert.Equal(all, band.kryptonComboBoxAddressBar.Items.Count);
        }

        [Fact]
        public void DeleteUnderFreeLicenceKeepsTheItem()
        {
            MakeSources();
            AlviTor band = this.StartPopulated();
            band.kryptonComboBoxAddressBar.SelectedIndex = Texts(band).IndexOf("Fav Site");
            var keys = (HashSet<Keys>)typeof(KeyboardInfo).GetField("pressedKeys", BindingFlags.NonPublic | BindingFlags.Static).GetValue(null);
            string seen = null;
            keys.Add(Keys.Delete);
            TestHost.AnswerNextMessage(DialogResult.OK, text => seen = text);
            band.kryptonComboBoxAddressBar.Text = string.Empty;
            keys.Remove(Keys.Delete);

            Assert.Contains("not really", seen);
            Assert.Contains("Fav Site", Texts(band));
            Assert.True(File.Exists(Path.Combine(Favorites, "Fav Site.url")));
        }

        [Theory]
        [InlineData(true)]
        [InlineData(false)]
        public void RefreshFollowsNewHistoryOrChangedProfileOnly(bool history)
        {
            MakeSources();
            AlviTor band = this.StartPopulated();
            var worker = Field<BackgroundWorker>(band, "populateWorker");
            band.PopulateComboBoxWithTypedUrls(false, false);
            Assert.False(worker.IsBusy);

            if (history)
            {
                Map(band)["https://new.example/"] = "https://new.example/";
            }
            else
            {
                Sql(FirefoxDb, "INSERT INTO moz_places VALUES (9, 'https://new.example/', 'New', 0, 0, 0); INSERT INTO moz_bookmarks VALUES (9, 9, 2, 'New Mark')");
                File.SetLastWriteTimeUtc(FirefoxDb, DateTime.UtcNow.AddMinutes(1));
            }

            band.PopulateComboBoxWithTypedUrls(false, false);
            Assert.True(TestHost.Pump(() => !worker.IsBusy));
            Assert.Contains(history ? "https://new.example/" : "New Mark", Texts(band));
        }

        [Theory]
        [InlineData(false)]
        [InlineData(true)]
        public void FavIconIsFetchedOnceThenReadFromDisk(bool proxy)
        {
            var listener = new TcpListener(IPAddress.Loopback, 0);
            listener.Start();
            int port = ((IPEndPoint)listener.LocalEndpoint).Port;
            var requests = Serve(listener);
            string url = proxy ? "http://favicon.test/page" : "http://127.0.0.1:" + port + "/page";
            Settings.Default.ProxyHost = proxy ? "127.0.0.1" : string.Empty;
            Settings.Default.ProxyPort = port;
            AlviTor band = this.StartPopulated(b => Map(b)[url] = url);
            var worker = Field<BackgroundWorker>(band, "populateWorker");
            Assert.Empty(requests);
            for (int i = 0; i < 2; i++)
            {
                band.PopulateComboBoxWithTypedUrls(true, true);
                Assert.True(TestHost.Pump(() => !worker.IsBusy));
                Assert.Equal(new[] { "GET " + (proxy ? "http://favicon.test" : string.Empty) + "/favicon.ico HTTP/1.1" }, requests);
            }

            var item = band.kryptonComboBoxAddressBar.Items.Cast<KryptonListItem>().Single(i => i.ShortText == url);
            Assert.True(IsRed(item.Image));
            band.kryptonComboBoxAddressBar.SelectedItem = item;
            Assert.True(IsRed(Field<ButtonSpecAny>(band, "clearButtonSpec").Image));
            listener.Stop();
        }

        private static void MakeSources()
        {
            Sql(FirefoxDb, "CREATE TABLE moz_places (id, url, title, visit_count, hidden, typed); CREATE TABLE moz_bookmarks (id, fk, parent, title);" +
                "CREATE TABLE moz_bookmarks_roots (root_name, folder_id);" +
                "INSERT INTO moz_places VALUES (1, 'https://example.org/', 'Example', 3, 0, 1), (2, 'https://history.example/', 'History', 1, 0, 0);" +
                "INSERT INTO moz_bookmarks VALUES (1, NULL, 0, ''), (2, NULL, 1, 'menu'), (3, 1, 2, 'Example Site');" +
                "INSERT INTO moz_bookmarks_roots VALUES ('menu', 2)");
            Sql(ChromeDb, "CREATE TABLE urls (url, visit_count, hidden); INSERT INTO urls VALUES ('https://chrome.example/page', 5, 0), ('https://example.org/', 1, 0)");
            string desktop = Environment.GetFolderPath(Environment.SpecialFolder.DesktopDirectory);
            Directory.CreateDirectory(Path.Combine(desktop, "Projects"));
            File.WriteAllText(Path.Combine(desktop, "notes.txt"), string.Empty);
            Directory.CreateDirectory(Favorites);
            File.WriteAllText(Path.Combine(Favorites, "Fav Site.url"), "[InternetShortcut]\nURL=https://fav.example/");
        }

        private static void Sql(string database, string sql)
        {
            using (var connection = new SQLiteConnection("Data Source=" + database))
            using (var command = new SQLiteCommand(sql, connection))
            {
                connection.Open();
                command.ExecuteNonQuery();
            }
        }

        private static List<string> Serve(TcpListener listener)
        {
            var png = new MemoryStream();
            var red = new Bitmap(16, 16);
            Graphics.FromImage(red).Clear(Color.Red);
            red.Save(png, ImageFormat.Png);
            byte[] answer = Encoding.ASCII.GetBytes("HTTP/1.0 200 OK\r\n\r\n").Concat(png.ToArray()).ToArray();
            var requests = new List<string>();
            new Thread(() =>
            {
                try
                {
                    while (true)
                    {
                        using (var client = listener.AcceptTcpClient())
                        using (var reader = new StreamReader(client.GetStream()))
                        {
                            requests.Add(reader.ReadLine());
                            while (reader.ReadLine().Length > 0)
                            {
                            }

                            client.GetStream().Write(answer, 0, answer.Length);
                        }
                    }
                }
                catch (SocketException)
                {
                }
            }) { IsBackground = true }.Start();
            return requests;
        }

        private static bool IsRed(Image image)
        {
            return ((Bitmap)image).GetPixel(8, 8).ToArgb() == Color.Red.ToArgb();
        }

        private static T Field<T>(AlviTor band, string name)
        {
            return (T)typeof(AlviTor).GetField(name, BindingFlags.NonPublic | BindingFlags.Instance).GetValue(band);
        }

        private static Dictionary<string, string> Map(AlviTor band)
        {
            return Field<Dictionary<string, string>>(band, "caseInsensitiveMap");
        }

        private static List<string> Texts(AlviTor band)
        {
            return band.kryptonComboBoxAddressBar.Items.Cast<KryptonListItem>().Select(item => item.ShortText).ToList();
        }

        /// <summary>
        /// Starts the band (with the change) and waits for its first filling of the list.
        /// </summary>
        private AlviTor StartPopulated(Action<AlviTor> change = null)
        {
            AlviTor band = TestHost.StartBand(out this.window);
            change?.Invoke(band);
            Assert.True(TestHost.Pump(() => Field<object>(band, "listItems") != null && !Field<BackgroundWorker>(band, "populateWorker").IsBusy));
            return band;
        }
    }
}
