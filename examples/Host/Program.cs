// Does the part of Windows Explorer's taskbar, which this machine lacks:
// creates the address bar band, shows it in a window and runs the message loop.
using System;
using System.Drawing;
using System.Windows.Forms;

public static class Program
{
    public static Form CreateHostWindow()
    {
        var band = new AlviTor.AlviTor { Dock = DockStyle.Fill };
        var window = new Form { Text = "TalvaBex Address Bar", ClientSize = new Size(480, band.Height) };
        window.Controls.Add(band);
        return window;
    }

    [STAThread]
    public static void Main()
    {
        Application.Run(CreateHostWindow());
    }
}
