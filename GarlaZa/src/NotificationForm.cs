/*
 * Shows a notification that rises from the bottom-right of the primary screen's working area while
 * fading in. When the button is clicked, it sinks below the screen while fading out, then closes.
 * Each movement is a DoEffect callback that returns true while it is still moving and false when
 * it has finished.
 */
using System;
using System.Drawing;
using System.Windows.Forms;

namespace GarlaZa
{
    /// <summary>
    /// 一张静态的消息提示界面.
    /// </summary>
    public partial class NotificationForm : BaseForm
    {
        /// <summary>
        /// 构造函数.
        /// </summary>
        public NotificationForm(string content)
        {
            InitializeComponent();
            // An empty content keeps the text set in the designer.
            if (content != "")
            {
                this.dSkLabel_Content.Text = content;
            }
        }

        /// <summary>
        /// 此界面的窗体加载事件.
        /// </summary>
        /// <param name="sender">消息发送者</param>
        /// <param name="e">消息参数</param>
        private void FrmNotification_Load(object sender, EventArgs e)
        {
            // The form starts invisible, just below the working area at its right edge.
            this.Opacity = 0;
            var workingArea = Screen.PrimaryScreen.WorkingArea;
            var x = Screen.PrimaryScreen.WorkingArea.Width - this.Width;
            var y = Screen.PrimaryScreen.WorkingArea.Height;
            this.Location = new Point(x, y);
            // endTop is the Top at which the form's bottom edge meets the bottom of the working
            // area.
            var endTop = Screen.PrimaryScreen.WorkingArea.Height - this.Height;
            DoEffect(() =>
            {
                if (this.Top > endTop)
                {
                    // Fades in as the form rises: 0 at the bottom of the working area, 1 at endTop.
                    this.Opacity = 1 - (1d * (this.Top - endTop) / (workingArea.Height - endTop));
                    // Each step moves a fifth of the remaining gap, for example 200 to 160 to 128.
                    // Integer division would give a step of 0 below 5 pixels, so the remainder is
                    // jumped in one step.
                    if (this.Top - endTop < 5)
                    {
                        this.Top -= (this.Top - endTop);
                    }
                    else
                    {
                        this.Top -= (this.Top - endTop) / 5;
                    }

                    return true;
                }
                else
                {
                    this.Opacity = 1;
                    this.ShowShadow = true;
                    return false;
                }
            });
        }

        private void DskButtonClose_Click(object sender, EventArgs e)
        {
            // The exit target is the bottom of the whole screen, not the bottom of the working
            // area.
            var bottom = Screen.PrimaryScreen.Bounds.Height;
            var endTop = bottom;
            DoEffect(() =>
            {
                // Stops once 4 pixels or fewer remain, where a fifth of the gap rounds down to 0.
                // At 100 pixels above the bottom, a 200-pixel-high form has opacity 0.5.
                if (this.Top < endTop - 4)
                {
                    // Fades out as the form sinks: its height above the bottom over its own height.
                    this.Opacity = 1d * (endTop - this.Top) / this.Height;
                    this.Top += (endTop - this.Top) / 5;
                    return true;
                }
                else
                {
                    this.Opacity = 0;
                    this.ShowShadow = false;
                    this.Close();
                    return false;
                }
            });
        }
    }
}
