// Stand-in for DSkin.Controls.DSkinListBox and the DSkinGridList family. The list box shows its
// Dui items one under another and scrolls, placing only those in view; the grid draws its
// columns and rows (from DataSource or added by hand) and places one instance of a column's
// CellTemplate in each row.
using System;
using System.Collections.ObjectModel;
using System.ComponentModel;
using System.Data;
using System.Drawing;
using System.Windows.Forms;
using DSkin.Common;
using DSkin.DirectUI;

namespace DSkin.Controls
{
    public class DSkinListBox : Control
    {
        private readonly Panel content = new Panel();
        private readonly VScrollBar bar = new VScrollBar { Dock = DockStyle.Right, Enabled = false };
        private int contentHeight;

        public DSkinListBox()
        {
            SetStyle(ControlStyles.SupportsTransparentBackColor, true);
            Controls.Add(content);
            Controls.Add(bar);
            bar.ValueChanged += (sender, e) => LayoutItems();
            Items = new DuiControlCollection(content);
            Items.Changed += (sender, e) => LayoutItems();
        }

        public DuiControlCollection Items { get; }
        public ScrollBarStyle InnerScrollBar { get; } = new ScrollBarStyle();

        /// <summary>
        /// Scroll position from 0 (top) to 1 (end).
        /// </summary>
        public double Value
        {
            get => EndOffset() == 0 ? 0 : bar.Value / (double)EndOffset();
            set
            {
                int target = (int)(EndOffset() * Math.Max(0, Math.Min(1, value)));
                if (bar.Value != target) bar.Value = target;
            }
        }

        private int EndOffset()
        {
            return Math.Max(0, contentHeight - ClientSize.Height);
        }

        protected override void OnResize(EventArgs e)
        {
            base.OnResize(e);
            LayoutItems();
        }

        protected override void OnMouseWheel(MouseEventArgs e)
        {
            base.OnMouseWheel(e);
            bar.Value = Math.Max(0, Math.Min(EndOffset(), bar.Value - e.Delta / 4));
        }

        /// <summary>
        /// Puts the visible items one under another, offset by the scroll value. Only those in
        /// view are shown, so no control grows past the height that can be painted; only what
        /// changed is touched.
        /// </summary>
        private void LayoutItems()
        {
            int height = 0;
            foreach (var item in Items)
            {
                if (item.Visible) height += item.Height;
            }
            contentHeight = height;
            content.SetBounds(0, 0, Math.Max(0, ClientSize.Width - bar.Width), ClientSize.Height);
            int end = EndOffset();
            bar.Enabled = end > 0;
            bar.LargeChange = Math.Max(1, ClientSize.Height);
            bar.Maximum = end + bar.LargeChange - 1;
            if (bar.Value > end)
            {
                // Lays the items out again through ValueChanged.
                bar.Value = end;
                return;
            }
            int y = -bar.Value;
            foreach (var item in Items)
            {
                bool inView = item.Visible && y + item.Height > 0 && y < ClientSize.Height;
                if (inView && (item.Location.Y != y || item.Location.X != 0)) item.Location = new Point(0, y);
                if (item.Host.Visible != inView) item.Host.Visible = inView;
                if (item.Visible) y += item.Height;
            }
        }
    }

    public class DSkinGridListColumn
    {
        public string Name { get; set; }
        public string DataPropertyName { get; set; }
        public int Width { get; set; } = 100;
        public Type CellTemplate { get; set; }
    }

    public class DSkinGridListCell
    {
        private string text;

        public object Value { get; set; }
        public string Text { get => text ?? Value?.ToString(); set => text = value; }
        public Color ForeColor { get; set; }
        public DSkinGridListRow DSkinGridListRow { get; internal set; }
        internal DSkinGridListCellTemplate Template { get; set; }
    }

    public class DSkinGridListRow
    {
        public DSkinGridListRow()
        {
            Cells = new CellCollection(this);
        }

        public CellCollection Cells { get; }

