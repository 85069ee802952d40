/*
 * Draws a DSkin tab item whose background colour, text colour and image follow its Selected state.
 * The six Customs properties hold the two sets of looks. OnStartPaint copies one set onto the
 * inherited BackColor, ForeColor and Image just before each paint, so a changed property shows on
 * the next repaint.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

namespace GarlaZa
{
    /// <summary>
    /// 自定义DisplayTabItem
    /// </summary>
    public class CustomTabItem : DSkin.Controls.DSkinTabItem
    {
        /// <summary>
        /// 选项选中时显示的背景颜色
        /// </summary>
        [Category("Customs")]
        [Description("选项选中时显示的背景颜色。")]
        public Color SelectedBackColor { get; set; } = Color.FromArgb(160, 255, 255, 255);

        /// <summary>
        /// 选项未选中时显示的背景颜色
        /// </summary>
        [Category("Customs")]
        [Description("选项未选中时显示的背景颜色。")]
        public Color NormaledBackColor { get; set; } = Color.FromArgb(180, 0, 00, 0);

        /// <summary>
        /// 选项选中时显示的字体颜色
        /// </summary>
        [Category("Customs")]
        [Description("选项选中时显示的字体颜色。")]
        public Color SelectedForeColor { get; set; } = Color.FromArgb(255, 0, 51, 102);

        /// <summary>
        /// 选项未选中时显示的字体颜色
        /// </summary>
        [Category("Customs")]
        [Description("选项未选中时显示的字体颜色。")]
        public Color NormaledForeColor { get; set; } = Color.FromArgb(160, 255, 255, 255);

        /// <summary>
        /// 选项选中时显示的图片
        /// </summary>
        [Category("Customs")]
        [Description("选项选中时显示的图片。")]
        public Image SelectedImage { get; set; }

        /// <summary>
        /// 选项未选中时显示的图片
        /// </summary>
        [Category("Customs")]
        [Description("选项未选中时显示的图片。")]
        public Image NormaledImage { get; set; }

        /// <summary>
        /// 构造
        /// </summary>
        public CustomTabItem()
        {
            // Sets a fixed 80 by 80 look. The 30 by 30 image sits 10 pixels down, and the text
            // gets 40 pixels of top padding so it falls below the image. The BackColor and
            // ForeColor set here are replaced by the Normaled values on the first paint.
            InitializeComponent();
        }

        /// <summary>
        /// 初始化
        /// </summary>
        private void InitializeComponent()
        {
            BackColor = Color.FromArgb(180, 0, 0, 0);
            BackgroundImageLayout = ImageLayout.None;
            BackgroundRender.BorderColor = Color.Transparent;
            BackgroundRender.BorderWidth = 0;
            BaseColor = Color.Empty;
            Borders.AllWidth = 0;
            Borders.BottomWidth = 0;
            Borders.LeftWidth = 0;
            Borders.RightWidth = 0;
            Borders.TopWidth = 0;
            ButtonBorderColor = Color.Empty;
            ButtonBorderWidth = 0;
            EffectColor = Color.Transparent;
            Font = new Font("宋体", 9F, FontStyle.Regular, GraphicsUnit.Point, ((byte)(134)));
            ForeColor = Color.White;
            HoverColor = Color.Empty;
            ImageOffset = new System.Drawing.Point(0, 10);
            ImageSize = new System.Drawing.Size(30, 30);
            Location = new Point(0, 0);
            Name = "CustomTabItem";
            PressColor = Color.Empty;
            Radius = 0;
            RoundStyle = DSkin.Common.RoundStyle.None;
            ShowBorder = false;
            ShowButtonBorder = true;
            Size = new Size(80, 80);
            Tag = "display";
            Text = "显示";
            TextAlign = ContentAlignment.MiddleCenter;
            TextInnerPadding = new Padding(0, 40, 0, 0);
        }

        /// <summary>
        /// 继承使用
        /// </summary>
        protected override void OnStartPaint(EventArgs e)
        {
            if (Selected)
            {
                this.Image = this.SelectedImage;
                this.BackColor = this.SelectedBackColor;
                this.ForeColor = this.SelectedForeColor;
            }
            else
            {
                this.BackColor = this.NormaledBackColor;
                this.ForeColor = this.NormaledForeColor;
                this.Image = this.NormaledImage;
            }

            // Runs last so the base paint uses the colours and image chosen above.
            base.OnStartPaint(e);
        }
    }
}
