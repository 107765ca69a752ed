// Stand-in for vbAccelerator.Components.ImageList.SysImageList, the wrapper of the Windows system image list
// (SHGetFileInfo). Without the shell it keeps its own list: one icon per kind of item (a folder icon drawn here
// for directories, one icon per file extension from Icon.ExtractAssociatedIcon or the system icons), scaled to
// the list's size. Index 0 means "no icon".
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.IO;

namespace vbAccelerator.Components.ImageList
{
    public enum SysImageListSize { largeIcons, smallIcons, extraLargeIcons }

    public class SysImageList
    {
        private const string FolderKey = "<folder>";
        private readonly object sync = new object();
        private readonly List<Icon> icons = new List<Icon> { null };
        private readonly Dictionary<string, int> indexes = new Dictionary<string, int>(StringComparer.OrdinalIgnoreCase);
        private readonly int size;

        public SysImageList(SysImageListSize size)
        {
            this.size = size == SysImageListSize.smallIcons ? 16 : size == SysImageListSize.largeIcons ? 32 : 48;
        }

        // With forceLoadFromDisk the path must exist (else 0); without it the path is only a name whose
        // extension (such as ".htm") chooses the icon.
        public int IconIndex(string path, bool forceLoadFromDisk)
        {
            if (string.IsNullOrEmpty(path))
                return 0;
            try
            {
                string key;
                Func<Icon> load;
                if (!forceLoadFromDisk)
                {
                    key = ExtensionKey(path);
                    load = () => SystemIcons.WinLogo;
                }
                else if (Directory.Exists(path))
                {
                    key = FolderKey;
                    load = null;
                }
                else if (File.Exists(path))
                {
                    key = ExtensionKey(path);
                    load = () => AssociatedIcon(path);
                }
                else
                {
                    return 0;
                }
                lock (sync)
                {
                    if (indexes.TryGetValue(key, out int index))
                        return index;
                    Bitmap bitmap = load == null ? DrawFolder(size) : Scale(load(), size);
                    using (bitmap)
                        icons.Add(ToIcon(bitmap));
                    index = icons.Count - 1;
                    indexes[key] = index;
                    return index;
                }
            }
            catch (ArgumentException)
            {
                return 0;   // not a valid path or name
            }
        }

        public Icon Icon(int index)
        {
            lock (sync)
            {
                if (index <= 0 || index >= icons.Count)
                    throw new ArgumentOutOfRangeException(nameof(index));
                return icons[index];
            }
        }

        private static string ExtensionKey(string path)
        {
            string name = System.IO.Path.GetFileName(path.TrimEnd('\\', '/'));
            string extension = System.IO.Path.GetExtension(name);
            return "file:" + (string.IsNullOrEmpty(extension) ? name : extension);
        }

        private static Icon AssociatedIcon(string path)
        {
            try
            {
                return System.Drawing.Icon.ExtractAssociatedIcon(path) ?? SystemIcons.WinLogo;
            }
            catch (Exception)
            {
                return SystemIcons.WinLogo;
            }
        }

        private static Bitmap Scale(Icon icon, int size)
        {
            var bitmap = new Bitmap(size, size);
            using (Graphics g = Graphics.FromImage(bitmap))
            using (Bitmap source = icon.ToBitmap())
            {
                g.InterpolationMode = InterpolationMode.HighQualityBicubic;
                g.DrawImage(source, new Rectangle(0, 0, size, size));
            }
            return bitmap;
        }

        // A manila folder: a tab on the upper left and the body below it.
        private static Bitmap DrawFolder(int size)
        {
            var bitmap = new Bitmap(size, size);
            float u = size / 16f;
            using (Graphics g = Graphics.FromImage(bitmap))
            using (var back = new SolidBrush(Color.FromArgb(222, 170, 60)))
            using (var front = new SolidBrush(Color.FromArgb(250, 206, 100)))
            using (var edge = new Pen(Color.FromArgb(160, 110, 20), Math.Max(1f, u)))
            {
                g.SmoothingMode = SmoothingMode.AntiAlias;
                var tab = new RectangleF(1 * u, 2 * u, 6 * u, 3 * u);
                var body = new RectangleF(1 * u, 4 * u, 14 * u, 10 * u);
                g.FillRectangle(back, tab);
                g.DrawRectangle(edge, tab.X, tab.Y, tab.Width, tab.Height);
                g.FillRectangle(front, body);
                g.DrawRectangle(edge, body.X, body.Y, body.Width, body.Height);
            }
            return bitmap;
        }

        // An icon that owns its own data (saved and read back), independent of the bitmap.
        private static Icon ToIcon(Bitmap bitmap)
        {
            using (System.Drawing.Icon handleIcon = System.Drawing.Icon.FromHandle(bitmap.GetHicon()))
            using (var stream = new MemoryStream())
            {
                handleIcon.Save(stream);
                stream.Position = 0;
                return new Icon(stream);
            }
        }
    }
}
