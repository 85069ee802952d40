// Stand-in for DSkin.Controls' plain controls: each is the WinForms control it extends, with the
// extra style members held.
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Drawing.Text;
using System.Windows.Forms;
using DSkin.Common;

namespace DSkin.Controls
{
    public class DSkinLabel : Label
    {
        public DSkinLabel()
        {
            BackColor = Color.Transparent;
        }

        public TextRenderingHint TextRenderMode { get; set; }
    }

    public class DSkinButton : Button
    {
        private Color baseColor;

        public bool AdaptImage { get; set; }

        /// <summary>
        /// The button's colour.
        /// </summary>
        public Color BaseColor
        {
            get => baseColor;
            set
            {
                baseColor = value;
                if (!value.IsEmpty) BackColor = value;
            }
        }

        /// <summary>
        /// Hover and press colours, the images, Radius and the border settings are only held here,
        /// so the button keeps the plain WinForms look on hover and press, while DSkin's button
        /// paints itself with them.
        /// </summary>
        public Color ButtonBorderColor { get; set; }
        public int ButtonBorderWidth { get; set; }
        public Color HoverColor { get; set; }
        public Color PressColor { get; set; }
        public Image HoverImage { get; set; }
        public Image NormalImage { get; set; }
        public Image PressedImage { get; set; }
        public int Radius { get; set; }
        public bool ShowButtonBorder { get; set; }
        public int TextPadding { get; set; }
    }

    public class DSkinTextBox : TextBox
    {
        public bool BitmapCache { get; set; }
        public Color BorderColor { get; set; }
        public Color FocusedBorderColor { get; set; }
        public Color HoverBorderColor { get; set; }
        public Color TransparencyKey { get; set; }
        public Font WaterFont { get; set; }
        /// <summary>
        /// WaterText, WaterFont and WaterTextOffset are only held, so an empty box shows no
        /// watermark text, which DSkin's text box draws.
        /// </summary>
        public string WaterText { get; set; }
        public Point WaterTextOffset { get; set; }
    }

    public class DSkinPanel : Panel
    {
        public DSkinPanel()
        {
            SetStyle(ControlStyles.SupportsTransparentBackColor, true);
        }

        public Image RightBottom { get; set; }
    }

    public class DSkinCheckBox : CheckBox
    {
        public Color CheckFlagColor { get; set; }
        public Color CheckFlagColorDisabled { get; set; }
        public Color CheckRectBackColorDisabled { get; set; }
        public Color CheckRectBackColorHighLight { get; set; }
        public Color CheckRectBackColorNormal { get; set; }
        public Color CheckRectBackColorPressed { get; set; }
        public Color CheckRectColor { get; set; }
        public Color CheckRectColorDisabled { get; set; }
        public Color TextColorDisabled { get; set; }
        public int CheckRectWidth { get; set; }
        public int InnerPaddingWidth { get; set; }
        public int InnerRectInflate { get; set; }
        public int SpaceBetweenCheckMarkAndText { get; set; }
        public TextRenderingHint TextRenderingHint { get; set; }
    }

    public class DSkinPictureBox : PictureBox
    {
        public Image[] Images { get; set; }
    }

    public class DSkinBaseControl : Control
    {
        public DSkinBaseControl()
        {
            SetStyle(ControlStyles.SupportsTransparentBackColor, true);
        }

        public ControlBorders Borders { get; } = new ControlBorders();

        protected override void OnPaint(PaintEventArgs e)
        {
            base.OnPaint(e);
            if (Borders.AllColor.IsEmpty) return;
            using (var pen = new Pen(Borders.AllColor))
                e.Graphics.DrawRectangle(pen, 0, 0, Width - 1, Height - 1);
        }
    }

    public class DCSkinComboBox : ComboBox
    {
        /// <summary>
        /// WaterText is only held here; no placeholder is drawn while nothing is selected, unlike
        /// DSkin's combo box.
        /// </summary>
        public string WaterText { get; set; }

        /// <summary>
        /// Owner-drawn items show their text, highlighted when selected.
        /// </summary>
        protected override void OnDrawItem(DrawItemEventArgs e)
        {
            e.DrawBackground();
            if (e.Index >= 0)
                TextRenderer.DrawText(e.Graphics, GetItemText(Items[e.Index]), e.Font, e.Bounds, e.ForeColor, TextFormatFlags.VerticalCenter | TextFormatFlags.Left);
            e.DrawFocusRectangle();
            base.OnDrawItem(e);
        }
    }

