namespace AlviTor.Tests
{
    using System;
    using System.Collections.Generic;
    using System.Diagnostics;
    using System.IO;
    using System.Linq;
    using System.Reflection;
    using System.Windows.Forms;
    using App.Browsers;
    using ComponentFactory.Krypton.Toolkit;
    using global::AlviTor.Browsers;
    using Microsoft.Win32;
    using Xunit;
    using Settings = global::AlviTor.Properties.Settings;

    /// <summary>
    /// Opening what is typed, through the band's dispatcher; xdg-open, a browser and programs that record how they
    /// were started come first on PATH.
    /// </summary>
    public class NavigationTests : IDisposable
    {
        private const BindingFlags Private = BindingFlags.NonPublic | BindingFlags.Instance;
        private readonly string dir = Path.Combine(Path.GetTempPath(), "alvitor-nav-" + Guid.NewGuid().ToString("N"));
        private readonly string home = Environment.GetEnvironmentVariable("HOME");
        private readonly string path = Environment.GetEnvironmentVariable("PATH");
        private readonly Form window;
        private readonly AlviTor band;

        public NavigationTests()
        {
            Directory.CreateDirectory(Path.Combine(this.dir, "bin"));
            foreach (string name in new[] { "bin/xdg-open", "bin/firefox", "bin/prog", "bin/my tool.sh", "my prog" })
            {
                File.WriteAllText(Path.Combine(this.dir, name), "#!/bin/sh\necho \"" + Path.GetFileName(name) + " $*\" >> " + this.dir + "/started.txt\n");
            }

            Process.Start("chmod", "-R +x " + this.dir).WaitForExit();
            Environment.SetEnvironmentVariable("PATH", this.dir + "/bin:" + this.path);
            this.band = TestHost.StartBand(out this.window);
        }

        public void Dispose()
        {
            this.window.Dispose();
            Environment.SetEnvironmentVariable("PATH", this.path);
            Environment.SetEnvironmentVariable("BROWSER", null);
            Settings.Default.Reload();
            Directory.Delete(this.dir, true);
        }

        [Fact]
        public void KnownFolderNameOpensTheFolderThroughExplorer()
        {
            this.Open("Documents");
            Assert.True(this.Started("xdg-open " + this.home));
        }

        [Fact]
        public void OpenedTextIsListedAndKeptForTheNextStart()
        {
            string share = "//server/" + Guid.NewGuid().ToString("N");
            this.Open(share);
            Assert.Contains(share, this.band.kryptonComboBoxAddressBar.Items.Cast<object>().Select(item => item.ToString()));
            Form second;
            AlviTor next = TestHost.StartBand(out second);
            using (second)
            {
                Assert.Equal(share, ((Dictionary<string, string>)typeof(AlviTor).GetField("caseInsensitiveMap", Private).GetValue(next))[share.ToUpper()]);
            }

            Assert.Equal(share, Utility.GetHistory(share).Path);
        }

        [Theory]
        [InlineData("explorer #")]
        [InlineData("explorer /e,")]
        public void ExplorerCommandOpensItsFolder(string command)
        {
            string folder = Directory.CreateDirectory(Path.Combine(this.dir, "Explorer Docs")).FullName;
            this.Open(command + folder);
            Assert.True(this.Started("xdg-open " + folder));
        }

        [Theory]
        [InlineData("prog one two", "prog one two")]
        [InlineData("my tool.sh one", "my tool.sh one")]
        [InlineData("~/my prog one", "my prog one")]
        public void ProgramStartsWithItsArguments(string command, string started)
        {
            this.Open(command.Replace("~", this.dir));
            Assert.True(this.Started(started));
        }

        [Fact]
        public void SeveralEntriesOpenWebAddressesTogetherInTheDefaultBrowser()
        {
            Environment.SetEnvironmentVariable("BROWSER", Path.Combine(this.dir, "bin/firefox"));
            this.Open("http://a.example/;http://b.example/;" + this.dir);
            Assert.True(this.Started("firefox http://a.example/ http://b.example/"));
            Assert.True(this.Started("xdg-open " + this.dir));
        }

        [Theory]
        [InlineData("//server/share/", "xdg-open smb://server/share")]
        [InlineData("example.com", "xdg-open http://www.example.com")]
        [InlineData("docs.example.org", "xdg-open http://docs.example.org")]
        [InlineData("my bookmark", "xdg-open http://bookmark.example/")]
        [InlineData("desk \"note\".txt", "xdg-open ~/Desktop/desk \"note\".txt")]
        [InlineData("Home Note.txt", "xdg-open ~/Home Note.txt")]
        public void NameOpensWhatItStandsFor(string text, string started)
        {
            Directory.CreateDirectory(Path.Combine(this.home, "Desktop"));
            File.WriteAllText(Path.Combine(this.home, "Desktop", "desk \"note\".txt"), string.Empty);
            File.WriteAllText(Path.Combine(this.home, "Home Note.txt"), string.Empty);
            BookmarkBrowser bookmarks = new BookmarkBrowser();
            bookmarks.ItemsBookmarks["my bookmark"] = "http://bookmark.example/";
            typeof(AlviTor).GetField("browsers", Private).SetValue(this.band, new List<BaseBrowser> { bookmarks });
            try
            {
                this.Open(text);
                Assert.True(this.Started(started.Replace("~", this.home)));
            }
            finally
            {
                File.Delete(Path.Combine(this.home, "Desktop", "desk \"note\".txt"));
                File.Delete(Path.Combine(this.home, "Home Note.txt"));
            }
        }