        public class CellCollection : Collection<DSkinGridListCell>
        {
            private readonly DSkinGridListRow row;

            internal CellCollection(DSkinGridListRow row)
            {
                this.row = row;
            }

            public void AddRange(DSkinGridListCell[] cells)
            {
                foreach (var cell in cells) Add(cell);
            }

            protected override void InsertItem(int index, DSkinGridListCell item)
            {
                item.DSkinGridListRow = row;
                base.InsertItem(index, item);
            }
        }
    }

    /// <summary>
    /// Base of a cell's own content. SendTask raises the grid's AcceptTask.
    /// </summary>
    public class DSkinGridListCellTemplate : DuiBaseControl
    {
        public DSkinGridListCell DSkinGridListCell { get; internal set; }
        internal DSkinGridList GridList { get; set; }

        public void SendTask(string taskName, object data)
        {
            GridList?.RaiseAcceptTask(this, new AcceptTaskEventArgs(taskName, data));
        }
    }

    public class DSkinGridList : Panel, ISupportInitialize
    {
        private object dataSource;

        public DSkinGridList()
        {
            SetStyle(ControlStyles.SupportsTransparentBackColor | ControlStyles.OptimizedDoubleBuffer | ControlStyles.ResizeRedraw, true);
            AutoScroll = true;
            Columns = new ItemCollection<DSkinGridListColumn>(UpdateLayout);
            Rows = new ItemCollection<DSkinGridListRow>(UpdateLayout) { Removing = RemoveTemplates };
        }

        public event EventHandler<AcceptTaskEventArgs> AcceptTask;

        public ItemCollection<DSkinGridListColumn> Columns { get; }
        public ItemCollection<DSkinGridListRow> Rows { get; }

        /// <summary>
        /// A DataTable becomes the rows: one cell per column, valued from DataPropertyName.
        /// </summary>
        public object DataSource
        {
            get => dataSource;
            set
            {
                dataSource = value;
                Rows.Clear();
                if (!(value is DataTable table)) return;
                foreach (DataRow dataRow in table.Rows)
                {
                    var row = new DSkinGridListRow();
                    foreach (var column in Columns)
                    {
                        var cell = new DSkinGridListCell();
                        if (column.CellTemplate == null && table.Columns.Contains(column.DataPropertyName ?? ""))
                            cell.Value = dataRow[column.DataPropertyName];
                        row.Cells.Add(cell);
                    }
                    Rows.Add(row);
                }
            }
        }

        public ControlBorders Borders { get; } = new ControlBorders();
        public int ColumnHeight { get; set; } = 30;
        public int RowHeight { get; set; } = 30;
        public Color DoubleItemsBackColor { get; set; }
        public Color GridLineColor { get; set; } = Color.LightGray;
        public Color HeaderForeColor { get; set; } = Color.Black;
        public bool EnabledOrder { get; set; }
        public GridLineShowModes GridLineShowMode { get; set; }
        public Font HeaderFont { get; set; }
        public object SelectedItem { get; set; }
        public DuiButton BackPageButton { get; } = new DuiButton();
        public DuiButton FirstPageButton { get; } = new DuiButton();
        public DuiButton GoPageButton { get; } = new DuiButton();
        public DuiButton LastPageButton { get; } = new DuiButton();
        public DuiButton NextPageButton { get; } = new DuiButton();
        public ScrollBarStyle HScrollBar { get; } = new ScrollBarStyle();
        public ScrollBarStyle VScrollBar { get; } = new ScrollBarStyle();

        public void BeginInit() { }
        public void EndInit() { }

        internal void RaiseAcceptTask(object sender, AcceptTaskEventArgs e)
        {
            AcceptTask?.Invoke(sender, e);
        }