    /// <summary>
    /// Shows its text in the middle while loading.
    /// </summary>
    public class DSkinProgressIndicator : Control
    {
        public DSkinProgressIndicator()
        {
            SetStyle(ControlStyles.SupportsTransparentBackColor, true);
            BackColor = Color.Transparent;
        }

        public bool AutoStart { get; set; }
        public float Percentage { get; set; }

        protected override void OnPaint(PaintEventArgs e)
        {
            base.OnPaint(e);
            TextRenderer.DrawText(e.Graphics, Text, Font, ClientRectangle, Color.White, TextFormatFlags.HorizontalCenter | TextFormatFlags.VerticalCenter | TextFormatFlags.WordBreak);
        }
    }

    /// <summary>
    /// A tab button: before each paint it calls OnStartPaint, then draws its back colour, Image and
    /// text.
    /// </summary>
    public class DSkinTabItem : Control
    {
        private bool selected;

        public DSkinTabItem()
        {
            SetStyle(ControlStyles.SupportsTransparentBackColor | ControlStyles.UserPaint | ControlStyles.AllPaintingInWmPaint | ControlStyles.OptimizedDoubleBuffer, true);
        }

        public bool Selected
        {
            get => selected;
            set { selected = value; Invalidate(); }
        }

        public Image Image { get; set; }
        public Point ImageOffset { get; set; }
        public Size ImageSize { get; set; }
        public ContentAlignment TextAlign { get; set; } = ContentAlignment.MiddleCenter;
        public Padding TextInnerPadding { get; set; }
        public Color BaseColor { get; set; }
        public BackgroundRender BackgroundRender { get; } = new BackgroundRender();
        public ControlBorders Borders { get; } = new ControlBorders();
        public Color ButtonBorderColor { get; set; }
        public int ButtonBorderWidth { get; set; }
        public Color EffectColor { get; set; }
        public Color HoverColor { get; set; }
        public Color PressColor { get; set; }
        public int Radius { get; set; }
        public RoundStyle RoundStyle { get; set; }
        public bool ShowBorder { get; set; }
        public bool ShowButtonBorder { get; set; }

        protected virtual void OnStartPaint(EventArgs e)
        {
        }

        protected override void OnPaint(PaintEventArgs e)
        {
            OnStartPaint(e);
            using (var brush = new SolidBrush(BackColor))
                e.Graphics.FillRectangle(brush, ClientRectangle);
            if (Image != null)
            {
                var size = ImageSize.IsEmpty ? Image.Size : ImageSize;
                e.Graphics.DrawImage(Image, new Rectangle(new Point((Width - size.Width) / 2 + ImageOffset.X, ImageOffset.Y), size));
            }
            var textArea = new Rectangle(TextInnerPadding.Left, TextInnerPadding.Top, Width - TextInnerPadding.Horizontal, Height - TextInnerPadding.Vertical);
            TextRenderer.DrawText(e.Graphics, Text, Font, textArea, ForeColor, TextFormatFlags.HorizontalCenter | TextFormatFlags.VerticalCenter);
            base.OnPaint(e);
        }
    }

    /// <summary>
    /// Shows one of the images, fitted to the window.
    /// </summary>
    public class PictureBrowseForm : Form
    {
        public PictureBrowseForm(List<Image> images, int index)
        {
            Text = "图片浏览";
            Size = new Size(800, 600);
            StartPosition = FormStartPosition.CenterScreen;
            Controls.Add(new PictureBox
            {
                Dock = DockStyle.Fill,
                SizeMode = PictureBoxSizeMode.Zoom,
                Image = index >= 0 && index < images.Count ? images[index] : null
            });
        }
    }

    /// <summary>
    /// Looks of a scroll bar; held only.
    /// </summary>
    public class ScrollBarStyle
    {
        public Color ArrowNormalColor { get; set; }
        public Color ArrowHoverColor { get; set; }
        public Color ArrowPressColor { get; set; }
        public bool Fillet { get; set; }
        public bool AutoSize { get; set; }
        public bool BitmapCache { get; set; }
        public Font Font { get; set; }
        public Point Location { get; set; }
        public string Name { get; set; }
        public Size Size { get; set; }
        public bool Visible { get; set; }
        public Padding ScrollBarPartitionWidth { get; set; }
        public Padding Margin { get; set; }
        public Orientation Orientation { get; set; }
        public int LargeChange { get; set; }
        public int Maximum { get; set; }
        public int SmallChange { get; set; }
    }
}
