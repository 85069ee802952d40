namespace GarlaZa
{
    partial class NotificationForm
    {
        private System.ComponentModel.IContainer components = null;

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
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(NotificationForm));
            this.dSkLabel_Content = new DSkin.Controls.DSkinLabel();
            this.dskButtonClose = new DSkin.Controls.DSkinButton();
            this.SuspendLayout();
            // 
            // dSkLabel_Content
            // 
            this.dSkLabel_Content.BackColor = System.Drawing.Color.White;
            this.dSkLabel_Content.BackgroundImageLayout = System.Windows.Forms.ImageLayout.None;
            this.dSkLabel_Content.Font = new System.Drawing.Font("微软雅黑", 10.5F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(134)));
            this.dSkLabel_Content.Location = new System.Drawing.Point(3, 33);
            this.dSkLabel_Content.Name = "dSkLabel_Content";
            this.dSkLabel_Content.Size = new System.Drawing.Size(207, 21);
            this.dSkLabel_Content.TabIndex = 5;
            this.dSkLabel_Content.Text = "你好，我是右下角弹出的消息框";
            this.dSkLabel_Content.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            this.dSkLabel_Content.TextRenderMode = System.Drawing.Text.TextRenderingHint.AntiAliasGridFit;
            // 
            // dskButtonClose
            // 
            this.dskButtonClose.AdaptImage = true;
            this.dskButtonClose.BackgroundImageLayout = System.Windows.Forms.ImageLayout.None;
            this.dskButtonClose.BaseColor = System.Drawing.Color.FromArgb(39, 140, 222);
            this.dskButtonClose.ButtonBorderColor = System.Drawing.Color.FromArgb(41, 140, 222);
            this.dskButtonClose.ButtonBorderWidth = 1;
            this.dskButtonClose.Cursor = System.Windows.Forms.Cursors.Hand;
            this.dskButtonClose.DialogResult = System.Windows.Forms.DialogResult.None;
            this.dskButtonClose.Font = new System.Drawing.Font("微软雅黑", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(134)));
            this.dskButtonClose.ForeColor = System.Drawing.Color.White;
            this.dskButtonClose.HoverColor = System.Drawing.Color.FromArgb(41, 140, 222);
            this.dskButtonClose.HoverImage = null;
            this.dskButtonClose.Location = new System.Drawing.Point(190, 161);
            this.dskButtonClose.Name = "dskButtonClose";
            this.dskButtonClose.NormalImage = null;
            this.dskButtonClose.PressColor = System.Drawing.Color.FromArgb(41, 140, 222);
            this.dskButtonClose.PressedImage = null;
            this.dskButtonClose.Radius = 4;
            this.dskButtonClose.ShowButtonBorder = true;
            this.dskButtonClose.Size = new System.Drawing.Size(76, 34);
            this.dskButtonClose.TabIndex = 18;
            this.dskButtonClose.Text = "我知道了";
            this.dskButtonClose.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            this.dskButtonClose.TextPadding = 0;
            this.dskButtonClose.Click += new System.EventHandler(this.DskButtonClose_Click);
            // 
            // NotificationForm
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(8F, 20F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.BackColor = System.Drawing.Color.White;
            this.CaptionColor = System.Drawing.Color.White;
            this.ClientSize = new System.Drawing.Size(273, 200);
            this.CloseBox.HoverImage = ((System.Drawing.Image)(resources.GetObject("frmNotification.CloseBox.HoverImage")));
            this.CloseBox.NormalColor = System.Drawing.Color.Gray;
            this.CloseBox.NormalImage = ((System.Drawing.Image)(resources.GetObject("frmNotification.CloseBox.NormalImage")));
            this.CloseBox.PressImage = ((System.Drawing.Image)(resources.GetObject("frmNotification.CloseBox.PressImage")));
            this.CloseBox.Size = new System.Drawing.Size(16, 16);
            this.Controls.Add(this.dskButtonClose);
            this.Controls.Add(this.dSkLabel_Content);
            this.MaxBox.HoverImage = ((System.Drawing.Image)(resources.GetObject("frmNotification.MaxBox.HoverImage")));
            this.MaxBox.NormalColor = System.Drawing.Color.Gray;
            this.MaxBox.NormalImage = ((System.Drawing.Image)(resources.GetObject("frmNotification.MaxBox.NormalImage")));
            this.MaxBox.PressImage = ((System.Drawing.Image)(resources.GetObject("frmNotification.MaxBox.PressImage")));
            this.MaxBox.Size = new System.Drawing.Size(16, 16);
            this.MinBox.HoverImage = ((System.Drawing.Image)(resources.GetObject("frmNotification.MinBox.HoverImage")));
            this.MinBox.NormalColor = System.Drawing.Color.Gray;
            this.MinBox.NormalImage = ((System.Drawing.Image)(resources.GetObject("frmNotification.MinBox.NormalImage")));
            this.MinBox.PressImage = ((System.Drawing.Image)(resources.GetObject("frmNotification.MinBox.PressImage")));
            this.MinBox.Size = new System.Drawing.Size(16, 16);
            this.MoveMode = DSkin.Forms.MoveModes.None;
            this.Name = "frmNotification";
            this.NormalBox.HoverImage = ((System.Drawing.Image)(resources.GetObject("frmNotification.NormalBox.HoverImage")));
            this.NormalBox.NormalColor = System.Drawing.Color.Gray;
            this.NormalBox.NormalImage = ((System.Drawing.Image)(resources.GetObject("frmNotification.NormalBox.NormalImage")));
            this.NormalBox.PressImage = ((System.Drawing.Image)(resources.GetObject("frmNotification.NormalBox.PressImage")));
            this.NormalBox.Size = new System.Drawing.Size(16, 16);
            this.ShowIcon = false;
            this.ShowSystemButtons = false;
            this.Text = "收到一条新消息";
            this.Load += new System.EventHandler(this.FrmNotification_Load);
            this.ResumeLayout(false);
            this.PerformLayout();
        }

        private DSkin.Controls.DSkinLabel dSkLabel_Content;
        private DSkin.Controls.DSkinButton dskButtonClose;
    }
}
