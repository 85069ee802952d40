/*
 * Builds a message box out of plain controls: an icon, a text label, and a row of buttons chosen
 * from the MessageBoxButtons value. Every size, position and the font size pass through
 * coefficient, so at 1.5 the 420×200 client area becomes 630×300. Each button carries a
 * DialogResult, so clicking it ends a box shown with ShowDialog and returns that result. The first
 * button listed becomes AcceptButton, so Enter picks it.
 */
using GarlaZa.Properties;
using System;
using System.Drawing;
using System.Windows.Forms;

namespace GarlaZa
{
    /// <summary>
    /// Message box in the look of the other windows: the icon, the text, and the buttons asked
    /// for, each closing the box with its DialogResult. Sizes and fonts are scaled by coefficient.
    /// </summary>
    public class MessageBoxForm : BaseForm
    {
        public MessageBoxForm(string content, string title, MessageBoxButtons buttons, MessageBoxIcon icon, double coefficient)
        {
            // The cast truncates. At a coefficient of 1.25, a width of 86 gives 107.5, which
            // becomes 107.
            Func<int, int> zoom = value => (int)(value * coefficient);
            // The 10.5-point base size is scaled like the pixel sizes, so the text keeps its
            // proportion to the controls.
            Font font = new Font("微软雅黑", (float)(10.5 * coefficient));
            Text = title;
            ShowInTaskbar = false;
            MaximizeBox = false;
            MinimizeBox = false;
            // This is set before the buttons are made, because their positions are measured from
            // the client width and height.
            ClientSize = new Size(zoom(420), zoom(200));

            // With MessageBoxIcon.None, GetIconImage gives null and the picture box stays empty.
            Controls.Add(new PictureBox
            {
                Image = GetIconImage(icon),
                SizeMode = PictureBoxSizeMode.Zoom,
                Location = new Point(zoom(24), zoom(50)),
                Size = new Size(zoom(48), zoom(48))
            });
            Controls.Add(new Label
            {
                Text = content,
                Font = font,
                TextAlign = ContentAlignment.MiddleLeft,
                Location = new Point(zoom(88), zoom(30)),
                Size = new Size(zoom(310), zoom(90))
            });

            DialogResult[] results = GetResults(buttons);
            // x begins at the right edge. Each button moves it left by its own width plus a
            // 12-unit gap, so the buttons are packed right to left.
            int x = ClientSize.Width;
            // Running from the last result to the first puts the last one rightmost. For YesNo at
            // coefficient 1, No goes to x=420-98=322 and Yes to 224, both at y=200-34-14=152.
            for (int i = results.Length - 1; i >= 0; i--)
            {
                Button button = new Button
                {
                    Text = GetCaption(results[i]),
                    DialogResult = results[i],
                    Font = font,
                    Size = new Size(zoom(86), zoom(34))
                };
                x -= button.Width + zoom(12);
                button.Location = new Point(x, ClientSize.Height - button.Height - zoom(14));
                Controls.Add(button);
                // Index 0 is the first button in the row, such as OK or Yes, and it becomes the
                // Enter key's button.
                if (i == 0) AcceptButton = button;
            }
        }

        /// <summary>
        /// Hand and Stop share Error's value, Warning shares Exclamation's, and Information shares
        /// Asterisk's. So, of the enum's named values, only None reaches the default.
        /// </summary>
        private static Image GetIconImage(MessageBoxIcon icon)
        {
            switch (icon)
            {
                case MessageBoxIcon.Asterisk: return Resources.Tips_AsteriskZoom;
                case MessageBoxIcon.Error: return Resources.Tips_ErrorZoom;
                case MessageBoxIcon.Exclamation: return Resources.Tips_ExclamationZoom;
                case MessageBoxIcon.Question: return Resources.Tips_QuestionZoom;
                default: return null;
            }
        }

        /// <summary>
        /// The order of each array is the left-to-right order of the buttons, and
        /// MessageBoxButtons.OK falls to the default single OK.
        /// </summary>
        private static DialogResult[] GetResults(MessageBoxButtons buttons)
        {
            switch (buttons)
            {
                case MessageBoxButtons.OKCancel: return new[] { DialogResult.OK, DialogResult.Cancel };
                case MessageBoxButtons.AbortRetryIgnore: return new[] { DialogResult.Abort, DialogResult.Retry, DialogResult.Ignore };
                case MessageBoxButtons.YesNoCancel: return new[] { DialogResult.Yes, DialogResult.No, DialogResult.Cancel };
                case MessageBoxButtons.YesNo: return new[] { DialogResult.Yes, DialogResult.No };
                case MessageBoxButtons.RetryCancel: return new[] { DialogResult.Retry, DialogResult.Cancel };
                default: return new[] { DialogResult.OK };
            }
        }

        /// <summary>
        /// OK and any result not listed get the OK caption.
        /// </summary>
        private static string GetCaption(DialogResult result)
        {
            switch (result)
            {
                case DialogResult.Cancel: return Resources.MessageBoxButtons_Cancel;
                case DialogResult.Abort: return Resources.MessageBoxButtons_Abort;
                case DialogResult.Retry: return Resources.MessageBoxButtons_Retry;
                case DialogResult.Ignore: return Resources.MessageBoxButtons_Ignore;
                case DialogResult.Yes: return Resources.MessageBoxButtons_Yes;
                case DialogResult.No: return Resources.MessageBoxButtons_No;
                default: return Resources.MessageBoxButtons_OK;
            }
        }
    }
}
