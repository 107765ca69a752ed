namespace TalvaBex.Utilities
{
    // PENDING (issue 3): connects a network share.
    public class ConnectToUNCPath
    {
        public void Connect(string path)
        {
        }
    }
}
