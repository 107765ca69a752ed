// Stand-in for the Krypton Toolkit (ComponentFactory.Krypton.Toolkit), part 2 of 2: the controls that host a
// Windows Forms control (KryptonComboBox, KryptonTextBox) or are built from several (KryptonHeaderGroup), with
// their button specs shown as small flat image buttons. Only the members the project uses.
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;

namespace ComponentFactory.Krypton.Toolkit
{
    // A Krypton control that hosts a Windows Forms control filling it, with its button specs docked right.
    public abstract class KryptonHostControl<T> : UserControl where T : Control, new()
    {
        private readonly SpecButtons buttons;

        protected KryptonHostControl()
        {
            Inner = new T { Dock = DockStyle.Fill };
            BackColor = SystemColors.Window;
            Controls.Add(Inner);
            Height = Inner.Height;
            Inner.SizeChanged += (s, e) => Height = Inner.Height;
            Inner.KeyDown += (s, e) => OnKeyDown(e);
            Inner.TextChanged += (s, e) => OnTextChanged(e);
            buttons = new SpecButtons(this);
            ButtonSpecs = new ButtonSpecCollection<ButtonSpecAny>();
            ButtonSpecs.Changed += (s, e) => buttons.Rebuild(ButtonSpecs);
        }

        public ButtonSpecCollection<ButtonSpecAny> ButtonSpecs { get; }
        public override string Text { get => Inner.Text; set => Inner.Text = value; }
        protected T Inner { get; }

        public new bool Focus() => Inner.Focus();
    }

    public class KryptonComboBox : KryptonHostControl<ComboBox>
    {
        private KryptonPalette palette;
        private PaletteMode paletteMode = PaletteMode.Global;

        public KryptonComboBox()
        {
            Inner.DropDown += (s, e) => DropDown?.Invoke(this, e);
            Inner.SelectedValueChanged += (s, e) => SelectedValueChanged?.Invoke(this, e);
            Inner.GotFocus += (s, e) => GotFocus?.Invoke(this, e);
            Inner.LostFocus += (s, e) => LostFocus?.Invoke(this, e);
            Inner.DrawMode = DrawMode.OwnerDrawFixed;
            Inner.DrawItem += DrawListItem;
        }

        // Draws a row of the list: a list item's image at the small-icon size before its text, else the text alone.
        private void DrawListItem(object sender, DrawItemEventArgs e)
        {
            e.DrawBackground();
            if (e.Index < 0)
                return;
            object item = Inner.Items[e.Index];
            Rectangle text = e.Bounds;
            if (item is KryptonListItem listItem && listItem.Image != null)
            {
                int size = Math.Min(SystemInformation.SmallIconSize.Height, e.Bounds.Height);
                e.Graphics.DrawImage(listItem.Image, e.Bounds.X + 2, e.Bounds.Y + (e.Bounds.Height - size) / 2, size, size);
                text = new Rectangle(e.Bounds.X + size + 4, e.Bounds.Y, e.Bounds.Width - size - 4, e.Bounds.Height);
            }
            TextRenderer.DrawText(e.Graphics, Inner.GetItemText(item), e.Font, text, e.ForeColor, TextFormatFlags.VerticalCenter | TextFormatFlags.EndEllipsis | TextFormatFlags.NoPrefix);
            e.DrawFocusRectangle();
        }

        public event EventHandler DropDown;
        public event EventHandler SelectedValueChanged;
        public new event EventHandler GotFocus;
        public new event EventHandler LostFocus;

