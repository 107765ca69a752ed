namespace AlviTor
{
    using System.Data;

    // PENDING (issue 5): the keywords kept on disk.
    public class KeywordDataSet : DataSet
    {
        public static KeywordDataSet Deserialize()
        {
            return new KeywordDataSet();
        }
    }
}
