namespace AlviTor.Tests
{
    using System;
    using System.IO;
    using System.IO.Compression;
    using System.Linq;
    using System.Security.Cryptography;
    using System.Text;
    using System.Windows.Forms;
    using App.Browsers;
    using global::AlviTor.Properties;
    using Xunit;

    public class ErrorTests
    {
        [Theory]
        [InlineData(1)]
        [InlineData(0)]
        public void ResourceDecoderUnpacksDeflatedAndEncryptedResources(byte flags)
        {
            byte[] plain = Encoding.UTF8.GetBytes(string.Join(",", Enumerable.Range(0, 3000)));
            MemoryStream packed = new MemoryStream();
            using (DeflateStream deflate = new DeflateStream(packed, CompressionMode.Compress, true))
            {
                deflate.Write(plain, 0, plain.Length);
            }

            byte[] data = packed.ToArray();
            if (flags == 0)
            {
                DESCryptoServiceProvider des = new DESCryptoServiceProvider();
                data = des.IV.Concat(des.Key).Concat(des.CreateEncryptor().TransformFinalBlock(data, 0, data.Length)).ToArray();
            }

            Assert.Equal(plain, ResourceDecoder.DecodeResource(new MemoryStream(new[] { flags }.Concat(data).ToArray())));
        }

        [Theory]
        [InlineData("<configuration><userSettings>")] // cut off between elements
        [InlineData("<configuration><configSections><sectionGroup name=\"userSettings\" type=\"System.Con")] // cut off inside an attribute
        public void CorruptSettingsFileIsReportedAndRemovedSoTheNextStartIsClean(string damaged)
        {
            Settings.Default.Donated = false;
            Settings.Default.Save();
            string file = Directory.GetFiles(Environment.GetFolderPath(Environment.SpecialFolder.LocalApplicationData), "user.config", SearchOption.AllDirectories).Single();
            File.WriteAllText(file, damaged);
            Settings.Default.Reload();
            string seen = null;
            TestHost.AnswerNextMessage(DialogResult.OK, text => seen = text);
            Form window = null;
            try
            {
                TestHost.StartBand(out window);
                window.Dispose();
                Assert.Equal(StringTable.GetString(10963), seen);
                Assert.False(File.Exists(file));
                Assert.NotNull(TestHost.StartBand(out window).kryptonComboBoxAddressBar);
            }
            finally
            {
                window?.Dispose();
                File.Delete(file);
                Settings.Default.Reload();
            }
        }
    }
}
