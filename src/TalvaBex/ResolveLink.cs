namespace TalvaBex.Utilities
{
    using System;
    using System.IO;
    using System.Text;

    /// <summary>
    /// Reads the target of a shortcut (.lnk) file from its Shell Link format, on any system.
    /// </summary>
    public static class ResolveLink
    {
        /// <summary>
        /// The local path that the shortcut points at; fails for a shortcut without one.
        /// </summary>
        public static string ResolveShortcut(string path)
        {
            byte[] data = File.ReadAllBytes(path);
            int flags = BitConverter.ToInt32(data, 0x14);
            int offset = 0x4C + ((flags & 1) != 0 ? 2 + BitConverter.ToUInt16(data, 0x4C) : 0);
            if ((flags & 2) == 0)
            {
                throw new InvalidDataException("The shortcut holds no local path: " + path);
            }

            int start = offset + BitConverter.ToInt32(data, offset + 16);
            return Encoding.Default.GetString(data, start, Array.IndexOf(data, (byte)0, start) - start);
        }
    }
}
