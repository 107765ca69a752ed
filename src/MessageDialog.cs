namespace AlviTor
{
    using System;
    using System.Collections.Generic;
    using System.Drawing;
    using System.Linq;
    using System.Windows.Forms;
    using ComponentFactory.Krypton.Toolkit;

    /// <summary>
    /// The address bar's message box.
    /// </summary>
    public class MessageDialog : KryptonForm
    {
        private readonly FlowLayoutPanel buttonPanel;
        private readonly ToolTip toolTip = new ToolTip();

        private MessageDialog(string text, string caption, MessageBoxIcon icon)
        {
            this.Text = caption;
            this.FormBorderStyle = FormBorderStyle.FixedDialog;
            this.StartPosition = FormStartPosition.CenterScreen;
            this.MinimizeBox = false;
            this.MaximizeBox = false;
            this.ShowInTaskbar = false;

            Icon image = GetIcon(icon);
            int left = image != null ? 56 : 12;
            if (image != null)
            {
                this.Controls.Add(new PictureBox { Image = image.ToBitmap(), SizeMode = PictureBoxSizeMode.AutoSize, Location = new Point(12, 12) });
            }

            Label label = new Label { Text = text, Location = new Point(left, 12) };
            label.Size = TextRenderer.MeasureText(text, label.Font, new Size(420, 0), TextFormatFlags.WordBreak) + new Size(8, 8);
            this.Controls.Add(label);
            this.buttonPanel = new FlowLayoutPanel { FlowDirection = FlowDirection.RightToLeft, Dock = DockStyle.Bottom, Height = 40, Padding = new Padding(6) };
            this.ClientSize = new Size(Math.Max(label.Right + 12, 320), Math.Max(label.Bottom, 44) + 12 + this.buttonPanel.Height);
            this.Controls.Add(this.buttonPanel);
        }

        public static DialogResult Show(string text)
        {
            return Show(text, string.Empty);
        }

        public static DialogResult Show(string text, string caption)
        {
            return Show(text, caption, MessageBoxButtons.OK, MessageBoxIcon.None);
        }

        public static DialogResult Show(string text, string caption, MessageBoxButtons buttons, MessageBoxIcon icon)
        {
            return Show(text, caption, buttons, icon, null, null).DialogResultEx;
        }

        /// <summary>
        /// Shows the message with the given buttons (text to tooltip): the first answers Yes, the second No, the others Cancel.
        /// </summary>
        public static DialogResult Show(string text, string caption, Dictionary<string, string> buttons, string defaultButton, MessageBoxIcon icon)
        {
            using (MessageDialog dialog = new MessageDialog(text, caption, icon))
            {
                int index = 0;
                foreach (KeyValuePair<string, string> button in buttons)
                {
                    DialogResult result = index == 0 ? DialogResult.Yes : (index == 1 ? DialogResult.No : DialogResult.Cancel);
                    dialog.AddButton(button.Key, result, button.Key == defaultButton, button.Value);
                    index++;
                }

                return dialog.ShowModal();
            }
        }

        /// <summary>
        /// Shows the message with the standard buttons, Yes and No named as given.
        /// </summary>
        public static KryptonMessageBoxEx.DialogResultSaveResponse Show(string text, string caption, MessageBoxButtons buttons, MessageBoxIcon icon, string yesText, string noText)
        {
            using (MessageDialog dialog = new MessageDialog(text, caption, icon))
            {
                switch (buttons)
                {
                    case MessageBoxButtons.OKCancel:
                        dialog.AddButton("OK", DialogResult.OK, true, null);
                        dialog.AddButton("Cancel", DialogResult.Cancel, false, null);
                        break;
                    case MessageBoxButtons.YesNo:
                    case MessageBoxButtons.YesNoCancel:
                        dialog.AddButton(yesText ?? "Yes", DialogResult.Yes, true, null);
                        dialog.AddButton(noText ?? "No", DialogResult.No, false, null);
                        if (buttons == MessageBoxButtons.YesNoCancel)
                        {
                            dialog.AddButton("Cancel", DialogResult.Cancel, false, null);
                        }

                        break;
                    case MessageBoxButtons.RetryCancel:
                        dialog.AddButton("Retry", DialogResult.Retry, true, null);
                        dialog.AddButton("Cancel", DialogResult.Cancel, false, null);
                        break;
                    case MessageBoxButtons.AbortRetryIgnore:
                        dialog.AddButton("Abort", DialogResult.Abort, true, null);
                        dialog.AddButton("Retry", DialogResult.Retry, false, null);
                        dialog.AddButton("Ignore", DialogResult.Ignore, false, null);
                        break;
                    default:
                        dialog.AddButton("OK", DialogResult.OK, true, null);
                        break;
                }

                KryptonMessageBoxEx.DialogResultSaveResponse response = new KryptonMessageBoxEx.DialogResultSaveResponse();
                response.DialogResultEx = dialog.ShowModal();
                return response;
            }
        }

        private static Icon GetIcon(MessageBoxIcon icon)
        {
            switch (icon)
            {
                case MessageBoxIcon.Hand:
                    return SystemIcons.Error;
                case MessageBoxIcon.Question:
                    return SystemIcons.Question;
                case MessageBoxIcon.Exclamation:
                    return SystemIcons.Warning;
                case MessageBoxIcon.Asterisk:
                    return SystemIcons.Information;
                default:
                    return null;
            }
        }

        /// <summary>
        /// Shows the dialog on the thread of the application's windows, also when asked from another thread,
        /// as Mono's windows go wrong when a second thread runs a message loop.
        /// </summary>
        private DialogResult ShowModal()
        {
            Form window = Application.OpenForms.Cast<Form>().FirstOrDefault(form => form != this);
            return window != null && window.InvokeRequired ? (DialogResult)window.Invoke(new Func<DialogResult>(this.ShowDialog)) : this.ShowDialog();
        }

        private void AddButton(string text, DialogResult result, bool isDefault, string toolTipText)
        {
            Button button = new KryptonButton { Text = text, DialogResult = result, AutoSize = true };
            this.buttonPanel.Controls.Add(button);
            this.buttonPanel.Controls.SetChildIndex(button, 0);
            if (isDefault)
            {
                this.AcceptButton = button;
            }

            if (result == DialogResult.Cancel || result == DialogResult.No || this.CancelButton == null)
            {
                this.CancelButton = button;
            }

            if (!string.IsNullOrEmpty(toolTipText))
            {
                this.toolTip.SetToolTip(button, toolTipText);
            }
        }
    }

    /// <summary>
    /// The answer of a message box whose buttons are named by the caller.
    /// </summary>
    public class KryptonMessageBoxEx
    {
        public class DialogResultSaveResponse
        {
            public DialogResult DialogResultEx { get; set; }
        }
    }
}
