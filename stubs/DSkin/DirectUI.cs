// Stand-in for DSkin.DirectUI: the Dui elements (DuiBaseControl, DuiLabel, DuiTextBox,
// DuiPictureBox, DuiButton) and their event arguments. Each element shows through a plain
// WinForms control that it owns; children, mouse events and visibility work through it.
using System;
using System.Collections.ObjectModel;
using System.Drawing;
using System.Drawing.Text;
using System.Windows.Forms;
using DSkin.Common;

namespace DSkin.DirectUI
{
    public class DuiMouseEventArgs : MouseEventArgs
    {
        public DuiMouseEventArgs(MouseEventArgs e) : base(e.Button, e.Clicks, e.X, e.Y, e.Delta) { }
    }

    public class AcceptTaskEventArgs : EventArgs
    {
        public AcceptTaskEventArgs(string taskName, object data)
        {
            TaskName = taskName;
            Data = data;
        }

        public string TaskName { get; }
        public object Data { get; }
    }

    public class DuiBaseControl
    {
        private bool visible = true;

        public DuiBaseControl()
        {
            // Each element here owns a WinForms control of its own, whereas DSkin's DirectUI
            // elements are drawn by their container without windows of their own; size, position,
            // colour and mouse events all go through that control.
            Host = CreateHost();
            Controls = new DuiControlCollection(Host);
            Host.MouseUp += (sender, e) => MouseUp?.Invoke(this, new DuiMouseEventArgs(e));
            Host.MouseClick += (sender, e) => MouseClick?.Invoke(this, new DuiMouseEventArgs(e));
            Host.MouseDoubleClick += (sender, e) => MouseDoubleClick?.Invoke(this, new DuiMouseEventArgs(e));
            Host.MouseEnter += (sender, e) => MouseEnter?.Invoke(this, e);
            Host.MouseLeave += (sender, e) => MouseLeave?.Invoke(this, e);
        }

        /// <summary>
        /// The WinForms control that shows this element.
        /// </summary>
        public Control Host { get; }

        protected virtual Control CreateHost()
        {
            return new HostPanel();
        }

        public event EventHandler<DuiMouseEventArgs> MouseUp;
        public event EventHandler<DuiMouseEventArgs> MouseClick;
        public event EventHandler<DuiMouseEventArgs> MouseDoubleClick;
        public event EventHandler MouseEnter;
        public event EventHandler MouseLeave;

        public DuiControlCollection Controls { get; }
        public string Name { get => Host.Name; set => Host.Name = value; }
        public object Tag { get; set; }
        public Color BackColor { get => Host.BackColor; set => Host.BackColor = value; }
        public Color ForeColor { get => Host.ForeColor; set => Host.ForeColor = value; }
        public Font Font { get => Host.Font; set => Host.Font = value; }
        public virtual string Text { get => Host.Text; set => Host.Text = value; }
        public Point Location { get => Host.Location; set => Host.Location = value; }
        public virtual Size Size { get => Host.Size; set => Host.Size = value; }
        public int Width { get => Size.Width; set => Size = new Size(value, Size.Height); }
        public int Height { get => Size.Height; set => Size = new Size(Size.Width, value); }
        public DockStyle Dock { get => Host.Dock; set => Host.Dock = value; }
        public bool AutoSize { get => Host.AutoSize; set => Host.AutoSize = value; }
        public Cursor Cursor { get => Host.Cursor; set => Host.Cursor = value; }
        public Image BackgroundImage { get => Host.BackgroundImage; set => Host.BackgroundImage = value; }
        public ImageLayout BackgroundImageLayout { get => Host.BackgroundImageLayout; set => Host.BackgroundImageLayout = value; }
        public ControlBorders Borders { get; } = new ControlBorders();
        public bool DesignModeCanMove { get; set; }
        public bool DesignModeCanResize { get; set; }
        public bool Virtualization { get; set; }

        /// <summary>
        /// The element's own visibility, whatever its parent's.
        /// </summary>
        public bool Visible
        {
            get => visible;
            set
            {
                visible = value;
                Host.Visible = value;
                VisibleChanged?.Invoke(this, EventArgs.Empty);
            }
        }

        internal event EventHandler VisibleChanged;
    }

    public class DuiLabel : DuiBaseControl
    {
        protected override Control CreateHost()
        {
            return new Label { BackColor = Color.Transparent };
        }

        public ContentAlignment TextAlign { get => ((Label)Host).TextAlign; set => ((Label)Host).TextAlign = value; }
        public TextRenderingHint TextRenderMode { get; set; }
        public int TextPadding { get => Host.Padding.Left; set => Host.Padding = new Padding(value); }
    }