        public ComboBox ComboBox => Inner;
        public ComboBox.ObjectCollection Items => Inner.Items;
        public object SelectedItem { get => Inner.SelectedItem; set => Inner.SelectedItem = value; }
        public int SelectedIndex { get => Inner.SelectedIndex; set => Inner.SelectedIndex = value; }
        public object SelectedValue { get => Inner.SelectedValue; set => Inner.SelectedValue = value; }
        public string SelectedText { get => Inner.SelectedText; set => Inner.SelectedText = value; }
        public bool DroppedDown { get => Inner.DroppedDown; set => Inner.DroppedDown = value; }
        public bool IntegralHeight { get => Inner.IntegralHeight; set => Inner.IntegralHeight = value; }
        public ComboBoxStyle DropDownStyle { get => Inner.DropDownStyle; set => Inner.DropDownStyle = value; }

        // Setting a palette switches to the custom mode; choosing a built-in mode drops the palette.
        public KryptonPalette Palette
        {
            get => palette;
            set { palette = value; paletteMode = value != null ? PaletteMode.Custom : PaletteMode.Global; }
        }

        public PaletteMode PaletteMode
        {
            get => paletteMode;
            set { paletteMode = value; if (value != PaletteMode.Custom) palette = null; }
        }

        public PaletteComboBoxState StateCommon { get; } = new PaletteComboBoxState();

        public void ResetPalette() => Palette = null;
        public void ResetPaletteMode() => PaletteMode = PaletteMode.Global;
        public void Select(int start, int length) => Inner.Select(start, length);

        // The box is as high as its inner combo box.
        protected override void SetBoundsCore(int x, int y, int width, int height, BoundsSpecified specified)
        {
            base.SetBoundsCore(x, y, width, Inner != null && Inner.DropDownStyle != ComboBoxStyle.Simple ? Inner.Height : height, specified);
        }
    }

    // KryptonComboBox.StateCommon: only StateCommon.Item.Content.LongText.Font is used.
    public class PaletteComboBoxState
    {
        public PaletteItemState Item { get; } = new PaletteItemState();
    }

    public class PaletteItemState
    {
        public PaletteContentState Content { get; } = new PaletteContentState();
    }

    public class PaletteContentState
    {
        public PaletteContentText LongText { get; } = new PaletteContentText();
    }

    public class PaletteContentText
    {
        public Font Font { get; set; }
    }

    public class KryptonTextBox : KryptonHostControl<TextBox>
    {
        public TextBox TextBox => Inner;
        public char PasswordChar { get => Inner.PasswordChar; set => Inner.PasswordChar = value; }

        public void SelectAll() => Inner.SelectAll();
        public new void Select() => Inner.Select();

        protected override void SetBoundsCore(int x, int y, int width, int height, BoundsSpecified specified)
        {
            base.SetBoundsCore(x, y, width, Inner != null ? Inner.Height : height, specified);
        }
    }

    // A panel with a primary header (heading, description, button specs) on top, a secondary header below,
    // and the inner Panel that holds the children in between.
    public class KryptonHeaderGroup : Panel
    {
        private readonly HeaderBar primary;
        private readonly HeaderBar secondary;
        private readonly SpecButtons buttons;
        private bool headerVisibleSecondary = true;

        public KryptonHeaderGroup()
        {
            Panel = new Panel { Dock = DockStyle.Fill };
            ValuesPrimary = new HeaderGroupValues();
            ValuesSecondary = new HeaderGroupValues();
            primary = new HeaderBar(ValuesPrimary, SystemColors.ActiveCaption, SystemColors.ActiveCaptionText) { Dock = DockStyle.Top };
            secondary = new HeaderBar(ValuesSecondary, SystemColors.InactiveCaption, SystemColors.InactiveCaptionText) { Dock = DockStyle.Bottom };
            Controls.Add(Panel);
            Controls.Add(primary);
            Controls.Add(secondary);
            buttons = new SpecButtons(primary);
            ButtonSpecs = new ButtonSpecCollection<ButtonSpecHeaderGroup>();
            ButtonSpecs.Changed += (s, e) => buttons.Rebuild(ButtonSpecs);
        }

        public Panel Panel { get; }
        public HeaderGroupValues ValuesPrimary { get; }
        public HeaderGroupValues ValuesSecondary { get; }
        public ButtonSpecCollection<ButtonSpecHeaderGroup> ButtonSpecs { get; }

