/*
 * Shows a short, transparent, top-most text tip. DisplayTips measures the text on a throwaway
 * bitmap, then sizes and places the window inside an anchor rectangle. It paints the text, with an
 * optional framed dark backdrop, into a new bitmap and sets that bitmap as the background image.
 * On load a 100 ms timer starts, and each tick counts toward closeTicks, so with the value 10 the
 * form closes itself after about one second. Calling DisplayTips again before then resets the
 * count.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Drawing.Text;
using System.Windows.Forms;

namespace GarlaZa
{
    /// <summary>
    /// Borderless, top-most tip that paints its text into its background image and closes itself
    /// after `closeTicks` timer ticks.
    /// </summary>
    public class DisplayTipsForm : GarlaZa.BaseForm
    {
        /// <summary>
        /// Counts timer ticks since the last redraw; it is reset to 0 by DisplayTips and again on
        /// close.
        /// </summary>
        private int ticks = 0;
        private Bitmap bmp = null;
        private Graphics g = null;
        private IContainer components;
        private Timer timerShow;
        readonly int closeTicks = 10;

        public DisplayTipsForm()
        {
            InitializeComponent();
            TopMost = true;//让窗体置顶
            ShowInTaskbar = false;//不在任务栏里显示小图标
            BorderColor = Color.Transparent;
            InnerBorderColor = Color.Transparent;
            StartPosition = FormStartPosition.Manual;//手动指定窗口位置
            DuiBackgroundRender.RenderBorders = false;//不渲染最外层边框
        }

        /// <summary>
        /// 弹出指定文字
        /// </summary>
        /// <param name="content">要显示的文字</param>
        /// <param name="rect">锚点位置</param>
        /// <param name="font">文字大小</param>
        /// <param name="foreColor">字体颜色</param>
        /// <param name="alpha">文字透明度</param>
        /// <param name="middle">是否在中心</param>
        /// <param name="frame">是否带边框</param>
        public void DisplayTips(string content, Rectangle rect = new Rectangle(), System.Drawing.Font font = null, Color foreColor = new Color(), int alpha = 255, bool middle = true, bool frame = false)
        {
            // Empty text leaves the current image and the close count untouched.
            if (content.Length <= 0)
                return;
            // A font made here is disposed once the tip is drawn.
            Font ownFont = null;
            if (font == null)
                font = ownFont = new Font("微软雅黑", 24);
            // The parameter's default, new Color(), marks that no colour was given, so blue is
            // used instead.
            if (foreColor == new Color())
                foreColor = Color.Blue;

            // The 50×50 bitmap exists only to get a Graphics for measuring; the real size is the
            // text size plus 10 px across and 5 px down.
            int width = 50;
            int height = 50;
            bmp = new Bitmap(width, height);
            using (g = Graphics.FromImage(bmp))
            {
                SizeF sizeF = g.MeasureString(content, font);
                width = Convert.ToInt32(sizeF.Width) + 10;
                height = Convert.ToInt32(sizeF.Height) + 5;
                g.Dispose();
            }
            bmp.Dispose();
            bmp =  new Bitmap(width, height);
            ClientSize = new Size(width, height);
            // With no anchor given, the primary screen's working area is used.
            if (rect == new Rectangle())
                rect = Screen.PrimaryScreen.WorkingArea;
            // When middle is false the vertical offset is scaled by 5/3, which moves the tip
            // lower: for a 600 px anchor and a 50 px tip, (600-50)/2 = 275, 275/3 = 91, 91*5 = 455
            // instead of 275.
            if (middle)
                Location = new Point(rect.Location.X + (rect.Width - width) / 2, rect.Location.Y + (rect.Height - height) / 2);
            else
                Location = new Point(rect.Location.X + (rect.Width - width) / 2, rect.Location.Y + ((rect.Height - height) / 2 / 3 * 5));
            using (g = Graphics.FromImage(bmp))
            {
                g.InterpolationMode = InterpolationMode.Bilinear;//双线性插值法
                g.SmoothingMode = SmoothingMode.HighQuality; //使窗体和绘制的图像更加平滑。
                g.TextRenderingHint = TextRenderingHint.AntiAlias;
                // 清除画布，背景设置为透明
                g.Clear(Color.Transparent);
                // The whole client area gets a fill with alpha 1, then a black box with alpha 120
                // sits 1 px inside the edge, and a light grey border sits 2 px inside.
                if (frame)
                {
                    //在完全透明的画布背景上填充半透明黑色背景
                    using (var brush = new SolidBrush(Color.FromArgb(1, 255, 255, 255))) g.FillRectangle(brush, ClientRectangle);
                    using (var brush = new SolidBrush(Color.FromArgb(120, Color.Black))) g.FillRectangle(brush, 1, 1, width - 2, height - 2);

                    //中心边框
                    using (var pen = new Pen(Color.FromArgb(224, 224, 224))) g.DrawRectangle(pen, 2, 2, width - 4, height - 4);
                }

                //绘制文字
                StringFormat sf = new StringFormat()
                {
                    //字符串居中对齐
                    Alignment = StringAlignment.Center,
                };
                // The text box starts 3 px down and spans the full bitmap width, so sf centres the
                // text horizontally.
                rect = new Rectangle(0, 3, width, height);
                using (var brush = new SolidBrush(Color.FromArgb(alpha, foreColor))) g.DrawString(content, font, brush, rect, sf);

                g.Dispose();
            }
            ownFont?.Dispose();
            //显示绘制好的图片，换下的上一张随即释放
            BackgroundImage?.Dispose();
            // The clone becomes the form's image, so the working bmp can be disposed right after.
            BackgroundImage = (Bitmap)bmp.Clone();
            //释放内存中的bmp对象
            bmp.Dispose();
            Refresh();
            // Restarting the count gives each new tip the full closeTicks lifetime.
            ticks = 0;
        }

        private void DisplayTipsForm_Load(object sender, EventArgs e)
        {
            // Replaces the designer's 1000 ms interval before the timer is enabled.
            timerShow.Interval = 100;
            timerShow.Enabled = true;
        }

        private void TimerShow_Tick(object sender, EventArgs e)
        {
            Application.DoEvents();

            ticks++;
            // The timer is stopped and the count cleared before Close, so no further tick acts on
            // the closing form.
            if (ticks >= this.closeTicks)
            {
                this.timerShow.Enabled = false;
                this.ticks = 0;
                this.Close();
            }
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            this.timerShow = new System.Windows.Forms.Timer(this.components);
            this.SuspendLayout();
            // 
            // timerShow
            // 
            this.timerShow.Interval = 1000;
            this.timerShow.Tick += new System.EventHandler(this.TimerShow_Tick);
            // 
            // DisplayTipsForm
            // 
            this.ActiveFocus = false;
            this.BackColor = System.Drawing.Color.Transparent;
            this.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Center;
            this.CaptionBackColors = new System.Drawing.Color[0];
            this.CaptionHeight = 4;
            this.ClientSize = new System.Drawing.Size(300, 100);
            this.CloseBox.NormalColor = System.Drawing.Color.White;
            this.ControlBox = false;
            this.MaxBox.NormalColor = System.Drawing.Color.White;
            this.MinBox.NormalColor = System.Drawing.Color.White;
            this.Name = "frmDisplayTips";
            this.NormalBox.NormalColor = System.Drawing.Color.White;
            this.ShowShadow = false;
            this.Load += new System.EventHandler(this.DisplayTipsForm_Load);
            this.ResumeLayout(false);
        }
    }
}