        /// <summary>
        /// Gives each template column's cells their template instance and places it in its row.
        /// </summary>
        private void UpdateLayout()
        {
            int width = 0;
            foreach (var column in Columns) width += column.Width;
            for (int i = 0; i < Rows.Count; i++)
            {
                int x = 0;
                for (int c = 0; c < Columns.Count && c < Rows[i].Cells.Count; c++)
                {
                    var cell = Rows[i].Cells[c];
                    if (Columns[c].CellTemplate != null)
                    {
                        if (cell.Template == null)
                        {
                            cell.Template = (DSkinGridListCellTemplate)Activator.CreateInstance(Columns[c].CellTemplate);
                            cell.Template.DSkinGridListCell = cell;
                            cell.Template.GridList = this;
                            Controls.Add(cell.Template.Host);
                        }
                        cell.Template.Location = new Point(x + AutoScrollPosition.X, ColumnHeight + i * RowHeight + AutoScrollPosition.Y);
                    }
                    x += Columns[c].Width;
                }
            }
            AutoScrollMinSize = new Size(width, ColumnHeight + Rows.Count * RowHeight);
            Invalidate();
        }

        private void RemoveTemplates(DSkinGridListRow row)
        {
            foreach (var cell in row.Cells)
            {
                if (cell.Template == null) continue;
                Controls.Remove(cell.Template.Host);
                cell.Template.Host.Dispose();
            }
        }

        protected override void OnScroll(ScrollEventArgs se)
        {
            base.OnScroll(se);
            Invalidate();
        }

        protected override void OnPaint(PaintEventArgs e)
        {
            base.OnPaint(e);
            var g = e.Graphics;
            g.TranslateTransform(AutoScrollPosition.X, AutoScrollPosition.Y);
            var flags = TextFormatFlags.VerticalCenter | TextFormatFlags.HorizontalCenter | TextFormatFlags.EndEllipsis;
            int x = 0;
            foreach (var column in Columns)
            {
                TextRenderer.DrawText(g, column.Name, HeaderFont ?? Font, new Rectangle(x, 0, column.Width, ColumnHeight), HeaderForeColor, flags);
                x += column.Width;
            }
            int first = Math.Max(0, (-AutoScrollPosition.Y - ColumnHeight) / Math.Max(1, RowHeight));
            int last = Math.Min(Rows.Count - 1, first + ClientSize.Height / Math.Max(1, RowHeight) + 1);
            using (var line = new Pen(GridLineColor))
            using (var stripe = new SolidBrush(DoubleItemsBackColor))
            {
                for (int i = first; i <= last; i++)
                {
                    int y = ColumnHeight + i * RowHeight;
                    if (i % 2 == 1 && !DoubleItemsBackColor.IsEmpty) g.FillRectangle(stripe, 0, y, x, RowHeight);
                    int cx = 0;
                    for (int c = 0; c < Columns.Count; c++)
                    {
                        if (c < Rows[i].Cells.Count && Columns[c].CellTemplate == null)
                        {
                            var cell = Rows[i].Cells[c];
                            TextRenderer.DrawText(g, cell.Text, Font, new Rectangle(cx, y, Columns[c].Width, RowHeight), cell.ForeColor.IsEmpty ? ForeColor : cell.ForeColor, flags);
                        }
                        cx += Columns[c].Width;
                    }
                    g.DrawLine(line, 0, y + RowHeight - 1, x, y + RowHeight - 1);
                }
            }
        }

        /// <summary>
        /// A list that lays the grid out again after each change.
        /// </summary>
        public class ItemCollection<T> : Collection<T>
        {
            private readonly Action changed;

            internal ItemCollection(Action changed)
            {
                this.changed = changed;
            }

            protected override void InsertItem(int index, T item) { base.InsertItem(index, item); changed(); }
            protected override void SetItem(int index, T item) { base.SetItem(index, item); changed(); }
            protected override void RemoveItem(int index) { Removing(this[index]); base.RemoveItem(index); changed(); }
            protected override void ClearItems() { foreach (var item in this) Removing(item); base.ClearItems(); changed(); }

            internal Action<T> Removing = item => { };
        }
    }
}
