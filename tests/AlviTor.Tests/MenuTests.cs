namespace AlviTor.Tests
{
    using System;
    using System.ComponentModel;
    using System.Configuration;
    using System.Diagnostics;
    using System.IO;
    using System.Linq;
    using System.Net;
    using System.Net.Sockets;
    using System.Reflection;
    using System.Runtime.CompilerServices;
    using System.Text;
    using System.Threading.Tasks;
    using System.Windows.Forms;
    using App.Browsers;
    using CodeProject.SystemHotkey;
    using ComponentFactory.Krypton.Toolkit;
    using global::AlviTor.Properties;
    using Xunit;

    public class MenuTests
    {
        [Fact]
        public void ActivationIsRefusedAndTheLicenceStaysFree()
        {
            WithServer("license-server.py", string.Empty, port => WithBand(band =>
            {
                Settings.Default.LicenseAddress = "http://localhost:" + port + "/license";
                string seen = Click(band, MainContextMenu.Activate);
                Assert.Contains("Refused", seen);
                Assert.Contains("The licence stays Free.", seen);
                Assert.False(Utility.IsPro(band.licenseVerification));
            }));
        }

        [Fact]
        public void TrialExpiryTellsSoAndTurnsProSettingsBackToFree()
        {
            WithBand(band =>
            {
                Settings.Default.Palette = PaletteMode.SparkleBlue;
                Settings.Default.GoImagePath = "go.png";
                Settings.Default.BookmarksAndHistoryChoice = BookmarksAndHistoryChoice.History;
                string seen = null;
                TestHost.AnswerNextMessage(DialogResult.OK, text => seen = text);
                Call(band, "OnSettingChanging", Settings.Default, new SettingChangingEventArgs("IsProTrialExpired", null, null, true, false));
                Assert.Equal(StringTable.GetString(815), seen);
                Assert.Equal(PaletteMode.Office2007Silver, Settings.Default.Palette);
                Assert.Equal(string.Empty, Settings.Default.GoImagePath);
                Assert.Equal(BookmarksAndHistoryChoice.BookmarksAndHistory, Settings.Default.BookmarksAndHistoryChoice);
                seen = null;
                TestHost.AnswerNextMessage(DialogResult.OK, text => seen = text);
                Call(band, "SmallContextMenuItem_Click", new ToolStripMenuItem { Tag = MainContextMenu.ProTrialExpired }, EventArgs.Empty);
                Assert.Equal(StringTable.GetString(815), seen);
            });
        }

        [Fact]
        public void OptionsOpensTheOptionsDialog()
        {
            WithBand(band =>
            {
                bool opened = false;
                Timer timer = new Timer { Interval = 50 };
                timer.Tick += delegate
                {
                    Form form = Application.OpenForms.OfType<ConfigurationForm>().FirstOrDefault();
                    opened |= form != null;
                    form?.Close();
                };
                timer.Start();
                Click(band, MainContextMenu.Options, false);
                timer.Stop();
                Assert.True(opened);
            });
        }

        [Fact]
        public void HotkeyTurnsTheHotkeyOffAndOnAndTheMenuFollows()
        {
            WithBand(band =>
            {
                SystemHotkey hotkey = Field<SystemHotkey>(band, "systemHotkey");
                Assert.Equal(Shortcut.CtrlShiftA, hotkey.Shortcut);
                foreach (bool on in new[] { false, true })
                {
                    Click(band, MainContextMenu.Hotkey, false);
                    Assert.Equal(on, Settings.Default.EnableGlobalShortcutKey);
                    Assert.Equal(on ? Shortcut.CtrlShiftA : Shortcut.None, hotkey.Shortcut);
                    Assert.Equal(on ? "Disable Global Hotkey" : "Enable Global Hotkey", Item(band, MainContextMenu.Hotkey).Text);
                }
            });
        }

        [Fact]
        public void GlobalHotkeyFocusesTheBarAndOpensTheList()
        {
            WithBand(band =>
            {
                SystemHotkey hotkey = Field<SystemHotkey>(band, "systemHotkey");
                ((EventHandler)typeof(SystemHotkey).GetField("Pressed", BindingFlags.Instance | BindingFlags.NonPublic).GetValue(hotkey))(hotkey, EventArgs.Empty);
                Assert.True(TestHost.Pump(() => band.kryptonComboBoxAddressBar.DroppedDown));
                Assert.True(band.kryptonComboBoxAddressBar.ComboBox.Focused);
                Assert.False(band.HistoryListOpenedFromGlobalHotkey);
            });
        }

        [Fact]
        public void RefreshHistoryFillsTheListAgainWhenItHasItems()
        {
            WithBand(band =>
            {
                BackgroundWorker worker = Field<BackgroundWorker>(band, "populateWorker");
                band.timerPopulateComboBoxDropDown.Enabled = false;
                TestHost.Pump(() => !worker.IsBusy);
                band.kryptonComboBoxAddressBar.Items.Add(new KryptonListItem("item"));
                int runs = 0;
                worker.RunWorkerCompleted += delegate { runs++; };
                Click(band, MainContextMenu.RefreshHistory, false);
                Assert.True(TestHost.Pump(() => runs == 1));
            });
        }

        [Theory]
        [InlineData("1.0.0.0", "is the newest version")]
        [InlineData("9.1.0.0", "Version 9.1.0.0 is out")]
        [InlineData(null, "The update check failed")]
        public void UpdateReportsTheCheck(string newest, string expected)
        {
            WithUpdateServer(newest ?? "1.0.0.0", port => WithBand(band =>
            {
                Settings.Default.UpdateAddress = "http://localhost:" + (newest == null ? 1 : port) + "/version";
                Assert.Contains(expected, Click(band, MainContextMenu.Update));
            }));
        }

        [Fact]
        public void DueUpdateCheckOffersTheNewerVersionOnceUntilDueAgain()
        {
            WithUpdateServer("2.0.0.0", port => WithBand(band =>
            {
                Settings.Default.UpdateAddress = "http://localhost:" + port + "/version";
                string seen = null;
                TestHost.AnswerNextMessage(DialogResult.No, text => seen = text);
                Call(band, "CheckForUpdatesIfDue");
                Assert.Contains("Version 2.0.0.0", seen);
                seen = null;
                Timer answer = TestHost.AnswerNextMessage(DialogResult.No, text => seen = text);
                Call(band, "CheckForUpdatesIfDue");
                answer.Stop();
                Assert.Null(seen);
            }));
        }

        [Fact]
        public void NewerVersionWithoutItsPageOpensTheUpdateAddress()
        {
            string bin = Directory.CreateDirectory(Path.Combine(Path.GetTempPath(), Guid.NewGuid().ToString("N"))).FullName;
            File.WriteAllText(Path.Combine(bin, "xdg-open"), "#!/bin/sh\necho \"$*\" > " + bin + "/opened.txt\n");
            Process.Start("chmod", "+x " + bin + "/xdg-open").WaitForExit();
            string path = Environment.GetEnvironmentVariable("PATH");
            Environment.SetEnvironmentVariable("PATH", bin + ":" + path);
            File.WriteAllText(Path.Combine(bin, "version.txt"), "9.1.0.0\n");
            try
            {
                WithServer("update-server.py", Path.Combine(bin, "version.txt"), port => WithBand(band =>
                {
                    Settings.Default.UpdateAddress = "http://localhost:" + port + "/version";
                    TestHost.AnswerNextMessage(DialogResult.Yes);
                    Assert.True(Utility.CheckForUpdates(true));
                    Assert.True(TestHost.Pump(() => File.Exists(Path.Combine(bin, "opened.txt"))));
                    Assert.Equal(Settings.Default.UpdateAddress, File.ReadAllText(Path.Combine(bin, "opened.txt")).Trim());
                }));
            }
            finally
            {
                Environment.SetEnvironmentVariable("PATH", path);
                Directory.Delete(bin, true);
            }
        }

        [Fact]
        public void UpdateCheckGoesThroughTheProxyHost()
        {
            WithUpdateServer("3.0.0.0", port =>
            {
                // Loopback addresses bypass proxies: ask for this machine by name.
                string address = "http://" + Dns.GetHostName() + ":" + port + "/version";
                TcpListener proxy = new TcpListener(IPAddress.Loopback, 0);
                proxy.Start();
                Task<string> request = Task.Run(() =>
                {
                    using (TcpClient client = proxy.AcceptTcpClient())
                    {
                        string line = new StreamReader(client.GetStream()).ReadLine();
                        string body = new WebClient().DownloadString(new UriBuilder(line.Split(' ')[1]) { Host = "localhost" }.Uri);
                        byte[] response = Encoding.ASCII.GetBytes("HTTP/1.0 200 OK\r\nContent-Length: " + body.Length + "\r\n\r\n" + body);
                        client.GetStream().Write(response, 0, response.Length);
                        return line;
                    }
                });
                WithBand(band =>
                {
                    Settings.Default.UpdateAddress = address;
                    Settings.Default.ProxyHost = "localhost";
                    Settings.Default.ProxyPort = ((IPEndPoint)proxy.LocalEndpoint).Port;
                    Assert.Contains("Version 3.0.0.0", Click(band, MainContextMenu.Update));
                });
                proxy.Stop();
                Assert.StartsWith("GET " + address, request.Result);
            });
        }

        private static void WithBand(Action<AlviTor> test)
        {
            Form window = null;
            try
            {
                test(TestHost.StartBand(out window));
            }
            finally
            {
                window?.Dispose();
                Settings.Default.Reset();
            }
        }

        private static void WithUpdateServer(string newest, Action<int> test)
        {
            string file = Path.GetTempFileName();
            File.WriteAllText(file, newest + "\nhttp://localhost/download\n");
            WithServer("update-server.py", file, test);
            File.Delete(file);
        }

        private static void WithServer(string script, string arguments, Action<int> test, [CallerFilePath] string source = "")
        {
            string path = Path.Combine(Path.GetDirectoryName(source), "..", "..", "stubs", script);
            Process server = Process.Start(new ProcessStartInfo("python3", "\"" + path + "\" 0 " + arguments) { UseShellExecute = false, RedirectStandardOutput = true, RedirectStandardError = true });
            try
            {
                test(int.Parse(server.StandardOutput.ReadLine()));
            }
            finally
            {
                server.Kill();
            }
        }

        private static ToolStripItem Item(AlviTor band, MainContextMenu choice)
        {
            return band.GetContextMenuStrip().Items.Cast<ToolStripItem>().FirstOrDefault(i => Equals(i.Tag, choice));
        }

        private static string Click(AlviTor band, MainContextMenu choice, bool answer = true)
        {
            string seen = null;
            Timer timer = answer ? TestHost.AnswerNextMessage(DialogResult.No, text => seen = text) : null;
            Item(band, choice).PerformClick();
            timer?.Stop();
            return seen;
        }

        private static void Call(AlviTor band, string method, params object[] arguments)
        {
            typeof(AlviTor).GetMethod(method, BindingFlags.Instance | BindingFlags.NonPublic).Invoke(band, arguments);
        }

        private static T Field<T>(AlviTor band, string name)
        {
            return (T)typeof(AlviTor).GetField(name, BindingFlags.Instance | BindingFlags.NonPublic).GetValue(band);
        }
    }
}
