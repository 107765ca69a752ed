namespace AlviTor.Tests
{
    using System;
    using System.Collections.Generic;
    using System.IO;
    using System.Linq;
    using System.Reflection;
    using System.Windows.Forms;
    using ComponentFactory.Krypton.Toolkit;
    using global::AlviTor.Browsers;
    using Xunit;
    using Settings = global::AlviTor.Properties.Settings;

    public class ConfigurationTests
    {
        private const BindingFlags Any = BindingFlags.Instance | BindingFlags.Static | BindingFlags.Public | BindingFlags.NonPublic;

        [Fact]
        public void OkSavesKeywordsForTheBarsSearchAndSettingsThatTheBandApplies()
        {
            this.WithBand(band =>
            {
                Settings.Default.NotFoundPromptChoice = NotFoundPromptChoice.WebSearchWithGoogle;
                Settings.Default.GlobalShortcutKey = Shortcut.CtrlShiftB;
                Settings.Default.ProxyHost = "localhost";
                KeywordDataSet kept = new KeywordDataSet();
                kept.Tables[0].Rows.Add("old", "x");
                kept.Serialize();
                Call(band, "LoadKeywords");
                Timer timer = new Timer { Interval = 50 };
                timer.Tick += delegate
                {
                    ConfigurationForm form = Application.OpenForms.OfType<ConfigurationForm>().FirstOrDefault(f => f.Visible);
                    if (form != null)
                    {
                        timer.Stop();
                        Field<DataGridView>(form, "EntriesGrid").Rows.RemoveAt(0);
                        AddEntry(form, "lh", "http://localhost:8151/?q=%s");
                        Field<KryptonCheckBox>(form, "kryptonCheckBox1").Checked = false;
                        Call(form, "OkButtonClick", null, EventArgs.Empty);
                    }
                };
                timer.Start();
                Call(band, "ShowConfigurationForm", false, false);

                object[] args = { "lh", string.Empty };
                Assert.True((bool)Call(typeof(AlviTor), "TryGetRegistryPath", args));
                Assert.Equal("http://localhost:8151/?q=%s", args[1]);
                Assert.False((bool)Call(typeof(AlviTor), "TryGetRegistryPath", "old", string.Empty));
                Assert.False(band.timerCheckForUpdates.Enabled);
                Settings.Default.Reload();
                Assert.False(Settings.Default.CheckForUpdates);
                Assert.Equal(NotFoundPromptChoice.WebSearchWithGoogle, Settings.Default.NotFoundPromptChoice);
                Assert.Equal(Shortcut.CtrlShiftB, Settings.Default.GlobalShortcutKey);
                Assert.Equal("localhost", Settings.Default.ProxyHost);
            });
        }

        [Theory]
        [InlineData("CancelButtonClick")]
        [InlineData("HandleEscapeKey")]
        public void CancelAndEscapeChangeNothing(string handler)
        {
            this.WithForm(form =>
            {
                Field<KryptonNumericUpDown>(form, "ProxyPortNumeric").Value = 3128;
                AddEntry(form, "cx", "x");
                Call(form, handler, null, handler == "HandleEscapeKey" ? new KeyEventArgs(Keys.Escape) : EventArgs.Empty);
                Assert.False(form.Visible);
                Assert.Equal(8080, Settings.Default.ProxyPort);
                Assert.Equal(0, KeywordDataSet.Deserialize().Tables[0].Rows.Count);
            });
        }

        [Fact]
        public void ResetAsksThenKeepsTheKeptValues()
        {
            this.WithForm(form =>
            {
                DateTime lastChecked = new DateTime(2020, 5, 6);
                Settings.Default.DateLastCheckedForUpdates = lastChecked;
                Settings.Default.Donated = true;
                Settings.Default.ProxyPort = 3128;
                Settings.Default.ShowNotFoundPrompt = false;
                TestHost.AnswerNextMessage(DialogResult.No);
                Call(form, "ConfirmAndResetSettings", null, EventArgs.Empty);
                Assert.Equal(3128, Settings.Default.ProxyPort);

                TestHost.AnswerNextMessage(DialogResult.Yes);
                Call(form, "ConfirmAndResetSettings", null, EventArgs.Empty);
                Settings.Default.Reload();
                Assert.Equal(lastChecked, Settings.Default.DateLastCheckedForUpdates);
                Assert.True(Settings.Default.Donated);
                Assert.Equal(8080, Settings.Default.ProxyPort);
                Assert.True(Settings.Default.ShowNotFoundPrompt);
                Assert.True(Field<KryptonCheckBox>(form, "kryptonCheckBox2").Checked);
                Assert.True(Field<KryptonRadioButton>(form, "ThirdChoiceRadio").Checked);
            });
        }

        [Fact]
        public void SaveEntrySortsAndMergesWithTheSeparator()
        {
            this.WithForm(form =>
            {
                DataGridView grid = Field<DataGridView>(form, "EntriesGrid");
                AddEntry(form, "zz", "1");
                AddEntry(form, "aa", "2");
                Assert.Equal(new object[] { "aa", "zz" }, grid.Rows.Cast<DataGridViewRow>().Select(r => r.Cells[0].Value));

                TestHost.AnswerNextMessage(DialogResult.Yes);
                AddEntry(form, "ZZ", "3");
                Assert.Equal(2, grid.Rows.Count);
                Assert.Equal("1;3", grid.Rows[1].Cells[1].Value);
            });
        }

        [Fact]
        public void SaveEntryRefusesAnEmptyNameAndRemovesSpaces()
        {
            this.WithForm(form =>
            {
                DataGridView grid = Field<DataGridView>(form, "EntriesGrid");
                string seen = null;
                TestHost.AnswerNextMessage(DialogResult.Yes, text => seen = text);
                AddEntry(form, " ", "1");
                Assert.Equal(0, grid.Rows.Count);
                Assert.Contains("enter a name", seen);

                TestHost.AnswerNextMessage(DialogResult.Yes);
                AddEntry(form, "my key", "2");
                Assert.Equal("mykey", grid.Rows[0].Cells[0].Value);
            });
        }

        [Fact]
        public void PrintSaysNothingToPrintOrPreviewsPages()
        {
            this.WithForm(form =>
            {
                string seen = null;
                TestHost.AnswerNextMessage(DialogResult.OK, text => seen = text);
                Call(form, "PrintButtonClick", null, EventArgs.Empty);
                Assert.Contains("no keywords to print", seen);

                DataGridView grid = Field<DataGridView>(form, "EntriesGrid");
                for (int i = 0; i < 60; i++)
                {
                    grid.Rows.Add("k" + i, "v");
                }

                int pages = 0;
                Timer closer = new Timer { Interval = 50 };
                closer.Tick += delegate
                {
                    Form print = Application.OpenForms.Cast<Form>().FirstOrDefault(f => f.Visible && f.Text == "Print");
                    if (print != null)
                    {
                        print.AcceptButton.PerformClick();
                    }

                    Form preview = Application.OpenForms.Cast<Form>().FirstOrDefault(f => f.Visible && f.Text == "Print Preview");
                    if (preview != null)
                    {
                        closer.Stop();
                        pages = preview.Controls[0].Controls.Count;
                        preview.Close();
                    }
                };
                closer.Start();
                Call(form, "PrintButtonClick", null, EventArgs.Empty);
                Assert.True(TestHost.Pump(() => pages > 0));
                Assert.Equal(2, pages);
            });
        }

        [Fact]
        public void PaletteListHasSchemesAndUserPalettesAndFreeKeepsSilver()
        {
            this.WithForm(form =>
            {
                string palette = Path.Combine(Utility.GetUserPaletteDirectory(), "Mine.qk4");
                File.WriteAllText(palette, "<KryptonPalette />");
                Settings.Default.Palette = PaletteMode.Custom;
                Settings.Default.CustomPalettePath = palette;
                Call(form, "OnReloadRequested", null, EventArgs.Empty);
                File.Delete(palette);
                KryptonComboBox list = Field<KryptonComboBox>(form, "PaletteComboBox");
                KryptonListItem[] items = list.Items.Cast<KryptonListItem>().ToArray();
                Assert.Equal(8, items.Length);
                Assert.Contains(items, item => item.ShortText == "Mine" && item.LongText == "User" && (string)item.Tag == palette);
                Assert.Equal("Office2007Silver", ((KryptonListItem)list.SelectedItem).ShortText);
            });
        }

        private static void AddEntry(ConfigurationForm form, string name, string value)
        {
            Field<KryptonTextBox>(form, "NameTextBox").Text = name;
            Field<KryptonTextBox>(form, "ValueTextBox").Text = value;
            Call(form, "SaveEntryClick", null, EventArgs.Empty);
        }

        private static T Field<T>(object target, string name)
        {
            return (T)target.GetType().GetField(name, Any).GetValue(target);
        }

        private static object Call(object target, string name, params object[] args)
        {
            Type type = target as Type ?? target.GetType();
            return type.GetMethods(Any).First(m => m.Name == name && m.GetParameters().Length == args.Length).Invoke(target is Type ? null : target, args);
        }

        // Runs the test with a band, then resets the settings and the keywords.
        private void WithBand(Action<AlviTor> test)
        {
            Form window;
            AlviTor band = TestHost.StartBand(out window);
            try
            {
                using (window)
                {
                    test(band);
                }
            }
            finally
            {
                Settings.Default.Reset();
                new KeywordDataSet().Serialize();
            }
        }

        // Runs the test with the dialog opened as ShowConfigurationForm does, not modal.
        private void WithForm(Action<ConfigurationForm> test)
        {
            this.WithBand(band =>
            {
                using (ConfigurationForm form = new ConfigurationForm(band, band.kryptonPalette.GetContentLongTextFont(PaletteContentStyle.HeaderSecondary, PaletteState.Tracking), band.licenseVerification, Field<List<BaseBrowser>>(band, "browsers"), false, false))
                {
                    form.Show();
                    test(form);
                }
            });
        }
    }
}
