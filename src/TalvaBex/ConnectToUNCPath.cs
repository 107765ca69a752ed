namespace TalvaBex.Utilities
{
    using System;
    using System.ComponentModel;
    using System.IO;
    using System.Linq;
    using System.Runtime.InteropServices;

    /// <summary>
    /// Connects a network share through the Windows network (mpr.dll). Elsewhere a share is opened by its smb:
    /// address, which connects it (see Utility.ExecuteProcess).
    /// </summary>
    public class ConnectToUNCPath
    {
        /// <summary>
        /// Connects the share of the path (its first four parts) with the user's credentials, asking when needed.
        /// </summary>
        public void Connect(string path)
        {
            if (Environment.OSVersion.Platform != PlatformID.Win32NT)
            {
                return;
            }

            string share = string.Join(Path.DirectorySeparatorChar.ToString(), path.Split(Path.DirectorySeparatorChar).Take(4));
            int result = WNetAddConnection2(new NetResource { Type = 1, RemoteName = share }, null, null, 8);
            if (result != 0 && result != 1219)
            {
                throw new Win32Exception(result);
            }
        }

        [DllImport("mpr.dll", CharSet = CharSet.Unicode)]
        private static extern int WNetAddConnection2(NetResource resource, string password, string userName, int flags);

        [StructLayout(LayoutKind.Sequential, CharSet = CharSet.Unicode)]
        private class NetResource
        {
            public int Scope;
            public int Type;
            public int DisplayType;
            public int Usage;
            public string LocalName;
            public string RemoteName;
            public string Comment;
            public string Provider;
        }
    }
}
