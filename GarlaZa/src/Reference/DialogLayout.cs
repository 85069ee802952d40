using DSkin.Controls;
using System;
using System.Drawing;
using System.Windows.Forms;

namespace GarlaZa.Reference
{
    /// <summary>
    /// The rows of a catalogue dialog (ProductModifyForm, TeamInsertForm): a caption with its text
    /// box, and the buttons along the bottom, placed as in ProductInsertForm.
    /// </summary>
    internal static class DialogLayout
    {
        public static DSkinTextBox AddField(Form form, string caption, int top)
        {
            form.Controls.Add(new DSkinLabel { Text = caption, Font = new Font("微软雅黑", 12F), TextAlign = ContentAlignment.MiddleRight, Location = new Point(5, top + 5), Size = new Size(88, 24) });
            DSkinTextBox textBox = new DSkinTextBox { Font = new Font("微软雅黑", 12F), Location = new Point(94, top), Size = new Size(306, 33) };
            form.Controls.Add(textBox);
            return textBox;
        }

        public static void AddButton(Form form, string text, int left, EventHandler click)
        {
            DSkinButton button = new DSkinButton { Text = text, Font = new Font("微软雅黑", 12F), Location = new Point(left, 275), Size = new Size(100, 40) };
            button.Click += click;
            form.Controls.Add(button);
        }
    }
}
