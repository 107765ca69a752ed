namespace AlviTor
{
    using System;
    using System.Collections.Generic;
    using System.Drawing;
    using System.Globalization;
    using System.IO;
    using System.Linq;
    using System.Net;
    using System.Reflection;
    using System.Text.RegularExpressions;
    using ComponentFactory.Krypton.Toolkit;
    using NLog;
    using NLog.Config;
    using NLog.Targets;

    /// <summary>
    /// Helpers of the address bar: logging, addresses, images and settings.
    /// </summary>
    internal static partial class Utility
    {
        private static readonly Logger logger = CreateLogger();

        private static readonly Regex executableRegex = new Regex(@"^(""[^""]+""|.+?\.(exe|com|bat|cmd|msc|cpl|lnk|sh))(?=\s|$)", RegexOptions.IgnoreCase);

        /// <summary>
        /// The folder that holds the address bar's own files (log, history, keywords, palettes).
        /// </summary>
        internal static string GetUserDataDirectory()
        {
            string directory = Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.ApplicationData), "TalvaBex", "AddressBar");
            Directory.CreateDirectory(directory);
            return directory;
        }

        private static Logger CreateLogger()
        {
            var config = new LoggingConfiguration();
            var file = new FileTarget("file")
            {
                FileName = Path.Combine(GetUserDataDirectory(), "alvitor.log"),
                Layout = "${longdate} ${level:uppercase=true} ${message} ${exception:format=tostring}"
            };
            config.AddRule(LogLevel.Info, LogLevel.Fatal, file);
            LogManager.Configuration = config;
            return LogManager.GetLogger("AlviTor");
        }

        internal static void LogInfo(string text)
        {
            logger.Info(text);
        }

        internal static void LogException(string text, Exception ex)
        {
            LogException(text, ex, false);
        }

        internal static void LogException(string text, Exception ex, bool fatal)
        {
            logger.Log(fatal ? LogLevel.Fatal : LogLevel.Error, ex, text);
        }

        /// <summary>
        /// Loads an image that is embedded in the address bar.
        /// </summary>
        internal static Image LoadImageResource(string name)
        {
            using (Stream stream = GetIcon(name + ".png"))
            {
                return new Bitmap(Image.FromStream(stream));
            }
        }

        /// <summary>
        /// Opens a file that is embedded in the address bar, such as an icon.
        /// </summary>
        internal static Stream GetIcon(string fileName)
        {
            Stream stream = Assembly.GetExecutingAssembly().GetManifestResourceStream("AlviTor.Images." + fileName);
            if (stream == null)
            {
                throw new FileNotFoundException("No embedded image " + fileName, fileName);
            }

            return stream;
        }

        internal static bool IsOSVistaOrGreater()
        {
            return Environment.OSVersion.Platform == PlatformID.Win32NT && Environment.OSVersion.Version.Major >= 6;
        }

        internal static string ToTitleCase(string text)
        {
            return CultureInfo.CurrentCulture.TextInfo.ToTitleCase(text.ToLower());
        }

        internal static string UppercaseFirstCharacter(string text)
        {
            if (string.IsNullOrEmpty(text))
            {
                return text;
            }

            return char.ToUpper(text[0]) + text.Substring(1);
        }

        internal static string StringCollectionToString(List<string> list)
        {
            return string.Join(" ", list);
        }

        /// <summary>
        /// Whether the text is an absolute web address with a scheme (http, https, ftp).
        /// </summary>
        internal static bool IsUri(string text)
        {
            Uri uri;
            return Uri.TryCreate(text, UriKind.Absolute, out uri) &&
                (uri.Scheme == Uri.UriSchemeHttp || uri.Scheme == Uri.UriSchemeHttps || uri.Scheme == Uri.UriSchemeFtp);
        }

        /// <summary>
        /// Whether the text is a web address: with a scheme, a mail address, or starting with www.
        /// </summary>
        internal static bool ValidURIOrURL(string text)
        {
            return IsUri(text) ||
                text.StartsWith("mailto:", StringComparison.OrdinalIgnoreCase) ||
                text.StartsWith("www.", StringComparison.OrdinalIgnoreCase);
        }

        /// <summary>
        /// Whether the text is a file URL (file:///...).
        /// </summary>
        internal static bool IsURL(string text)
        {
            Uri uri;
            return text.StartsWith("file:", StringComparison.OrdinalIgnoreCase) && Uri.TryCreate(text, UriKind.Absolute, out uri) && uri.IsFile;
        }

        /// <summary>
        /// Returns the local path of a file URL.
        /// </summary>
        internal static string ConvertURLToFile(string url)
        {
            return new Uri(url).LocalPath;
        }

        internal static bool IsIPAddress(string text)
        {
            IPAddress address;
            return text.Count(c => c == '.') == 3 && IPAddress.TryParse(text, out address);
        }

        /// <summary>
        /// The expression that finds the program at the start of a command line.
        /// </summary>
        internal static Regex GetExecutableRegex()
        {
            return executableRegex;
        }

        /// <summary>
        /// The key of the system image list's icon for web pages.
        /// </summary>
        internal static string GetHTMLIconKey()
        {
            return ".html";
        }

        internal static string GetCurrentExecutableDirectory()
        {
            return Path.GetDirectoryName(Assembly.GetExecutingAssembly().Location);
        }

        internal static string GetUserPaletteDirectory()
        {
            string directory = Path.Combine(GetUserDataDirectory(), "Palettes");
            Directory.CreateDirectory(directory);
            return directory;
        }

        /// <summary>
        /// Loads a custom palette, or returns null when the file is no palette.
        /// </summary>
        internal static KryptonPalette LoadPalette(string path)
        {
            try
            {
                KryptonPalette palette = new KryptonPalette();
                palette.Import(path);
                return palette;
            }
            catch (Exception ex)
            {
                LogException("Loading the palette " + path, ex);
                return null;
            }
        }

        /// <summary>
        /// Combines the lists into one.
        /// </summary>
        internal static List<string> ConsolidateStrings(List<List<string>> lists)
        {
            return lists.SelectMany(list => list).ToList();
        }

        /// <summary>
        /// Removes the items that are listed before, ignoring case.
        /// </summary>
        internal static IEnumerable<string> RemoveDuplicates(List<string> list)
        {
            return list.Where(item => !string.IsNullOrEmpty(item)).Distinct(StringComparer.OrdinalIgnoreCase);
        }

        /// <summary>
        /// Removes the file that holds a corrupt user settings file, so that the next start is clean.
        /// </summary>
        internal static void HandleCorruptConfig(string fileName)
        {
            if (!string.IsNullOrEmpty(fileName) && File.Exists(fileName))
            {
                File.Delete(fileName);
            }
        }
    }
}
