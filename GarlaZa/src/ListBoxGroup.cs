/*
 * Builds a collapsible, grouped list of counter rows inside a DSkin list box. Group headers and
 * counter rows are appended to the list box's Items through Invoke, so the work runs on the list
 * box's UI thread. A header stores its own index in Items as its Name and a GroupEntity as its
 * Tag. Clicking a header shows or hides the next ItemsCount items, so a group's rows must be added
 * straight after it. Rows carry their key as Tag; SetSubItems finds a row by that key to change
 * its count. SelectTag is shared by the click and hover handlers so the hover colours never
 * overwrite the selected row.
 */
using DSkin.Controls;
using DSkin.DirectUI;
using System;
using System.Drawing;
using System.Windows.Forms;

namespace GarlaZa
{
    public class ListBoxGroup
    {
        /// <summary>
        /// The list box created here is replaced in the constructor, so every method works on the
        /// list box passed in.
        /// </summary>
        DSkin.Controls.DSkinListBox dListBox = new DSkin.Controls.DSkinListBox();

        /// <summary>
        /// Tag text of the row clicked last. It stays empty until the first click, and the hover
        /// handlers leave the row with this tag alone.
        /// </summary>
        string SelectTag="";
        public ListBoxGroup(DSkinListBox dSkListBox)
        {
            dListBox = dSkListBox;
            // The scroll bar arrows are black at alphas 50, 100 and 80 for normal, hover and
            // pressed, so they show as shades of grey over the list.
            dListBox.InnerScrollBar.ArrowNormalColor= Color.FromArgb(50,0,0,0);
            dListBox.InnerScrollBar.ArrowHoverColor = Color.FromArgb(100, 0, 0, 0);
            dListBox.InnerScrollBar.ArrowPressColor = Color.FromArgb(80, 0, 0, 0);
            dListBox.InnerScrollBar.Fillet = true;
        }

        public void AddChatGroup(string groupName, string openOrclose, int itemsCount,int planCount)
        {
            dListBox.Invoke(new System.Action(() => 
            {
                // With groupName "Line A", itemsCount 3 and planCount 5, the header reads "
                // Line A(3/5)".
                string header = "    " + groupName + string.Format("({0}/{1})", itemsCount, planCount);
                // Passing false adds no border-hover handlers; the width given here is replaced by
                // 900 a few lines below.
                var lblGroup = AddDuiLabel(header, new Font("微软雅黑", 9.5f), new Size(dListBox.Width, 25), new Point(0, 0), false);
                lblGroup.TextRenderMode = System.Drawing.Text.TextRenderingHint.AntiAliasGridFit;
                lblGroup.TextAlign = ContentAlignment.TopLeft;
                lblGroup.Font = new Font("微软雅黑", 9.5f);
                lblGroup.TextPadding = 3;
                lblGroup.BackgroundImageLayout = System.Windows.Forms.ImageLayout.None;
                lblGroup.BackColor = Color.WhiteSmoke;
                // The right-pointing arrow is set whatever openOrclose says, and no row visibility
                // is changed here.
                lblGroup.BackgroundImage = GarlaZa.Properties.Resources.ListBox_Right;
                lblGroup.Width = 900;
                lblGroup.Height = 25;
                GroupEntity group = new GroupEntity()
                {
                    OpenCloseStyle = openOrclose,
                    ItemsCount = itemsCount
                };
                // Count before the Add below is the index this header will get. It stays correct
                // only while nothing is inserted or removed ahead of it.
                lblGroup.Name = dListBox.Items.Count.ToString();
                lblGroup.Tag = group;
                lblGroup.MouseUp += GroupMouseUp;
                lblGroup.MouseEnter += GroupMouseEnter;
                lblGroup.MouseLeave += GroupMouseLeave;
                dListBox.Items.Add(lblGroup);
            }));
        }

