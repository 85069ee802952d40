// Stand-in for DSkin.Forms.DSkinForm: a WinForms Form that accepts a translucent BackColor, shows
// its caption text and its DUIControls, and runs DoEffect steps on a timer. Caption buttons and
// shadow settings are only held.
using System;
using System.Drawing;
using System.Drawing.Text;
using System.Windows.Forms;
using DSkin.Common;
using DSkin.DirectUI;

namespace DSkin.Forms
{
    public class DSkinForm : Form
    {
        public DSkinForm()
        {
            SetStyle(ControlStyles.SupportsTransparentBackColor, true);
            DUIControls = new DuiControlCollection(null);
            DUIControls.Changed += (sender, e) => Invalidate();
        }

        /// <summary>
        /// Elements painted on the form under its controls; those docked at the top are stacked
        /// in the order they were added.
        /// </summary>
        public DuiControlCollection DUIControls { get; }

        protected override void OnPaintBackground(PaintEventArgs e)
        {
            base.OnPaintBackground(e);
            int top = 0;
            foreach (DuiBaseControl item in DUIControls)
            {
                if (!item.Visible) continue;
                Rectangle bounds = item.Dock == DockStyle.Top ? new Rectangle(0, top, ClientSize.Width, item.Height) : new Rectangle(item.Location, item.Size);
                if (item.Dock == DockStyle.Top) top += item.Height;
                using (var brush = new SolidBrush(item.BackColor))
                    e.Graphics.FillRectangle(brush, bounds);
                if (item.BackgroundImage != null)
                    e.Graphics.DrawImage(item.BackgroundImage, bounds);
            }
        }

        /// <summary>
        /// The caption band: Text in CaptionFont, in CaptionColor where that reads on BackColor,
        /// else in black or white.
        /// </summary>
        protected override void OnPaint(PaintEventArgs e)
        {
            base.OnPaint(e);
            if (string.IsNullOrEmpty(Text)) return;
            Color color = Math.Abs(CaptionColor.GetBrightness() - BackColor.GetBrightness()) >= 0.3f ? CaptionColor
                : BackColor.GetBrightness() > 0.5f ? Color.Black : Color.White;
            TextFormatFlags flags = TextFormatFlags.VerticalCenter | TextFormatFlags.EndEllipsis | (CaptionCenter ? TextFormatFlags.HorizontalCenter : TextFormatFlags.Left);
            TextRenderer.DrawText(e.Graphics, Text, CaptionFont ?? Font, new Rectangle(8, 0, ClientSize.Width - 16, CaptionHeight), color, flags);
        }

        protected override void OnTextChanged(EventArgs e)
        {
            base.OnTextChanged(e);
            Invalidate();
        }

        /// <summary>
        /// Docked content starts below the caption band.
        /// </summary>
        public override Rectangle DisplayRectangle
        {
            get
            {
                Rectangle area = base.DisplayRectangle;
                return new Rectangle(area.X, area.Y + CaptionHeight, area.Width, area.Height - CaptionHeight);
            }
        }

        private Point? loadLocation;

        /// <summary>
        /// A place given by a Load handler stays, as on Windows, where the start position is
        /// applied before Load; Mono applies it after.
        /// </summary>
        protected override void OnLoad(EventArgs e)
        {
            Point before = Location;
            base.OnLoad(e);
            if (Location != before) loadLocation = Location;
        }

        protected override void SetVisibleCore(bool value)
        {
            base.SetVisibleCore(value);
            if (value && loadLocation.HasValue)
            {
                Location = loadLocation.Value;
                loadLocation = null;
            }
        }

        /// <summary>
        /// Calls step on a timer until it returns false.
        /// </summary>
        public void DoEffect(Func<bool> step)
        {
            var timer = new Timer { Interval = 15 };
            timer.Tick += (sender, e) =>
            {
                if (IsDisposed || !step())
                {
                    timer.Stop();
                    timer.Dispose();
                }
            };
            timer.Start();
        }

        /// <summary>
        /// Drags the form with the mouse while the left button stays down, unless MoveMode is None.
        /// </summary>
        protected void MoveForm()
        {
            if (MoveMode == MoveModes.None) return;
            Point start = Cursor.Position;
            Point origin = Location;
            DoEffect(() =>
            {
                if (Control.MouseButtons != MouseButtons.Left) return false;
                Location = new Point(origin.X + Cursor.Position.X - start.X, origin.Y + Cursor.Position.Y - start.Y);
                return true;
            });
        }

        public bool ActiveFocus { get; set; } = true;
        public Color BorderColor { get; set; }
        public bool CanResize { get; set; }
        public Color[] CaptionBackColors { get; set; } = new Color[0];
        public bool CaptionCenter { get; set; }
        public Color CaptionColor { get; set; }
        public Font CaptionFont { get; set; }
        public int CaptionHeight { get; set; } = 24;
        public TextRenderingHint CaptionTextRender { get; set; }
        public CaptionButton CloseBox { get; } = new CaptionButton();
        public CaptionButton MaxBox { get; } = new CaptionButton();
        public CaptionButton MinBox { get; } = new CaptionButton();
        public CaptionButton NormalBox { get; } = new CaptionButton();
        public bool DoubleClickMaximized { get; set; }
        public bool DragChangeBackImage { get; set; }
        public bool DrawIcon { get; set; }
        public bool EnableAnimation { get; set; }
        public BackgroundRender DuiBackgroundRender { get; } = new BackgroundRender();
        public int HaloSize { get; set; }
        public Color InnerBorderColor { get; set; }
        public bool IsLayeredWindowForm { get; set; }
        public MoveModes MoveMode { get; set; } = MoveModes.Form;
        public int Radius { get; set; }
        public Color ShadowColor { get; set; }
        public bool ShowShadow { get; set; }
        public bool ShowSystemButtons { get; set; } = true;
        public Point SystemButtonsOffset { get; set; }
    }

    /// <summary>
    /// Looks of a caption button; held only.
    /// </summary>
    public class CaptionButton
    {
        public Color HoverBackColor { get; set; }
        public Color NormalColor { get; set; }
        public Color PressBackColor { get; set; }
        public Image HoverImage { get; set; }
        public Image NormalImage { get; set; }
        public Image PressImage { get; set; }
        public Size Size { get; set; }
        public int Radius { get; set; }
        public string ToolTip { get; set; }
    }
}
