/*
 * Shows result strings in a DSkinListBox, one read-only text box per row, under a header row that
 * states how many were found. The public AddSubItems replaces the whole list on the UI thread.
 * FindSubItems turns a matching row blue and reports whether it found one. Selection and hover
 * highlighting work by Tag through SelectTag, and a double-click copies a row's text.
 */
using DSkin.DirectUI;
using System;
using System.Drawing;
using System.Windows.Forms;

namespace GarlaZa
{
    public class ListBoxResult
    {
        private readonly DSkin.Controls.DSkinListBox dListBox = new DSkin.Controls.DSkinListBox();
        public ListBoxResult(DSkin.Controls.DSkinListBox dSkListBox)
        {
            this.dListBox = dSkListBox;

            this.dListBox.InnerScrollBar.ArrowNormalColor = Color.FromArgb(50, 0, 0, 0);
            this.dListBox.InnerScrollBar.ArrowHoverColor = Color.FromArgb(100, 0, 0, 0);
            this.dListBox.InnerScrollBar.ArrowPressColor = Color.FromArgb(80, 0, 0, 0);
            this.dListBox.InnerScrollBar.Fillet = true;
        }
        public void AddSubItems(string[] values)
        {
            dListBox.Invoke((Action)(() =>
            {
                // Clearing first makes each call replace the previous results; three values give
                // four rows, the header row first.
                this.dListBox.Items.Clear();
                AddSubItems("共找到:" + values.Length);
                foreach (var item in values)
                {
                    AddSubItems(item);
                }
                this.dListBox.Value = 1;
            }));
        }
        /// <summary>
        /// Returns true only when a row whose Tag equals value and its text box both exist; with
        /// duplicate values, one row is coloured. Nothing resets the colour to black, so marks stay
        /// until the next AddSubItems.
        /// </summary>
        public bool FindSubItems(string value)
        {
            bool found = false;
            DuiBaseControl baseControl = this.dListBox.Items.Find(x => x.Tag.ToString() == value);
            if (baseControl != null)
            {
                DuiTextBox dTextBox = baseControl.Controls.Find(y => y.Tag.ToString() == value) as DuiTextBox;
                if (dTextBox != null)
                {
                    dListBox.Invoke((Action)(() =>
                    {
                        dTextBox.ForeColor = Color.FromArgb(34, 132, 255);
                    }));
                    found = true;
                }
            }
            return found;
        }
        /// <summary>
        /// Does not call Invoke itself, so it must run on the UI thread, as it does inside the
        /// public AddSubItems.
        /// </summary>
        private void AddSubItems(string value)
        {
            DuiBaseControl item = new DuiBaseControl()
            {
                BackColor = Color.Transparent
            };
            item.MouseUp += ItemsMouseUp;
            item.MouseEnter += DSkinBaseControlMouseEnter;
            item.MouseLeave += DSkinBaseControlMouseLeave;
            item.MouseDoubleClick += DSkinBaseControlMouseDoubleClick;

            DuiTextBox dTextBox = new DuiTextBox()
            {
                Font = new Font("微软雅黑", 14.25f, FontStyle.Regular, GraphicsUnit.Point, ((byte)(134))),
                TextRenderMode = System.Drawing.Text.TextRenderingHint.AntiAliasGridFit,
                ForeColor = Color.Black,
                Text = value,
                Location = new Point(3, 3),
                Size = new Size(dListBox.Width - 3, 30),
                Multiline = true,
                AutoHeight = true,
                Tag = value,
                ReadOnly = true,
                Enabled = false
            };

            item.Controls.Add(dTextBox);

            // The height adds 3 pixels above and below the text box, so a 30-pixel box gives a
            // 36-pixel row.
            item.Size = new Size(dListBox.Width - 10, 6 + dTextBox.Size.Height);
            item.Name = value;
            // Name and Tag hold the value itself, which FindSubItems, selection and copying all
            // use as the key.
            item.Tag = value;

            this.dListBox.Items.Add(item);
        }
        private void DSkinBaseControlMouseDoubleClick(object sender, DuiMouseEventArgs e)
        {
            // Copies the row's value; for the header row, this is the header text.
            HandyFrame.ClipboardHelpers.CopyText(((DuiBaseControl)sender).Tag.ToString());
        }
        string SelectTag = "";
        private void ItemsMouseUp(object sender, MouseEventArgs e)
        {
            // The row selected before loses its selection colour.
            DuiBaseControl previous = this.dListBox.Items.Find(x => x.Tag.ToString() == SelectTag);
            if (previous != null) previous.BackColor = Color.Transparent;
            SelectTag = ((DuiBaseControl)sender).Tag.ToString();
            ((DuiBaseControl)sender).BackColor = Color.FromArgb(200, 255, 255, 255);
        }
        private void DSkinBaseControlMouseEnter(object sender, System.EventArgs e)
        {
            if (!SelectTag.Equals(((DuiBaseControl)sender).Tag.ToString()))
            {
                ((DuiBaseControl)sender).BackColor = Color.FromArgb(100, 255, 255, 255);
            }
        }
        private void DSkinBaseControlMouseLeave(object sender, System.EventArgs e)
        {
            if (!SelectTag.Equals(((DuiBaseControl)sender).Tag.ToString()))
            {
                ((DuiBaseControl)sender).BackColor = Color.Transparent;
            }
        }
    }
}
