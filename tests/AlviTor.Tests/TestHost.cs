namespace AlviTor.Tests
{
    using System;
    using System.Diagnostics;
    using System.Linq;
    using System.Threading;
    using System.Windows.Forms;

    /// <summary>
    /// Runs the band as the host example does, on the test's thread, and answers its message boxes.
    /// </summary>
    internal static class TestHost
    {
        /// <summary>
        /// Creates and shows the host window with the band, as examples/Host does.
        /// </summary>
        public static AlviTor StartBand(out Form window)
        {
            window = Program.CreateHostWindow();
            window.Show();
            Application.DoEvents();
            return window.Controls.OfType<AlviTor>().Single();
        }

        /// <summary>
        /// Runs the message loop until the condition holds; false when the time is up.
        /// </summary>
        public static bool Pump(Func<bool> condition, int timeoutMilliseconds = 10000)
        {
            //The band's workers report to the window's thread, not to xunit's context, which would wait for them.
            if (!(SynchronizationContext.Current is WindowsFormsSynchronizationContext))
            {
                SynchronizationContext.SetSynchronizationContext(new WindowsFormsSynchronizationContext());
            }

            Stopwatch watch = Stopwatch.StartNew();
            while (!condition())
            {
                if (watch.ElapsedMilliseconds > timeoutMilliseconds)
                {
                    return false;
                }

                Application.DoEvents();
                Thread.Sleep(10);
            }

            return true;
        }

        /// <summary>
        /// Answers the next message box of the address bar with the given result, and keeps its text.
        /// </summary>
        public static System.Windows.Forms.Timer AnswerNextMessage(DialogResult answer, Action<string> seen = null)
        {
            System.Windows.Forms.Timer timer = new System.Windows.Forms.Timer { Interval = 50 };
            timer.Tick += delegate
            {
                MessageDialog dialog = Application.OpenForms.OfType<MessageDialog>().FirstOrDefault(d => d.Visible);
                if (dialog != null)
                {
                    timer.Stop();
                    seen?.Invoke(string.Join("\n", dialog.Controls.OfType<Label>().Select(l => l.Text)));
                    dialog.DialogResult = answer;
                }
            };
            timer.Start();
            return timer;
        }
    }
}
