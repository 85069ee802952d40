/*
 * Gives the program's windows a shared skinned look: the constructor runs the designer setup, then
 * sets a white background, a 950×635 size and the caption's text rendering, and OnLoad centres the
 * window over its owner or, when it has no owner, on the screen.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

namespace GarlaZa
{
    public class BaseForm : DSkin.Forms.DSkinForm
    {
        private IContainer components = null;

        public BaseForm()
        {
            InitializeComponent();

            BackColor = Color.White;
            // Runs after InitializeComponent, so this outer size replaces the designer's 284×262
            // client size.
            Size = new Size(950, 635);

            CaptionTextRender = System.Drawing.Text.TextRenderingHint.ClearTypeGridFit;//启用文字兼容模式
                                                                                        // 这种模式下文字较为清晰，不显示粗体时有效果
            CaptionFont = new System.Drawing.Font("微软雅黑", 10.0F);

        }


        protected override void OnLoad(EventArgs e)
        {
            base.OnLoad(e);
            //在Load中判断Owner是否为null
            if (this.Owner != null)
            {
                this.StartPosition = FormStartPosition.Manual;
                // Example: an owner at X 100 that is 1000 wide, with this form 950 wide, gives X =
                // 100 + 500 - 475 = 125.
                this.Location = new Point(Owner.Location.X + (Owner.Width / 2) - (Width / 2),
                                          Owner.Location.Y + (Owner.Height / 2) - (Height / 2));
            }
            else
            {
                this.StartPosition = FormStartPosition.CenterScreen;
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

        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            this.SuspendLayout();
            // 
            // BaseForm
            // 
            this.CanResize = false;
            this.CaptionBackColors = new System.Drawing.Color[0];
            this.CaptionColor = System.Drawing.Color.White;
            this.ClientSize = new System.Drawing.Size(284, 262);
            this.CloseBox.HoverBackColor = System.Drawing.Color.FromArgb(((int)(((byte)(20)))), ((int)(((byte)(5)))), ((int)(((byte)(0)))), ((int)(((byte)(0)))));
            this.CloseBox.NormalColor = System.Drawing.Color.Gray;
            this.DoubleClickMaximized = false;
            this.DragChangeBackImage = false;
            this.DrawIcon = false;
            this.EnableAnimation = false;
            this.Font = new System.Drawing.Font("微软雅黑", 10.5F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(134)));
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.None;
            this.HaloSize = 0;
            this.MaxBox.HoverBackColor = System.Drawing.Color.FromArgb(((int)(((byte)(20)))), ((int)(((byte)(5)))), ((int)(((byte)(0)))), ((int)(((byte)(0)))));
            this.MaxBox.NormalColor = System.Drawing.Color.Gray;
            this.MaxBox.PressBackColor = System.Drawing.Color.FromArgb(((int)(((byte)(80)))), ((int)(((byte)(10)))), ((int)(((byte)(0)))), ((int)(((byte)(0)))));
            this.MaximizeBox = false;
            this.MinBox.HoverBackColor = System.Drawing.Color.FromArgb(((int)(((byte)(20)))), ((int)(((byte)(5)))), ((int)(((byte)(0)))), ((int)(((byte)(0)))));
            this.MinBox.NormalColor = System.Drawing.Color.Gray;
            this.MinBox.PressBackColor = System.Drawing.Color.FromArgb(((int)(((byte)(80)))), ((int)(((byte)(10)))), ((int)(((byte)(0)))), ((int)(((byte)(0)))));
            this.Name = "BaseForm";
            this.NormalBox.HoverBackColor = System.Drawing.Color.FromArgb(((int)(((byte)(20)))), ((int)(((byte)(5)))), ((int)(((byte)(0)))), ((int)(((byte)(0)))));
            this.NormalBox.NormalColor = System.Drawing.Color.Gray;
            this.NormalBox.PressBackColor = System.Drawing.Color.FromArgb(((int)(((byte)(80)))), ((int)(((byte)(10)))), ((int)(((byte)(0)))), ((int)(((byte)(0)))));
            this.Padding = new System.Windows.Forms.Padding(-4, -1, -4, -4);
            this.ShowShadow = true;            
            this.Text = "";
            this.ResumeLayout(false);

        }
    }
}