    public class DuiTextBox : DuiBaseControl
    {
        private bool autoHeight;

        /// <summary>
        /// Mono wraps a multiline box at the width it had before its window existed, so the text
        /// is given again once the window is there.
        /// </summary>
        protected override Control CreateHost()
        {
            TextBox box = new TextBox { BorderStyle = BorderStyle.None };
            box.HandleCreated += (sender, e) =>
            {
                string text = box.Text;
                box.Text = "";
                box.Text = text;
            };
            return box;
        }

        private TextBox Box => (TextBox)Host;
        public TextRenderingHint TextRenderMode { get; set; }
        public bool Multiline { get => Box.Multiline; set => Box.Multiline = value; }
        public bool ReadOnly { get => Box.ReadOnly; set => Box.ReadOnly = value; }
        public bool Enabled { get => Box.Enabled; set => Box.Enabled = value; }

        public override string Text
        {
            get => base.Text;
            set { base.Text = value; FitHeight(); }
        }

        public override Size Size
        {
            get => base.Size;
            set { base.Size = value; FitHeight(); }
        }

        /// <summary>
        /// With AutoHeight the box is as high as its text, wrapped at its width.
        /// </summary>
        public bool AutoHeight
        {
            get => autoHeight;
            set { autoHeight = value; FitHeight(); }
        }

        private void FitHeight()
        {
            if (!autoHeight) return;
            var measured = TextRenderer.MeasureText(Text + " ", Font, new Size(Math.Max(1, Host.Width), int.MaxValue), TextFormatFlags.WordBreak | TextFormatFlags.TextBoxControl);
            base.Size = new Size(Host.Width, measured.Height + 4);
        }
    }

    public class DuiPictureBox : DuiBaseControl
    {
    }

    /// <summary>
    /// A button drawn as a framed label, which shows its text at any font size on Mono.
    /// </summary>
    public class DuiButton : DuiBaseControl
    {
        protected override Control CreateHost()
        {
            return new Label { BorderStyle = BorderStyle.FixedSingle, TextAlign = ContentAlignment.MiddleCenter, Cursor = Cursors.Hand };
        }

        /// <summary>
        /// ButtonStyle, BaseColor, HoverColor, PressColor, ButtonBorderColor and Radius are only
        /// held; the Label host keeps one look, while DSkin's DuiButton paints these colours for
        /// its states.
        /// </summary>
        public ButtonStyles ButtonStyle { get; set; }
        public Color BaseColor { get; set; }
        public Color HoverColor { get; set; }
        public Color PressColor { get; set; }
        public Color ButtonBorderColor { get; set; }
        public bool AdaptImage { get; set; }
        public int Radius { get; set; }
        public TextRenderingHint TextRenderMode { get; set; }
        public ContentAlignment TextAlign { get => ((Label)Host).TextAlign; set => ((Label)Host).TextAlign = value; }
    }

    /// <summary>
    /// Children of a Dui element or container; their controls join the owner's control, when
    /// there is one (a form paints its own).
    /// </summary>
    public class DuiControlCollection : Collection<DuiBaseControl>
    {
        private readonly Control owner;

        public DuiControlCollection(Control owner)
        {
            this.owner = owner;
        }

        internal event EventHandler Changed;

        /// <summary>
        /// The first element that matches, or null.
        /// </summary>
        public DuiBaseControl Find(Predicate<DuiBaseControl> match)
        {
            foreach (var item in this)
            {
                if (match(item)) return item;
            }
            return null;
        }

        protected override void InsertItem(int index, DuiBaseControl item)
        {
            base.InsertItem(index, item);
            owner?.Controls.Add(item.Host);
            item.VisibleChanged += OnChanged;
            OnChanged(this, EventArgs.Empty);
        }

        protected override void RemoveItem(int index)
        {
            Drop(this[index]);
            base.RemoveItem(index);
            OnChanged(this, EventArgs.Empty);
        }

        protected override void ClearItems()
        {
            foreach (var item in this) Drop(item);
            base.ClearItems();
            OnChanged(this, EventArgs.Empty);
        }

        private void Drop(DuiBaseControl item)
        {
            item.VisibleChanged -= OnChanged;
            owner?.Controls.Remove(item.Host);
            item.Host.Dispose();
        }

        private void OnChanged(object sender, EventArgs e)
        {
            Changed?.Invoke(sender, e);
        }
    }

    internal class HostPanel : Panel
    {
        public HostPanel()
        {
            SetStyle(ControlStyles.SupportsTransparentBackColor, true);
            BackColor = Color.Transparent;
        }
    }
}
