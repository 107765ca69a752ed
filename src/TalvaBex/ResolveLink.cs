namespace TalvaBex.Utilities
{
    // PENDING (issue 3): the target of a shortcut (.lnk) file.
    public static class ResolveLink
    {
        public static string ResolveShortcut(string path)
        {
            return path;
        }
    }
}
