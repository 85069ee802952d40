/*
 * Fills a DSkinListBox with log rows, each a date-time label over a coloured read-only text box,
 * keyed by the date-time string held in Tag. AddSubItems and SetSubItems run their work through
 * Invoke, so any thread may call them. The mouse handlers keep one clicked row highlighted through
 * SelectTag while hovering lightens the other rows. AddSubItems sets scrollToEnd, which the
 * Invalidated handler uses once to keep the list at its end.
 */
using DSkin.DirectUI;
using System;
using System.Drawing;
using System.Windows.Forms;

namespace GarlaZa
{
    public class ListBoxLogs
    {
        private readonly DSkin.Controls.DSkinListBox dListBox = new DSkin.Controls.DSkinListBox();

        /// <summary>
        /// The passed list box is the one used from here on, and its scroll bar arrows get
        /// translucent black shades that deepen from normal to pressed to hover.
        /// </summary>
        public ListBoxLogs(DSkin.Controls.DSkinListBox dSkListBox)
        {
            this.dListBox = dSkListBox;
            this.dListBox.InnerScrollBar.ArrowNormalColor = Color.FromArgb(50, 0, 0, 0);
            this.dListBox.InnerScrollBar.ArrowHoverColor = Color.FromArgb(100, 0, 0, 0);
            this.dListBox.InnerScrollBar.ArrowPressColor = Color.FromArgb(80, 0, 0, 0);
            this.dListBox.InnerScrollBar.Fillet = true;

            // The first repaint after a new row keeps the view at the end; other repaints, such
            // as a hover, leave the position the user scrolled to.
            this.dListBox.Invalidated += (sender, e) =>
            {
                if (this.scrollToEnd)
                {
                    this.scrollToEnd = false;
                    this.dListBox.Value = 1;
                }
            };
        }
        /// <summary>
        /// Set by AddSubItems, cleared by the next repaint.
        /// </summary>
        private bool scrollToEnd;
        public void AddSubItems(string dateTime, string description, int level = 0)
        {
            dListBox.Invoke((Action)(() =>
            {
                Color foreColor = Color.Black;
                // Levels 0 to 2, 5 and 6 give blue, level 3 gives orange and level 4 gives red;
                // any other level keeps black.
                switch (level)
                {
                    case 0:
                    case 1:
                    case 2:
                        foreColor = Color.FromArgb(34, 132, 255);
                        break;
                    case 3:
                        foreColor = Color.FromArgb(255, 150, 0);
                        break;
                    case 4:
                        foreColor = Color.FromArgb(253, 92, 63);
                        break;
                    case 5:
                        foreColor = Color.FromArgb(34, 132, 255);
                        break;
                    case 6:
                        foreColor = Color.FromArgb(34, 132, 255);
                        break;
                }

                // The row container; its Tag and Name become dateTime, the key that SetSubItems
                // and the selection handlers look up.
                DuiBaseControl item = new DuiBaseControl()
                {
                    BackColor = Color.Transparent
                };
                item.MouseUp += ItemsMouseUp;
                item.MouseEnter += DSkinBaseControlMouseEnter;
                item.MouseLeave += DSkinBaseControlMouseLeave;

                DuiLabel dLabel = new DuiLabel()
                {
                    ForeColor = Color.FromArgb(64, 64, 64),
                    Font = new Font("微软雅黑", 9f, FontStyle.Regular, GraphicsUnit.Point, ((byte)(134))),
                    TextRenderMode = System.Drawing.Text.TextRenderingHint.AntiAliasGridFit,
                    Text = dateTime,
                    Location = new Point(3, 3),
                    Size = new Size(dListBox.Width - 3, 15),
                    Tag = ""
                };
                item.Controls.Add(dLabel);

                DuiTextBox dTextBox = new DuiTextBox()
                {
                    Font = new Font("微软雅黑", 14.25f, FontStyle.Regular, GraphicsUnit.Point, ((byte)(134))),
                    TextRenderMode = System.Drawing.Text.TextRenderingHint.AntiAliasGridFit,
                    ForeColor = foreColor,
                    Text = description,
                    Location = new Point(3, 18),
                    Size = new Size(dListBox.Width - 3, 30),
                    Multiline = true,
                    AutoHeight = true,
                    Tag = dateTime,
                    ReadOnly = true,
                    Enabled = false
                };

                item.Controls.Add(dTextBox);

                // Row height is the text box's top of 18 pixels, plus 7 spare pixels, plus the
                // box's height, so the starting 30 gives 55; the row is also 10 pixels narrower
                // than the list.
                item.Size = new Size(dListBox.Width - 10, 25 + dTextBox.Size.Height);
                item.Name = dateTime;
                item.Tag = dateTime;

                // New rows go at the end; past 1000 items the first row, which is the oldest, is
                // dropped.
                this.dListBox.Items.Add(item);
                if (this.dListBox.Items.Count > 1000)
                {
                    this.dListBox.Items.RemoveAt(0);
                }
                this.scrollToEnd = true;
                // Setting Value to 1 moves the view to the end now, and the flag repeats this on
                // the next repaint.
                this.dListBox.Value = 1;
            }));
        }
        public void SetSubItems(string key, string text)
        {
            dListBox.Invoke((Action)(() =>
            {
                // Matches rows by dateTime. If two rows share one key, only the row that Find
                // returns is updated, and an unknown key changes nothing.
                DuiBaseControl baseControl = this.dListBox.Items.Find(x => x.Tag.ToString() == key);
                if (baseControl != null)
                {
                    // Only the text box carries the key as Tag, so it is the one whose text changes.
                    DuiTextBox textBox = baseControl.Controls.Find(y => y.Tag.ToString() == key) as DuiTextBox;
                    if (textBox != null)
                    {
                        textBox.Text = text;
                    }
                }
            }));

        }
        /// <summary>
        /// Tag of the clicked row; it stays empty until the first click, so that click clears no
        /// earlier row.
        /// </summary>
        string SelectTag = "";
        private void ItemsMouseUp(object sender, MouseEventArgs e)
        {
            // The row selected before loses its selection colour.
            DuiBaseControl previous = this.dListBox.Items.Find(x => x.Tag.ToString() == SelectTag);
            if (previous != null) previous.BackColor = Color.Transparent;
            // Any row sharing this Tag counts as selected for the hover handlers.
            SelectTag = ((DuiBaseControl)sender).Tag.ToString();
            ((DuiBaseControl)sender).BackColor = Color.FromArgb(200, 255, 255, 255);
        }
        /// <summary>
        /// Hovering lightens any row except the selected one, whose stronger highlight must stay.
        /// </summary>
        private void DSkinBaseControlMouseEnter(object sender, System.EventArgs e)
        {
            if (!SelectTag.Equals(((DuiBaseControl)sender).Tag.ToString()))
            {
                ((DuiBaseControl)sender).BackColor = Color.FromArgb(100, 255, 255, 255);
            }
        }
        /// <summary>
        /// Leaving a row turns it back to transparent only if it is not selected.
        /// </summary>
        private void DSkinBaseControlMouseLeave(object sender, System.EventArgs e)
        {
            if (!SelectTag.Equals(((DuiBaseControl)sender).Tag.ToString()))
            {
                ((DuiBaseControl)sender).BackColor = Color.Transparent;
            }
        }
    }
}
