namespace AlviTor
{
    public partial class AlviTor
    {
        // PENDING (issue 5): the keywords.
        private void LoadKeywords()
        {
        }
    }
}
