namespace AlviTor.Tests
{
    using System.Linq;
    using System.Windows.Forms;
    using Xunit;

    public class StartTests
    {
        [Fact]
        public void BandStartsWithAddressBarButtonsAndFreeLicenceMenuAndStopsItsTimersWhenRemoved()
        {
            Form window;
            AlviTor band = TestHost.StartBand(out window);
            using (window)
            {
                Assert.True(band.kryptonComboBoxAddressBar.Visible);
                Assert.Equal(3, band.kryptonComboBoxAddressBar.ButtonSpecs.Count);
                Assert.NotNull(band.btnGo.Image);
                Assert.NotNull(band.btnOptions.Image);

                string[] items = band.GetContextMenuStrip().Items.OfType<ToolStripMenuItem>().Select(i => i.Text).ToArray();
                Assert.Equal(new[] { "Start Pro Trial", "Upgrade to Pro", "Activate License", "Check for Updates", "Options", "Disable Global Hotkey", "Refresh History" }, items);
                Assert.True(band.timerCheckForUpdates.Enabled);
            }

            Assert.False(band.timerCheckForUpdates.Enabled);
        }
    }
}