        /// <summary>
        /// Adds one 53-pixel row: a 40x40 picture, a large count label tagged with key, and a
        /// description label. imageType 0, 1 and 2 pick blue, green and red with the matching
        /// counter image; any other value keeps the AllCounter image with black text.
        /// </summary>
        public void AddSubItems(string key, int count,string description,int imageType)
        {
            dListBox.Invoke(new System.Action(() => 
            {
                Image image = GarlaZa.Properties.Resources.ListBoxCounter_AllCounter;
                Color color = Color.Black;
                switch (imageType)
                {
                    case 0:
                        color = Color.FromArgb(34, 132, 255);
                        image = GarlaZa.Properties.Resources.ListBoxCounter_AllCounter;
                        break;
                    case 1:
                        color = Color.FromArgb(30, 184, 96);
                        image = GarlaZa.Properties.Resources.ListBoxCounter_OKCounter;
                        break;
                    case 2:
                        color =Color.FromArgb(253, 92, 63);
                        image = GarlaZa.Properties.Resources.ListBoxCounter_NGCounter;
                        break;
                }
                DuiBaseControl baseControl = new DuiBaseControl()
                {
                    BackColor = Color.Transparent,
                    Size = new Size(dListBox.Width - 10, 53)
                };
                baseControl.MouseUp += ItemsMouseUp;
                baseControl.MouseEnter += DSkinBaseControlMouseEnter;
                baseControl.MouseLeave += DSkinBaseControlMouseLeave;

                DuiPictureBox picLogo = new DuiPictureBox()
                {
                    Location = new Point(5, 6),
                    Size = new Size(40, 40),
                    BackgroundImageLayout = System.Windows.Forms.ImageLayout.Stretch,
                    BackgroundImage = image,
                    Tag = imageType
                };
                baseControl.Controls.Add(picLogo);

                DuiLabel lblCount = new DuiLabel()
                {
                    Font = new Font("微软雅黑", 14.25f, FontStyle.Regular, GraphicsUnit.Point, ((byte)(134))),
                    TextRenderMode = System.Drawing.Text.TextRenderingHint.AntiAliasGridFit,
                    ForeColor = color,
                    Text = count.ToString(),
                    Location = new Point(48, 6),
                    Size = new Size(dListBox.Width - 58, 30),
                    Tag = key
                };
                baseControl.Controls.Add(lblCount);

                DuiLabel lbl = new DuiLabel()
                {
                    ForeColor = Color.FromArgb(64, 64, 64),
                    Font = new Font("微软雅黑", 9f, FontStyle.Regular, GraphicsUnit.Point, ((byte)(134))),
                    TextRenderMode = System.Drawing.Text.TextRenderingHint.AntiAliasGridFit,
                    Text = description,
                    Location = new Point(48, 30),
                    Size = new Size(dListBox.Width - 48, 20),
                    Tag = description,
                };
                baseControl.Controls.Add(lbl);
                // SetSubItems and the selection handlers find this row by comparing Tag text with
                // key.
                baseControl.Tag = key;
                baseControl.Name = key;
                dListBox.Items.Add(baseControl);
            }));
        }

        /// <summary>
        /// Finds the first item whose Tag text is key, then the child inside it whose Tag text is
        /// key, and sets that label's text. If no row matches, nothing changes. A header's Tag text
        /// is the GroupEntity string, so headers are not matched by ordinary keys.
        /// </summary>
        public void SetSubItems(string key, object text)
        {
            dListBox.Invoke(new System.Action(() => 
            {
                var item = dListBox.Items.Find(x =>
                {
                    return x.Tag.ToString() == key;
                });
                if (item != null)
                {
                    // The count label is the child expected here, because the picture's Tag is the
                    // imageType number and the other label's Tag is the description.
                    var lbl = (DuiLabel)item.Controls.Find(y => { return y.Tag.ToString() == key; });
                    if (lbl != null)
                        lbl.Text = text.ToString();
                }
            }));
        }

        private DuiLabel AddDuiLabel(string text, Font font, Size size, Point location, bool isEven)
        {
            DuiLabel lbl = new DuiLabel
            {
                Size = size,
                Text = text,
                Font = font,
                TextRenderMode = System.Drawing.Text.TextRenderingHint.AntiAliasGridFit,
                TextAlign = ContentAlignment.MiddleLeft,
                Location = location
            };

            // The border highlight is attached only when isEven is true.
            if (isEven)
            {
                lbl.MouseEnter += HighlightMouseEnter;
                lbl.MouseLeave += HighlightMouseLeave;
            }
            return lbl;
        }

