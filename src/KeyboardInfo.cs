namespace AlviTor
{
    using System.Collections.Generic;
    using System.Windows.Forms;

    /// <summary>
    /// Whether a key is down now, from the key messages of the application's message loop.
    /// </summary>
    internal static class KeyboardInfo
    {
        private const int WM_KEYDOWN = 0x100;
        private const int WM_KEYUP = 0x101;
        private const int WM_SYSKEYDOWN = 0x104;
        private const int WM_SYSKEYUP = 0x105;

        private static readonly HashSet<Keys> pressedKeys = new HashSet<Keys>();
        private static KeyMessageFilter filter;

        /// <summary>
        /// Starts to follow the key messages; the band calls it when it is created.
        /// </summary>
        public static void StartTracking()
        {
            if (filter == null)
            {
                filter = new KeyMessageFilter();
                Application.AddMessageFilter(filter);
            }
        }

        public static KeyStateInfo GetKeyState(Keys key)
        {
            switch (key)
            {
                case Keys.LMenu:
                case Keys.RMenu:
                case Keys.Menu:
                    return new KeyStateInfo((Control.ModifierKeys & Keys.Alt) != 0);
                case Keys.LShiftKey:
                case Keys.RShiftKey:
                case Keys.ShiftKey:
                    return new KeyStateInfo((Control.ModifierKeys & Keys.Shift) != 0);
                case Keys.LControlKey:
                case Keys.RControlKey:
                case Keys.ControlKey:
                    return new KeyStateInfo((Control.ModifierKeys & Keys.Control) != 0);
                default:
                    lock (pressedKeys)
                    {
                        return new KeyStateInfo(pressedKeys.Contains(key));
                    }
            }
        }

        private sealed class KeyMessageFilter : IMessageFilter
        {
            public bool PreFilterMessage(ref Message m)
            {
                if (m.Msg == WM_KEYDOWN || m.Msg == WM_SYSKEYDOWN || m.Msg == WM_KEYUP || m.Msg == WM_SYSKEYUP)
                {
                    Keys key = (Keys)(m.WParam.ToInt64() & (long)Keys.KeyCode);
                    lock (pressedKeys)
                    {
                        if (m.Msg == WM_KEYDOWN || m.Msg == WM_SYSKEYDOWN)
                        {
                            pressedKeys.Add(key);
                        }
                        else
                        {
                            pressedKeys.Remove(key);
                        }
                    }
                }

                return false;
            }
        }
    }

    /// <summary>
    /// The state of a key.
    /// </summary>
    internal struct KeyStateInfo
    {
        private readonly bool isPressed;

        public KeyStateInfo(bool isPressed)
        {
            this.isPressed = isPressed;
        }

        public bool IsPressed
        {
            get { return this.isPressed; }
        }
    }
}
