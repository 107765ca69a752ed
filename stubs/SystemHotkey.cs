// Stand-in for CodeProject.SystemHotkey, the component that registers a system-wide hotkey (RegisterHotKey)
// and raises Pressed when it is struck. X11 has no RegisterHotKey, so this stand-in watches the process's own
// message loop instead: while a shortcut is set it is a message filter that looks at every key-down message
// and raises Pressed when the key and the modifiers held make the shortcut (which it then swallows).
using System;
using System.ComponentModel;
using System.Windows.Forms;

namespace CodeProject.SystemHotkey
{
    public class SystemHotkey : Component, IMessageFilter
    {
        private const int WM_KEYDOWN = 0x100;
        private const int WM_SYSKEYDOWN = 0x104;
        private Shortcut shortcut = Shortcut.None;
        private bool filtering;

        public SystemHotkey() { }

        public SystemHotkey(IContainer container) : this()
        {
            container?.Add(this);
        }

        public event EventHandler Pressed;

        public Shortcut Shortcut
        {
            get => shortcut;
            set
            {
                shortcut = value;
                if (value != Shortcut.None && !filtering)
                {
                    Application.AddMessageFilter(this);
                    filtering = true;
                }
                else if (value == Shortcut.None)
                {
                    StopFiltering();
                }
            }
        }

        bool IMessageFilter.PreFilterMessage(ref Message m)
        {
            if ((m.Msg != WM_KEYDOWN && m.Msg != WM_SYSKEYDOWN) || shortcut == Shortcut.None)
                return false;
            Keys keys = ((Keys)(int)m.WParam.ToInt64() & Keys.KeyCode) | Control.ModifierKeys;
            if (keys != (Keys)shortcut)
                return false;
            Pressed?.Invoke(this, EventArgs.Empty);
            return true;
        }

        protected override void Dispose(bool disposing)
        {
            StopFiltering();
            base.Dispose(disposing);
        }

        private void StopFiltering()
        {
            if (!filtering)
                return;
            Application.RemoveMessageFilter(this);
            filtering = false;
        }
    }
}
