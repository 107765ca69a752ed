namespace AlviTor
{
    using System;

    public partial class AlviTor
    {
        /// <summary>
        /// Puts the keywords kept on disk into the registry key that the keyword search reads.
        /// </summary>
        private void LoadKeywords()
        {
            try
            {
                KeywordDataSet.Deserialize().WriteRegistry();
            }
            catch (Exception ex)
            {
                Utility.LogException("Loading the keywords", ex);
            }
        }
    }
}
