// Stand-in for exscape's HotkeyControl: a text box that captures a key combination instead of text. A key
// struck with its modifiers becomes the hotkey and is shown as "Ctrl + Shift + A"; lone modifier keys are
// ignored; Backspace or Delete alone clears it.
using System.Collections.Generic;
using System.Windows.Forms;

namespace exscape
{
    public class HotkeyControl : TextBox
    {
        private Keys hotkey = Keys.None;
        private Keys modifiers = Keys.None;

        public HotkeyControl()
        {
            ShowHotkey();
        }

        public Keys Hotkey
        {
            get => hotkey;
            set { hotkey = value & Keys.KeyCode; ShowHotkey(); }
        }

        public Keys HotkeyModifiers
        {
            get => modifiers;
            set { modifiers = value & Keys.Modifiers; ShowHotkey(); }
        }

        // Keys such as Ctrl+A or Ctrl+V reach KeyDown instead of acting on the text.
        protected override bool ProcessCmdKey(ref Message msg, Keys keyData) => false;

        protected override void OnKeyDown(KeyEventArgs e)
        {
            e.Handled = true;
            e.SuppressKeyPress = true;
            Keys key = e.KeyCode;
            bool loneModifier = key == Keys.ShiftKey || key == Keys.ControlKey || key == Keys.Menu
                || key == Keys.LShiftKey || key == Keys.RShiftKey || key == Keys.LControlKey || key == Keys.RControlKey
                || key == Keys.LMenu || key == Keys.RMenu || key == Keys.LWin || key == Keys.RWin;
            if (!loneModifier)
            {
                bool clear = (key == Keys.Back || key == Keys.Delete) && e.Modifiers == Keys.None;
                hotkey = clear ? Keys.None : key;
                modifiers = clear ? Keys.None : e.Modifiers;
                ShowHotkey();
            }
            base.OnKeyDown(e);
        }

        protected override void OnKeyPress(KeyPressEventArgs e)
        {
            e.Handled = true;
            base.OnKeyPress(e);
        }

        private void ShowHotkey()
        {
            if (hotkey == Keys.None)
            {
                Text = "None";
            }
            else
            {
                var parts = new List<string>();
                if ((modifiers & Keys.Control) != 0) parts.Add("Ctrl");
                if ((modifiers & Keys.Shift) != 0) parts.Add("Shift");
                if ((modifiers & Keys.Alt) != 0) parts.Add("Alt");
                parts.Add(hotkey.ToString());
                Text = string.Join(" + ", parts);
            }
            SelectionStart = TextLength;
        }
    }
}