        /// <summary>
        /// Works out the rows owned by a header from its stored index. For a header at index 4 with
        /// ItemsCount 3, items 5, 6 and 7 are hidden or shown. An index past the end of Items
        /// throws, and the empty catch skips it. Any state other than "open" counts as closed, so
        /// the first click opens the group.
        /// </summary>
        private void GroupMouseUp(object sender, MouseEventArgs e)
        {
            var item = (GroupEntity)((DuiLabel)sender).Tag;
            var baseControl = (DuiLabel)sender;
            int parentIndex = Convert.ToInt32(baseControl.Name);
            if (item.OpenCloseStyle == "open")
            {
                item.OpenCloseStyle = "close";
                baseControl.Tag = item;
                for (int i = parentIndex + 1; i <= item.ItemsCount + parentIndex; i++)
                {
                    try
                    {
                        dListBox.Items[i].Visible = false;
                    }
                    catch
                    {

                    }
                }
                baseControl.BackgroundImage= GarlaZa.Properties.Resources.ListBox_Right;
            }
            else
            {
                item.OpenCloseStyle = "open";
                baseControl.Tag = item;
                for (int i = parentIndex + 1; i <= item.ItemsCount + parentIndex; i++)
                {
                    try
                    {
                        dListBox.Items[i].Visible = true;
                    }
                    catch
                    {

                    }
                }
                baseControl.BackgroundImage= GarlaZa.Properties.Resources.ListBox_Down;
            }
        }

        private void GroupMouseLeave(object sender, EventArgs e)
        {
            var baseControl = (DuiLabel)sender;
            // The header starts WhiteSmoke, but after the mouse first leaves it becomes
            // transparent.
            baseControl.BackColor = Color.Transparent;
        }

        private void GroupMouseEnter(object sender, EventArgs e)
        {
            var baseControl = (DuiLabel)sender;
            baseControl.BackColor = Color.FromArgb(100, 255, 255, 255);
        }

        private void HighlightMouseLeave(object sender, EventArgs e)
        {
            var lbl = (DuiLabel)sender;
            lbl.Borders.AllColor = Color.Transparent;
        }

        private void HighlightMouseEnter(object sender, EventArgs e)
        {
            var lbl = (DuiLabel)sender;
            lbl.Borders.AllColor = Color.FromArgb(40, Color.Black);
        }

        private void ItemsMouseUp(object sender, MouseEventArgs e)
        {
            // The row selected before loses its selection colour.
            DuiBaseControl previous = dListBox.Items.Find(x => x.Tag.ToString() == SelectTag);
            if (previous != null) previous.BackColor = Color.Transparent;
            // The selected row gets an alpha of 200, stronger than the hover colour of 100, and
            // the hover handlers skip it while its tag is in SelectTag.
            SelectTag = ((DuiBaseControl)sender).Tag.ToString();
            ((DuiBaseControl)sender).BackColor = Color.FromArgb(200, 255, 255, 255);
        }

        private void DSkinBaseControlMouseEnter(object sender, EventArgs e)
        {
            // The selected row is skipped so that hovering neither swaps its selection colour for
            // the hover colour nor clears it on leave.
            if (!SelectTag.Equals(((DuiBaseControl)sender).Tag.ToString()))
            {
                ((DuiBaseControl)sender).BackColor = Color.FromArgb(100, 255, 255, 255);
            }
        }

        private void DSkinBaseControlMouseLeave(object sender, EventArgs e)
        {
            if (!SelectTag.Equals(((DuiBaseControl)sender).Tag.ToString()))
            {
                ((DuiBaseControl)sender).BackColor = Color.Transparent;
            }
        }
    }

    /// <summary>
    /// Header state: "open" means the rows are shown and any other text means closed. ItemsCount is
    /// how many items after the header one click toggles.
    /// </summary>
    public class GroupEntity
    {
        public string OpenCloseStyle = "";

        public int ItemsCount;
        public override string ToString()
        {
            return string.Format("OpenCloseStyle:{0};ItemsCount:{1};", OpenCloseStyle, ItemsCount);
        }
    }
}