        public bool HeaderVisibleSecondary
        {
            get => headerVisibleSecondary;
            set { headerVisibleSecondary = value; secondary.Visible = value; }
        }
    }

    public class HeaderGroupValues
    {
        private string heading = string.Empty;
        private string description = string.Empty;

        internal event EventHandler Changed;

        public string Heading { get => heading; set { heading = value ?? string.Empty; Changed?.Invoke(this, EventArgs.Empty); } }
        public string Description { get => description; set { description = value ?? string.Empty; Changed?.Invoke(this, EventArgs.Empty); } }
    }

    // One header of a KryptonHeaderGroup: the heading in bold on the left, the description filling the rest.
    internal sealed class HeaderBar : Panel
    {
        private readonly HeaderGroupValues values;
        private readonly Label heading = new Label { Dock = DockStyle.Left, AutoSize = true, TextAlign = ContentAlignment.MiddleLeft };
        private readonly Label description = new Label { Dock = DockStyle.Fill, TextAlign = ContentAlignment.MiddleRight };

        public HeaderBar(HeaderGroupValues values, Color back, Color fore)
        {
            this.values = values;
            BackColor = back;
            ForeColor = fore;
            Controls.Add(description);
            Controls.Add(heading);
            values.Changed += (s, e) => ShowValues();
            ShowValues();
            OnFontChanged(EventArgs.Empty);
        }

        protected override void OnFontChanged(EventArgs e)
        {
            base.OnFontChanged(e);
            heading.Font = new Font(Font, FontStyle.Bold);
            Height = Font.Height + 10;
        }

        private void ShowValues()
        {
            heading.Text = values.Heading;
            description.Text = values.Description;
        }
    }

    // Shows a control's button specs as flat image buttons docked right in the host, the first spec outermost.
    internal sealed class SpecButtons
    {
        private readonly Control host;
        private readonly List<SpecButton> buttons = new List<SpecButton>();
        private readonly ToolTip toolTip = new ToolTip();

        public SpecButtons(Control host)
        {
            this.host = host;
            host.Disposed += (s, e) => toolTip.Dispose();
        }

        public void Rebuild(IEnumerable<ButtonSpec> specs)
        {
            host.SuspendLayout();
            foreach (SpecButton button in buttons)
            {
                host.Controls.Remove(button);
                button.Dispose();
            }
            buttons.Clear();
            var list = new List<ButtonSpec>(specs);
            for (int i = list.Count - 1; i >= 0; i--)
            {
                var button = new SpecButton(list[i], toolTip);
                host.Controls.Add(button);
                buttons.Add(button);
            }
            host.ResumeLayout(true);
        }
    }

    internal sealed class SpecButton : Button
    {
        private readonly ButtonSpec spec;
        private readonly ToolTip toolTip;

        public SpecButton(ButtonSpec spec, ToolTip toolTip)
        {
            this.spec = spec;
            this.toolTip = toolTip;
            SetStyle(ControlStyles.Selectable, false);
            TabStop = false;
            FlatStyle = FlatStyle.Flat;
            Dock = DockStyle.Right;
            Margin = Padding.Empty;
            Padding = Padding.Empty;
            spec.Changed += OnSpecChanged;
            OnSpecChanged(spec, EventArgs.Empty);
        }

        protected override void OnClick(EventArgs e)
        {
            base.OnClick(e);
            spec.PerformClick();
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing)
                spec.Changed -= OnSpecChanged;
            base.Dispose(disposing);
        }

        private void OnSpecChanged(object sender, EventArgs e)
        {
            Image = spec.Image;
            Width = (spec.Image != null ? spec.Image.Width : 16) + 6;
            FlatAppearance.BorderSize = spec.Checked == ButtonCheckState.Checked ? 1 : 0;
            toolTip.SetToolTip(this, spec.ToolTipTitle);
        }
    }
}