        [Fact]
        public void KeywordSearchOpensTheStoredAddressWithTheEncodedTerm()
        {
            string key = @"Software\Talmedor Technologies\alviTor\kw";
            Registry.CurrentUser.CreateSubKey(key).SetValue(string.Empty, "http://search.example/?q=%s");
            try
            {
                this.Open("kw hello world&x");
                Assert.True(this.Started("xdg-open http://search.example/?q=hello+world%26x"));
            }
            finally
            {
                Registry.CurrentUser.DeleteSubKeyTree(key);
            }
        }

        [Theory]
        [InlineData(true, NotFoundPromptChoice.Search, "xdg-open http://localhost:8160/?search=zq+nothing")]
        [InlineData(false, NotFoundPromptChoice.WebSearchWithGoogle, "xdg-open https://www.google.com/search?q=zq+nothing?")]
        public void NotFoundTextFollowsThePromptOrTheStoredChoice(bool prompt, NotFoundPromptChoice choice, string started)
        {
            Settings.Default.ShowNotFoundPrompt = prompt;
            Settings.Default.NotFoundPromptChoice = choice;
            string seen = null;
            using (TestHost.AnswerNextMessage(DialogResult.Yes, text => seen = text))
            {
                this.Open("zq nothing");
                Assert.True(this.Started(started));
            }

            Assert.Equal(prompt, seen != null && seen.Contains("\"zq nothing\" was not found"));
            Dictionary<string, string> history = (Dictionary<string, string>)typeof(AlviTor).GetField("caseInsensitiveMap", Private).GetValue(this.band);
            Assert.True(TestHost.Pump(() => history.ContainsValue(started.Substring(9))));
        }

        [Theory]
        [InlineData(Keys.Control, "~/bin/prog", "xdg-open ~/bin/prog")]
        [InlineData(Keys.Shift, "~/bin/prog", "prog")]
        [InlineData(Keys.Control | Keys.Shift, "\"~/bin/prog\" one", "prog one")]
        public void EnterWithModifiersRunsThroughExplorerTheShellOrAsAdministrator(Keys modifiers, string text, string started)
        {
            this.band.kryptonComboBoxAddressBar.Text = text.Replace("~", this.dir);
            using (TestHost.AnswerNextMessage(DialogResult.Yes))
            {
                this.Press(Keys.Return | modifiers);
                Assert.True(this.Started(started.Replace("~", this.dir)));
            }
        }

        [Fact]
        public void KeysFillInFoldersClearTheTextAndIgnoreEmptyEnter()
        {
            this.band.kryptonComboBoxAddressBar.Text = "This Computer";
            this.Press(Keys.OemPipe);
            Assert.Equal(Environment.GetFolderPath(Environment.SpecialFolder.Personal), this.band.kryptonComboBoxAddressBar.Text);
            ButtonSpecAny clear = (ButtonSpecAny)typeof(AlviTor).GetField("clearButtonSpec", Private).GetValue(this.band);
            clear.Image = null;
            this.Press(Keys.Escape);
            Assert.Equal(string.Empty, this.band.kryptonComboBoxAddressBar.Text);
            Assert.Same(this.band.EmptySheetIcon, clear.Image);
            TestHost.Pump(() => false, 200);
            this.Press(Keys.Enter);
            Assert.False(TestHost.Pump(() => File.Exists(Path.Combine(this.dir, "started.txt")) || Application.OpenForms.OfType<MessageDialog>().Any(), 1000));
        }

        private void Open(string text)
        {
            this.band.kryptonComboBoxAddressBar.Text = text;
            typeof(AlviTor).GetMethod("LinkListItem", Private, null, new[] { typeof(object), typeof(EventArgs) }, null).Invoke(this.band, new object[] { null, null });
        }

        private void Press(Keys keys)
        {
            typeof(Control).GetMethod("OnKeyDown", Private).Invoke(this.band.kryptonComboBoxAddressBar.ComboBox, new object[] { new KeyEventArgs(keys) });
        }

        private bool Started(string line)
        {
            string file = Path.Combine(this.dir, "started.txt");
            return TestHost.Pump(() => File.Exists(file) && File.ReadAllLines(file).Any(started => started.Trim() == line));
        }
    }
}
