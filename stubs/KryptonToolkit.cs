// Stand-in for the Krypton Toolkit (ComponentFactory.Krypton.Toolkit), part 1 of 2: the enums, list items,
// palettes, button specs and the Krypton controls that are plain Windows Forms controls here.
// Only what the project uses; the hosted controls (combo box, text box, header group) are in KryptonControls.cs.
using System;
using System.Collections.ObjectModel;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using System.Xml;

namespace ComponentFactory.Krypton.Toolkit
{
    public enum PaletteMode { Global, ProfessionalSystem, Office2007Blue, Office2007Silver, Office2007Black, SparkleBlue, SparkleOrange, SparklePurple, Custom }

    public enum PaletteContentStyle { HeaderSecondary, ButtonPanel }

    public enum PaletteState { Normal, Tracking }

    public enum ButtonCheckState { NotCheckButton, Unchecked, Checked }

    // An entry of a Krypton list: shown by its short text.
    public class KryptonListItem
    {
        public KryptonListItem(string shortText) : this(shortText, null, null) { }
        public KryptonListItem(string shortText, string longText) : this(shortText, longText, null) { }
        public KryptonListItem(string shortText, string longText, Image image)
        {
            ShortText = shortText;
            LongText = longText;
            Image = image;
        }

        public string ShortText { get; set; }
        public string LongText { get; set; }
        public Image Image { get; set; }
        public object Tag { get; set; }

        public override string ToString() => ShortText ?? string.Empty;
    }

    // A colour scheme. Only its fonts are asked for; a palette file is checked on import but its values are not kept.
    public class KryptonPalette : Component
    {
        public Font GetContentLongTextFont(PaletteContentStyle style, PaletteState state)
        {
            Font font = Control.DefaultFont;
            return style == PaletteContentStyle.HeaderSecondary ? new Font(font, FontStyle.Bold) : new Font(font, font.Style);
        }

        // Loads a Krypton palette file (.qk4: XML whose root element is KryptonPalette).
        public void Import(string path)
        {
            var document = new XmlDocument();
            document.Load(path);
            if (document.DocumentElement == null || document.DocumentElement.Name != "KryptonPalette")
                throw new ArgumentException("Not a Krypton palette file: " + path, nameof(path));
        }
    }

    // A small button shown inside a Krypton control; clicking it raises Click.
    public abstract class ButtonSpec : Component
    {
        private Image image;
        private ButtonCheckState checkState = ButtonCheckState.NotCheckButton;
        private string toolTipTitle = string.Empty;

        public event EventHandler Click;
        internal event EventHandler Changed;

        public Image Image { get => image; set { image = value; OnChanged(); } }
        public ButtonCheckState Checked { get => checkState; set { checkState = value; OnChanged(); } }
        public string ToolTipTitle { get => toolTipTitle; set { toolTipTitle = value ?? string.Empty; OnChanged(); } }

        // A check button flips its state on each click, as Krypton's do.
        internal void PerformClick()
        {
            if (checkState == ButtonCheckState.Checked)
                Checked = ButtonCheckState.Unchecked;
            else if (checkState == ButtonCheckState.Unchecked)
                Checked = ButtonCheckState.Checked;
            Click?.Invoke(this, EventArgs.Empty);
        }

        private void OnChanged() => Changed?.Invoke(this, EventArgs.Empty);
    }

    public class ButtonSpecAny : ButtonSpec { }

    public class ButtonSpecHeaderGroup : ButtonSpec { }

    // The ButtonSpecs collection of a control; the control rebuilds its buttons whenever it changes.
    public class ButtonSpecCollection<T> : Collection<T> where T : ButtonSpec
    {
        internal event EventHandler Changed;

        public void AddRange(T[] specs)
        {
            foreach (T spec in specs)
                Items.Add(spec);
            OnChanged();
        }

        protected override void InsertItem(int index, T item) { base.InsertItem(index, item); OnChanged(); }
        protected override void SetItem(int index, T item) { base.SetItem(index, item); OnChanged(); }
        protected override void RemoveItem(int index) { base.RemoveItem(index); OnChanged(); }
        protected override void ClearItems() { base.ClearItems(); OnChanged(); }

        private void OnChanged() => Changed?.Invoke(this, EventArgs.Empty);
    }

    public class KryptonForm : Form { }

    public class KryptonButton : Button { }

    public class KryptonDropButton : Button { }

    public class KryptonLabel : Label
    {
        public KryptonLabel() { AutoSize = true; }
    }

    public class KryptonCheckBox : CheckBox
    {
        public KryptonCheckBox() { AutoSize = true; }
    }

    public class KryptonRadioButton : RadioButton
    {
        public KryptonRadioButton() { AutoSize = true; }
    }

    public class KryptonNumericUpDown : NumericUpDown { }

    public class KryptonLinkLabel : LinkLabel { }

    public class KryptonListBox : ListBox { }

    public class KryptonSplitContainer : SplitContainer { }

    public class KryptonDataGridView : DataGridView { }

    public class KryptonDataGridViewTextBoxColumn : DataGridViewTextBoxColumn { }

    // Declared as fields only.
    public class KryptonCheckSet : Component { }
    public class KryptonCommand : Component { }
    public class KryptonContextMenu : Component { }
    public class KryptonContextMenuItems : Component { }
    public class KryptonContextMenuItem : Component { }
    public class KryptonContextMenuHeading : Component { }
    public class KryptonContextMenuCheckBox : Component { }
    public class KryptonContextMenuRadioButton : Component { }
    public class KryptonContextMenuLinkLabel : Component { }
    public class KryptonContextMenuColorColumns : Component { }
    public class KryptonContextMenuImageSelect : Component { }
    public class KryptonContextMenuMonthCalendar : Component { }
}
