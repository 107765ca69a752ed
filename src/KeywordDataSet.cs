namespace AlviTor
{
    using System.Data;
    using System.IO;
    using Microsoft.Win32;

    /// <summary>
    /// The keywords (name, value) kept on disk, and in the registry key that the address bar's keyword search reads.
    /// </summary>
    public class KeywordDataSet : DataSet
    {
        private const string RegistryPath = @"Software\Talmedor Technologies\alviTor";

        /// <summary>
        /// Creates an empty keyword table (Name, Value).
        /// </summary>
        public KeywordDataSet()
        {
            DataTable table = this.Tables.Add("Keyword");
            table.Columns.Add("Name");
            table.Columns.Add("Value");
        }

        private static string FilePath
        {
            get { return Path.Combine(Utility.GetUserDataDirectory(), "keywords.xml"); }
        }

        /// <summary>
        /// Reads the keywords kept on disk.
        /// </summary>
        public static KeywordDataSet Deserialize()
        {
            KeywordDataSet data = new KeywordDataSet();
            if (File.Exists(FilePath))
            {
                data.ReadXml(FilePath);
            }

            return data;
        }

        /// <summary>
        /// Writes the keywords to disk and removes those kept before from the registry (LoadKeywords writes them back).
        /// </summary>
        public void Serialize()
        {
            using (RegistryKey key = Registry.CurrentUser.CreateSubKey(RegistryPath))
            {
                foreach (DataRow row in Deserialize().Tables[0].Rows)
                {
                    key.DeleteSubKey((string)row[0], false);
                }
            }

            this.WriteXml(FilePath);
        }

        /// <summary>
        /// Writes each keyword to the registry: a key of its name whose default value is its value.
        /// </summary>
        public void WriteRegistry()
        {
            using (RegistryKey key = Registry.CurrentUser.CreateSubKey(RegistryPath))
            {
                foreach (DataRow row in this.Tables[0].Rows)
                {
                    using (RegistryKey entry = key.CreateSubKey((string)row[0]))
                    {
                        entry.SetValue(string.Empty, (string)row[1]);
                    }
                }
            }
        }
    }
}
