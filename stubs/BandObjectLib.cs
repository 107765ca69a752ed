// Stand-in for BandObjectLib, the library that lets Windows Explorer host a UserControl as a desk band or
// taskbar toolbar. Without Explorer the band is an ordinary UserControl; the attribute only describes it.
using System;
using System.Drawing;
using System.Windows.Forms;

namespace BandObjectLib
{
    [Flags]
    public enum BandObjectStyle
    {
        Vertical = 1,
        Horizontal = 2,
        ExplorerToolbar = 4,
        TaskbarToolBar = 8
    }

    [AttributeUsage(AttributeTargets.Class)]
    public sealed class BandObjectAttribute : Attribute
    {
        public BandObjectAttribute(string name, BandObjectStyle style)
        {
            Name = name;
            Style = style;
        }

        public string Name { get; }
        public BandObjectStyle Style { get; }
        public string HelpText { get; set; }
    }

    public class BandObject : UserControl
    {
        // The steps in which the host may grow or shrink the band.
        public Size IntegralSize { get; set; }
    }
}
