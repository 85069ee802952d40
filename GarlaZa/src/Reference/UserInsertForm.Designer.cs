namespace GarlaZa.Reference
{
    partial class UserInsertForm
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
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(UserInsertForm));
            this.dPanelForm = new DSkin.Controls.DSkinPanel();
            this.dComboBoxAuthority = new DSkin.Controls.DCSkinComboBox();
            this.dLabelAuthority = new DSkin.Controls.DSkinLabel();
            this.dLabelConfirmPwd = new DSkin.Controls.DSkinLabel();
            this.dLabelPassword = new DSkin.Controls.DSkinLabel();
            this.dLabelUserName = new DSkin.Controls.DSkinLabel();
            this.dTextBoxConfirmPwd = new DSkin.Controls.DSkinTextBox();
            this.dTextBoxPassword = new DSkin.Controls.DSkinTextBox();
            this.dTextBoxUserName = new DSkin.Controls.DSkinTextBox();
            this.dPanelMain = new DSkin.Controls.DSkinPanel();
            this.dButtonCancel = new DSkin.Controls.DSkinButton();
            this.dButtonSave = new DSkin.Controls.DSkinButton();
            this.dPanelForm.SuspendLayout();
            this.dPanelMain.SuspendLayout();
            this.SuspendLayout();
            // 
            // dPanelForm
            // 
            this.dPanelForm.BackColor = System.Drawing.Color.Transparent;
            this.dPanelForm.Controls.Add(this.dComboBoxAuthority);
            this.dPanelForm.Controls.Add(this.dLabelAuthority);
            this.dPanelForm.Controls.Add(this.dLabelConfirmPwd);
            this.dPanelForm.Controls.Add(this.dLabelPassword);
            this.dPanelForm.Controls.Add(this.dLabelUserName);
            this.dPanelForm.Controls.Add(this.dTextBoxConfirmPwd);
            this.dPanelForm.Controls.Add(this.dTextBoxPassword);
            this.dPanelForm.Controls.Add(this.dTextBoxUserName);
            this.dPanelForm.Location = new System.Drawing.Point(3, 3);
            this.dPanelForm.Name = "dPanelForm";
            this.dPanelForm.RightBottom = null;
            this.dPanelForm.Size = new System.Drawing.Size(411, 211);
            this.dPanelForm.TabIndex = 0;
            this.dPanelForm.Text = "dSkinPanel1";
            // 
            // dComboBoxAuthority
            // 
            this.dComboBoxAuthority.DrawMode = System.Windows.Forms.DrawMode.OwnerDrawFixed;
            this.dComboBoxAuthority.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.dComboBoxAuthority.Font = new System.Drawing.Font("微软雅黑", 14.25F);
            this.dComboBoxAuthority.FormattingEnabled = true;
            this.dComboBoxAuthority.Location = new System.Drawing.Point(94, 163);
            this.dComboBoxAuthority.Name = "dComboBoxAuthority";
            this.dComboBoxAuthority.Size = new System.Drawing.Size(306, 34);
            this.dComboBoxAuthority.TabIndex = 3;
            this.dComboBoxAuthority.WaterText = "";
            // 
            // dLabelAuthority
            // 
            this.dLabelAuthority.Font = new System.Drawing.Font("微软雅黑", 12F);
            this.dLabelAuthority.Location = new System.Drawing.Point(5, 168);
            this.dLabelAuthority.Name = "dLabelAuthority";
            this.dLabelAuthority.Size = new System.Drawing.Size(88, 24);
            this.dLabelAuthority.TabIndex = 19;
            this.dLabelAuthority.Text = "用户权限：";
            // 
            // dLabelConfirmPwd
            // 
            this.dLabelConfirmPwd.Font = new System.Drawing.Font("微软雅黑", 12F);
            this.dLabelConfirmPwd.Location = new System.Drawing.Point(5, 118);
            this.dLabelConfirmPwd.Name = "dLabelConfirmPwd";
            this.dLabelConfirmPwd.Size = new System.Drawing.Size(88, 24);
            this.dLabelConfirmPwd.TabIndex = 19;
            this.dLabelConfirmPwd.Text = "确认密码：";
            // 
            // dLabelPassword
            // 
            this.dLabelPassword.Font = new System.Drawing.Font("微软雅黑", 12F);
            this.dLabelPassword.Location = new System.Drawing.Point(5, 68);
            this.dLabelPassword.Name = "dLabelPassword";
            this.dLabelPassword.Size = new System.Drawing.Size(88, 24);
            this.dLabelPassword.TabIndex = 19;
            this.dLabelPassword.Text = "用户密码：";
            // 
            // dLabelUserName
            // 
            this.dLabelUserName.Font = new System.Drawing.Font("微软雅黑", 12F);
            this.dLabelUserName.Location = new System.Drawing.Point(5, 18);
            this.dLabelUserName.Name = "dLabelUserName";
            this.dLabelUserName.Size = new System.Drawing.Size(86, 24);
            this.dLabelUserName.TabIndex = 19;
            this.dLabelUserName.Text = " 用 户 名：";
            // 
            // dTextBoxConfirmPwd
            // 
            this.dTextBoxConfirmPwd.BitmapCache = false;
            this.dTextBoxConfirmPwd.Font = new System.Drawing.Font("微软雅黑", 14.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(134)));
            this.dTextBoxConfirmPwd.Location = new System.Drawing.Point(94, 113);
            this.dTextBoxConfirmPwd.Name = "dTextBoxConfirmPwd";
            this.dTextBoxConfirmPwd.PasswordChar = '*';
            this.dTextBoxConfirmPwd.Size = new System.Drawing.Size(306, 33);
            this.dTextBoxConfirmPwd.TabIndex = 2;
            this.dTextBoxConfirmPwd.TransparencyKey = System.Drawing.Color.Empty;
            this.dTextBoxConfirmPwd.WaterFont = new System.Drawing.Font("宋体", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(134)));
            this.dTextBoxConfirmPwd.WaterText = "";
            this.dTextBoxConfirmPwd.WaterTextOffset = new System.Drawing.Point(0, 0);
            // 
            // dTextBoxPassword
            // 
            this.dTextBoxPassword.BitmapCache = false;
            this.dTextBoxPassword.Font = new System.Drawing.Font("微软雅黑", 14.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(134)));
            this.dTextBoxPassword.Location = new System.Drawing.Point(94, 63);
            this.dTextBoxPassword.Name = "dTextBoxPassword";
            this.dTextBoxPassword.PasswordChar = '*';
            this.dTextBoxPassword.Size = new System.Drawing.Size(306, 33);
            this.dTextBoxPassword.TabIndex = 1;
            this.dTextBoxPassword.TransparencyKey = System.Drawing.Color.Empty;
            this.dTextBoxPassword.WaterFont = new System.Drawing.Font("宋体", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(134)));
            this.dTextBoxPassword.WaterText = "";
            this.dTextBoxPassword.WaterTextOffset = new System.Drawing.Point(0, 0);
            // 
            // dTextBoxUserName
            // 
            this.dTextBoxUserName.BitmapCache = false;
            this.dTextBoxUserName.Font = new System.Drawing.Font("微软雅黑", 14.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(134)));
            this.dTextBoxUserName.Location = new System.Drawing.Point(94, 13);
            this.dTextBoxUserName.Name = "dTextBoxUserName";
            this.dTextBoxUserName.Size = new System.Drawing.Size(306, 33);
            this.dTextBoxUserName.TabIndex = 0;
            this.dTextBoxUserName.TransparencyKey = System.Drawing.Color.Empty;
            this.dTextBoxUserName.WaterFont = new System.Drawing.Font("宋体", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(134)));
            this.dTextBoxUserName.WaterText = "";
            this.dTextBoxUserName.WaterTextOffset = new System.Drawing.Point(0, 0);
            // 
            // dPanelMain
            // 
            this.dPanelMain.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(180)))), ((int)(((byte)(255)))), ((int)(((byte)(255)))), ((int)(((byte)(255)))));
            this.dPanelMain.Controls.Add(this.dButtonCancel);
            this.dPanelMain.Controls.Add(this.dButtonSave);
            this.dPanelMain.Controls.Add(this.dPanelForm);
            this.dPanelMain.Dock = System.Windows.Forms.DockStyle.Fill;
            this.dPanelMain.Location = new System.Drawing.Point(0, 29);
            this.dPanelMain.Name = "dPanelMain";
            this.dPanelMain.RightBottom = null;
            this.dPanelMain.Size = new System.Drawing.Size(425, 277);
            this.dPanelMain.TabIndex = 21;
            this.dPanelMain.Text = "dSkinPanel1";
            // 
            // dButtonCancel
            // 
            this.dButtonCancel.AdaptImage = true;
            this.dButtonCancel.BaseColor = System.Drawing.Color.FromArgb(((int)(((byte)(254)))), ((int)(((byte)(86)))), ((int)(((byte)(35)))));
            this.dButtonCancel.ButtonBorderColor = System.Drawing.Color.FromArgb(((int)(((byte)(254)))), ((int)(((byte)(86)))), ((int)(((byte)(35)))));
            this.dButtonCancel.ButtonBorderWidth = 1;
            this.dButtonCancel.DialogResult = System.Windows.Forms.DialogResult.None;
            this.dButtonCancel.Font = new System.Drawing.Font("微软雅黑", 12F);
            this.dButtonCancel.ForeColor = System.Drawing.Color.White;
            this.dButtonCancel.HoverColor = System.Drawing.Color.Empty;
            this.dButtonCancel.HoverImage = null;
            this.dButtonCancel.Location = new System.Drawing.Point(303, 222);
            this.dButtonCancel.Name = "dButtonCancel";
            this.dButtonCancel.NormalImage = null;
            this.dButtonCancel.PressColor = System.Drawing.Color.Empty;
            this.dButtonCancel.PressedImage = null;
            this.dButtonCancel.Radius = 5;
            this.dButtonCancel.ShowButtonBorder = true;
            this.dButtonCancel.Size = new System.Drawing.Size(100, 40);
            this.dButtonCancel.TabIndex = 21;
            this.dButtonCancel.Text = "取消";
            this.dButtonCancel.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            this.dButtonCancel.TextPadding = 0;
            this.dButtonCancel.Click += new System.EventHandler(this.DButtonCancel_Click);
            // 
            // dButtonSave
            // 
            this.dButtonSave.AdaptImage = true;
            this.dButtonSave.BaseColor = System.Drawing.Color.FromArgb(((int)(((byte)(35)))), ((int)(((byte)(159)))), ((int)(((byte)(253)))));
            this.dButtonSave.ButtonBorderColor = System.Drawing.Color.FromArgb(((int)(((byte)(35)))), ((int)(((byte)(159)))), ((int)(((byte)(253)))));
            this.dButtonSave.ButtonBorderWidth = 1;
            this.dButtonSave.DialogResult = System.Windows.Forms.DialogResult.None;
            this.dButtonSave.Font = new System.Drawing.Font("微软雅黑", 12F);
            this.dButtonSave.ForeColor = System.Drawing.Color.White;
            this.dButtonSave.HoverColor = System.Drawing.Color.Empty;
            this.dButtonSave.HoverImage = null;
            this.dButtonSave.Location = new System.Drawing.Point(185, 222);
            this.dButtonSave.Name = "dButtonSave";
            this.dButtonSave.NormalImage = null;
            this.dButtonSave.PressColor = System.Drawing.Color.Empty;
            this.dButtonSave.PressedImage = null;
            this.dButtonSave.Radius = 5;
            this.dButtonSave.ShowButtonBorder = true;
            this.dButtonSave.Size = new System.Drawing.Size(100, 40);
            this.dButtonSave.TabIndex = 22;
            this.dButtonSave.Text = "保存";
            this.dButtonSave.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            this.dButtonSave.TextPadding = 0;
            this.dButtonSave.Click += new System.EventHandler(this.DButtonSave_Click);
            // 
            // UserInsertForm
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(8F, 20F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.CaptionBackColors = new System.Drawing.Color[0];
            this.CaptionCenter = true;
            this.ClientSize = new System.Drawing.Size(425, 306);
            this.CloseBox.HoverBackColor = System.Drawing.Color.FromArgb(((int)(((byte)(20)))), ((int)(((byte)(5)))), ((int)(((byte)(0)))), ((int)(((byte)(0)))));
            this.CloseBox.NormalColor = System.Drawing.Color.White;
            this.CloseBox.Radius = 3;
            this.CloseBox.ToolTip = "关闭";
            this.Controls.Add(this.dPanelMain);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
            this.IsLayeredWindowForm = false;
            this.MaxBox.HoverBackColor = System.Drawing.Color.FromArgb(((int)(((byte)(20)))), ((int)(((byte)(5)))), ((int)(((byte)(0)))), ((int)(((byte)(0)))));
            this.MaxBox.NormalColor = System.Drawing.Color.White;
            this.MaxBox.PressBackColor = System.Drawing.Color.FromArgb(((int)(((byte)(80)))), ((int)(((byte)(10)))), ((int)(((byte)(0)))), ((int)(((byte)(0)))));
            this.MaxBox.Radius = 3;
            this.MaxBox.ToolTip = "最大化";
            this.MinBox.HoverBackColor = System.Drawing.Color.FromArgb(((int)(((byte)(20)))), ((int)(((byte)(5)))), ((int)(((byte)(0)))), ((int)(((byte)(0)))));
            this.MinBox.NormalColor = System.Drawing.Color.White;
            this.MinBox.PressBackColor = System.Drawing.Color.FromArgb(((int)(((byte)(80)))), ((int)(((byte)(10)))), ((int)(((byte)(0)))), ((int)(((byte)(0)))));
            this.MinBox.Radius = 3;
            this.MinBox.ToolTip = "最小化";
            this.MinimizeBox = false;
            this.Name = "UserInsertForm";
            this.NormalBox.HoverBackColor = System.Drawing.Color.FromArgb(((int)(((byte)(20)))), ((int)(((byte)(5)))), ((int)(((byte)(0)))), ((int)(((byte)(0)))));
            this.NormalBox.NormalColor = System.Drawing.Color.White;
            this.NormalBox.PressBackColor = System.Drawing.Color.FromArgb(((int)(((byte)(80)))), ((int)(((byte)(10)))), ((int)(((byte)(0)))), ((int)(((byte)(0)))));
            this.NormalBox.Radius = 3;
            this.NormalBox.ToolTip = "还原";
            this.ShowInTaskbar = false;
            this.Text = "增加用户";
            this.Load += new System.EventHandler(this.UserInsertForm_Load);
            this.dPanelForm.ResumeLayout(false);
            this.dPanelForm.PerformLayout();
            this.dPanelMain.ResumeLayout(false);
            this.ResumeLayout(false);
        }

        private DSkin.Controls.DSkinPanel dPanelForm;
        private DSkin.Controls.DSkinLabel dLabelAuthority;
        private DSkin.Controls.DSkinLabel dLabelConfirmPwd;
        private DSkin.Controls.DSkinLabel dLabelPassword;
        private DSkin.Controls.DSkinLabel dLabelUserName;
        private DSkin.Controls.DSkinTextBox dTextBoxConfirmPwd;
        private DSkin.Controls.DSkinTextBox dTextBoxPassword;
        private DSkin.Controls.DSkinTextBox dTextBoxUserName;
        private DSkin.Controls.DCSkinComboBox dComboBoxAuthority;
        private DSkin.Controls.DSkinPanel dPanelMain;
        private DSkin.Controls.DSkinButton dButtonCancel;
        private DSkin.Controls.DSkinButton dButtonSave;
    }
}
