/*
 * Shows a modal sign-in dialog that checks the typed user name and password with
 * UserHelper.CheckUser. A wrong pair shows a message and keeps the dialog open, while a correct
 * pair sets DialogResult to OK, which closes a form shown with ShowDialog and tells the caller
 * that sign-in succeeded. The header band takes the owner window's background colour when there is
 * an owner.
 */
using DSkin;
using DSkin.Forms;
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

namespace GarlaZa.Reference
{
    /// <summary>
    /// 登录界面
    /// </summary>
    public class LoginForm : DSkinForm
    {
        private System.ComponentModel.IContainer components;
        private DSkin.DirectUI.DuiBaseControl dBaseControlTop1;
        private DSkin.DirectUI.DuiBaseControl dBaseControlTop2;
        private DSkin.Controls.DSkinLabel dSkLabelTitle;
        private DSkin.Controls.DSkinLabel dSkLabelUserName;
        private DSkin.Controls.DSkinLabel dSkLabelPassword;
        private DSkin.Controls.DSkinBaseControl dSkBaseControlUserName;
        private DSkin.Controls.DSkinBaseControl dSkBaseControlPassword;
        private DSkin.Controls.DSkinCheckBox dSkCheckBoxRemember;
        private DSkin.Controls.DSkinPictureBox dSkPictureBoxUserName;
        private DSkin.Controls.DSkinPictureBox dSkPictureBoxPassword;
        private DSkin.Controls.DSkinTextBox dSkTextBoxUserName;
        private DSkin.Controls.DSkinTextBox dSkTextBoxPassword;
        private DSkin.Controls.DSkinButton dButtonLogin;

        public LoginForm()
            : base()
        {
            InitializeComponent();
        }

        /// <summary>
        /// Runs InitializeComponent first because it sets the default title "ICRSystem", which the
        /// given name then replaces.
        /// </summary>
        public LoginForm(string name)
            : base()
        {
            InitializeComponent();
            this.dSkLabelTitle.Text = name;
        }

        /// <summary>
        /// Matches the header band to the calling window's colour; a form shown without an owner
        /// falls back to a fixed green.
        /// </summary>
        private void LoginForm_Load(object sender, EventArgs e)
        {
            if (Owner != null)
            {
                dBaseControlTop2.BackColor = Owner.BackColor;
            }
            else
            {
                dBaseControlTop2.BackColor = Color.FromArgb(48, 166, 106);
            }
        }

        /// <summary>
        /// Activated fires every time the window regains activation, so focus returns to the user
        /// name box each time, not only when the form first opens.
        /// </summary>
        private void LoginForm_Activated(object sender, EventArgs e)
        {
            this.dSkTextBoxUserName.Focus();
        }

        /// <summary>
        /// Pressing Enter also runs this handler, because the button is the form's AcceptButton.
        /// The button's own DialogResult is None, so a failed check leaves the dialog open with
        /// focus back on the user name box.
        /// </summary>
        private void DButtonLogin_Click(object sender, EventArgs e)
        {
            if (!UserHelper.CheckUser(dSkTextBoxUserName.Text, dSkTextBoxPassword.Text))
            {
                MessageBoxTips.Show("用户名或密码错误！", "消 息", MessageBoxButtons.OK, MessageBoxIcon.Information);
                this.dSkTextBoxUserName.Focus();
                return;
            }

            this.DialogResult = DialogResult.OK;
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
            this.dBaseControlTop1 = new DSkin.DirectUI.DuiBaseControl();
            this.dBaseControlTop2 = new DSkin.DirectUI.DuiBaseControl();
            this.dSkLabelTitle = new DSkin.Controls.DSkinLabel();
            this.dSkLabelUserName = new DSkin.Controls.DSkinLabel();
            this.dSkLabelPassword = new DSkin.Controls.DSkinLabel();
            this.dSkBaseControlUserName = new DSkin.Controls.DSkinBaseControl();
            this.dSkBaseControlPassword = new DSkin.Controls.DSkinBaseControl();
            this.dSkCheckBoxRemember = new DSkin.Controls.DSkinCheckBox();
            this.dSkPictureBoxUserName = new DSkin.Controls.DSkinPictureBox();
            this.dSkPictureBoxPassword = new DSkin.Controls.DSkinPictureBox();
            this.dSkTextBoxUserName = new DSkin.Controls.DSkinTextBox();
            this.dSkTextBoxPassword = new DSkin.Controls.DSkinTextBox();
            this.dButtonLogin = new DSkin.Controls.DSkinButton();
            this.SuspendLayout();
            // 
            // dBaseControlTop1
            // 
            this.dBaseControlTop1.AutoSize = false;
            this.dBaseControlTop1.BackColor = System.Drawing.Color.LightSkyBlue;
            this.dBaseControlTop1.DesignModeCanMove = false;
            this.dBaseControlTop1.DesignModeCanResize = false;
            this.dBaseControlTop1.Dock = System.Windows.Forms.DockStyle.Top;
            this.dBaseControlTop1.Font = new System.Drawing.Font("宋体", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(134)));
            this.dBaseControlTop1.Location = new System.Drawing.Point(0, 0);
            this.dBaseControlTop1.Name = "dBaseControlTop1";
            this.dBaseControlTop1.Size = new System.Drawing.Size(480, 5);
            this.dBaseControlTop1.Virtualization = true;
            // 
            // dBaseControlTop2
            // 
            this.dBaseControlTop2.AutoSize = false;
            this.dBaseControlTop2.BackColor = System.Drawing.Color.FromArgb(58, 58, 58);
            this.dBaseControlTop2.DesignModeCanMove = false;
            this.dBaseControlTop2.DesignModeCanResize = false;
            this.dBaseControlTop2.Dock = System.Windows.Forms.DockStyle.Top;
            this.dBaseControlTop2.Font = new System.Drawing.Font("宋体", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(134)));
            this.dBaseControlTop2.Location = new System.Drawing.Point(0, 5);
            this.dBaseControlTop2.Name = "dBaseControlTop2";
            this.dBaseControlTop2.Size = new System.Drawing.Size(480, 75);
            this.dBaseControlTop2.Virtualization = true;
            // 
            // dSkLabelTitle
            // 
            this.dSkLabelTitle.Font = new System.Drawing.Font("微软雅黑", 20F);
            this.dSkLabelTitle.ForeColor = System.Drawing.Color.White;
            this.dSkLabelTitle.Location = new System.Drawing.Point(11, 25);
            this.dSkLabelTitle.Name = "dSkLabelTitle";
            this.dSkLabelTitle.Size = new System.Drawing.Size(148, 39);
            this.dSkLabelTitle.TabIndex = 0;
            this.dSkLabelTitle.Text = "ICRSystem";
            // 
            // dSkLabelUserName
            // 
            this.dSkLabelUserName.Font = new System.Drawing.Font("微软雅黑", 9.75F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(134)));
            this.dSkLabelUserName.ForeColor = System.Drawing.Color.FromArgb(64, 64, 64);
            this.dSkLabelUserName.Location = new System.Drawing.Point(22, 97);
            this.dSkLabelUserName.Name = "dSkLabelUserName";
            this.dSkLabelUserName.Size = new System.Drawing.Size(77, 19);
            this.dSkLabelUserName.TabIndex = 1;
            this.dSkLabelUserName.Text = "User name";
            // 
            // dSkLabelPassword
            // 
            this.dSkLabelPassword.Font = new System.Drawing.Font("微软雅黑", 9.75F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(134)));
            this.dSkLabelPassword.ForeColor = System.Drawing.Color.FromArgb(64, 64, 64);
            this.dSkLabelPassword.Location = new System.Drawing.Point(23, 170);
            this.dSkLabelPassword.Name = "dSkLabelPassword";
            this.dSkLabelPassword.Size = new System.Drawing.Size(69, 19);
            this.dSkLabelPassword.TabIndex = 2;
            this.dSkLabelPassword.Text = "Password";
            // 
            // dSkBaseControlUserName
            // 
            this.dSkBaseControlUserName.Borders.AllColor = System.Drawing.Color.Silver;
            this.dSkBaseControlUserName.Borders.BottomColor = System.Drawing.Color.Silver;
            this.dSkBaseControlUserName.Borders.LeftColor = System.Drawing.Color.Silver;
            this.dSkBaseControlUserName.Borders.RightColor = System.Drawing.Color.Silver;
            this.dSkBaseControlUserName.Borders.TopColor = System.Drawing.Color.Silver;
            this.dSkBaseControlUserName.Location = new System.Drawing.Point(24, 120);
            this.dSkBaseControlUserName.Name = "dSkBaseControlUserName";
            this.dSkBaseControlUserName.Size = new System.Drawing.Size(435, 40);
            this.dSkBaseControlUserName.TabIndex = 3;
            this.dSkBaseControlUserName.Text = "dSkinBaseControl1";
            // 
            // dSkBaseControlPassword
            // 
            this.dSkBaseControlPassword.Borders.AllColor = System.Drawing.Color.Silver;
            this.dSkBaseControlPassword.Borders.BottomColor = System.Drawing.Color.Silver;
            this.dSkBaseControlPassword.Borders.LeftColor = System.Drawing.Color.Silver;
            this.dSkBaseControlPassword.Borders.RightColor = System.Drawing.Color.Silver;
            this.dSkBaseControlPassword.Borders.TopColor = System.Drawing.Color.Silver;
            this.dSkBaseControlPassword.Location = new System.Drawing.Point(24, 193);
            this.dSkBaseControlPassword.Name = "dSkBaseControlPassword";
            this.dSkBaseControlPassword.Size = new System.Drawing.Size(435, 40);
            this.dSkBaseControlPassword.TabIndex = 4;
            this.dSkBaseControlPassword.Text = "dSkinBaseControl2";
            // 
            // dSkCheckBoxRemember
            // 
            this.dSkCheckBoxRemember.CheckAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.dSkCheckBoxRemember.Checked = false;
            this.dSkCheckBoxRemember.CheckFlagColor = System.Drawing.Color.FromArgb(93, 151, 2);
            this.dSkCheckBoxRemember.CheckFlagColorDisabled = System.Drawing.Color.Gray;
            this.dSkCheckBoxRemember.CheckRectBackColorDisabled = System.Drawing.Color.Silver;
            this.dSkCheckBoxRemember.CheckRectBackColorHighLight = System.Drawing.Color.Transparent;
            this.dSkCheckBoxRemember.CheckRectBackColorNormal = System.Drawing.Color.Transparent;
            this.dSkCheckBoxRemember.CheckRectBackColorPressed = System.Drawing.Color.Transparent;
            this.dSkCheckBoxRemember.CheckRectColor = System.Drawing.Color.Silver;
            this.dSkCheckBoxRemember.CheckRectColorDisabled = System.Drawing.Color.Gray;
            this.dSkCheckBoxRemember.CheckRectWidth = 20;
            this.dSkCheckBoxRemember.CheckState = System.Windows.Forms.CheckState.Unchecked;
            this.dSkCheckBoxRemember.Font = new System.Drawing.Font("微软雅黑", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(134)));
            this.dSkCheckBoxRemember.InnerPaddingWidth = 2;
            this.dSkCheckBoxRemember.InnerRectInflate = 3;
            this.dSkCheckBoxRemember.Location = new System.Drawing.Point(24, 264);
            this.dSkCheckBoxRemember.Name = "dSkCheckBoxRemember";
            this.dSkCheckBoxRemember.Size = new System.Drawing.Size(93, 24);
            this.dSkCheckBoxRemember.SpaceBetweenCheckMarkAndText = 3;
            this.dSkCheckBoxRemember.TabIndex = 2;
            this.dSkCheckBoxRemember.Text = "记住用户名";
            this.dSkCheckBoxRemember.TextColorDisabled = System.Drawing.Color.Gray;
            this.dSkCheckBoxRemember.TextRenderingHint = System.Drawing.Text.TextRenderingHint.AntiAlias;
            this.dSkCheckBoxRemember.Visible = false;
            // 
            // dSkPictureBoxUserName
            // 
            this.dSkPictureBoxUserName.Image = GarlaZa.Properties.Resources.LoginForm_Username;
            this.dSkPictureBoxUserName.Images = new System.Drawing.Image[] {
        GarlaZa.Properties.Resources.LoginForm_Username};
            this.dSkPictureBoxUserName.Location = new System.Drawing.Point(34, 128);
            this.dSkPictureBoxUserName.Name = "dSkPictureBoxUserName";
            this.dSkPictureBoxUserName.Size = new System.Drawing.Size(24, 24);
            this.dSkPictureBoxUserName.SizeMode = System.Windows.Forms.PictureBoxSizeMode.AutoSize;
            this.dSkPictureBoxUserName.TabIndex = 7;
            this.dSkPictureBoxUserName.Text = "dSkinPictureBox1";
            // 
            // dSkPictureBoxPassword
            // 
            this.dSkPictureBoxPassword.Image = GarlaZa.Properties.Resources.LoginForm_Password;
            this.dSkPictureBoxPassword.Images = new System.Drawing.Image[] {
        GarlaZa.Properties.Resources.LoginForm_Password};
            this.dSkPictureBoxPassword.Location = new System.Drawing.Point(34, 202);
            this.dSkPictureBoxPassword.Name = "dSkPictureBoxPassword";
            this.dSkPictureBoxPassword.Size = new System.Drawing.Size(24, 24);
            this.dSkPictureBoxPassword.SizeMode = System.Windows.Forms.PictureBoxSizeMode.AutoSize;
            this.dSkPictureBoxPassword.TabIndex = 8;
            this.dSkPictureBoxPassword.Text = "dSkinPictureBox2";
            // 
            // dSkTextBoxUserName
            // 
            this.dSkTextBoxUserName.BitmapCache = false;
            this.dSkTextBoxUserName.BorderColor = System.Drawing.Color.Transparent;
            this.dSkTextBoxUserName.BorderStyle = System.Windows.Forms.BorderStyle.None;
            this.dSkTextBoxUserName.FocusedBorderColor = System.Drawing.Color.Transparent;
            this.dSkTextBoxUserName.Font = new System.Drawing.Font("微软雅黑", 15F);
            this.dSkTextBoxUserName.HoverBorderColor = System.Drawing.Color.Transparent;
            this.dSkTextBoxUserName.Location = new System.Drawing.Point(70, 127);
            this.dSkTextBoxUserName.Name = "dSkTextBoxUserName";
            this.dSkTextBoxUserName.Size = new System.Drawing.Size(380, 27);
            this.dSkTextBoxUserName.TabIndex = 0;
            this.dSkTextBoxUserName.TransparencyKey = System.Drawing.Color.Empty;
            this.dSkTextBoxUserName.WaterFont = new System.Drawing.Font("微软雅黑", 12F);
            this.dSkTextBoxUserName.WaterText = "输入用户名";
            this.dSkTextBoxUserName.WaterTextOffset = new System.Drawing.Point(0, 3);
            // 
            // dSkTextBoxPassword
            // 
            this.dSkTextBoxPassword.BitmapCache = false;
            this.dSkTextBoxPassword.BorderColor = System.Drawing.Color.Transparent;
            this.dSkTextBoxPassword.BorderStyle = System.Windows.Forms.BorderStyle.None;
            this.dSkTextBoxPassword.FocusedBorderColor = System.Drawing.Color.Transparent;
            this.dSkTextBoxPassword.Font = new System.Drawing.Font("微软雅黑", 15F);
            this.dSkTextBoxPassword.HoverBorderColor = System.Drawing.Color.Transparent;
            this.dSkTextBoxPassword.Location = new System.Drawing.Point(70, 200);
            this.dSkTextBoxPassword.Name = "dSkTextBoxPassword";
            this.dSkTextBoxPassword.PasswordChar = '*';
            this.dSkTextBoxPassword.Size = new System.Drawing.Size(380, 27);
            this.dSkTextBoxPassword.TabIndex = 1;
            this.dSkTextBoxPassword.TransparencyKey = System.Drawing.Color.Empty;
            this.dSkTextBoxPassword.WaterFont = new System.Drawing.Font("微软雅黑", 12F);
            this.dSkTextBoxPassword.WaterText = "输入密码";
            this.dSkTextBoxPassword.WaterTextOffset = new System.Drawing.Point(0, 3);
            // 
            // dButtonLogin
            // 
            this.dButtonLogin.AdaptImage = true;
            this.dButtonLogin.BaseColor = System.Drawing.Color.FromArgb(35, 159, 253);
            this.dButtonLogin.ButtonBorderColor = System.Drawing.Color.FromArgb(35, 159, 253);
            this.dButtonLogin.ButtonBorderWidth = 1;
            this.dButtonLogin.DialogResult = System.Windows.Forms.DialogResult.None;
            this.dButtonLogin.Font = new System.Drawing.Font("微软雅黑", 12F, System.Drawing.FontStyle.Bold);
            this.dButtonLogin.ForeColor = System.Drawing.Color.White;
            this.dButtonLogin.HoverColor = System.Drawing.Color.Empty;
            this.dButtonLogin.HoverImage = null;
            this.dButtonLogin.Location = new System.Drawing.Point(299, 255);
            this.dButtonLogin.Name = "dButtonLogin";
            this.dButtonLogin.NormalImage = null;
            this.dButtonLogin.PressColor = System.Drawing.Color.Empty;
            this.dButtonLogin.PressedImage = null;
            this.dButtonLogin.Radius = 5;
            this.dButtonLogin.ShowButtonBorder = true;
            this.dButtonLogin.Size = new System.Drawing.Size(160, 40);
            this.dButtonLogin.TabIndex = 21;
            this.dButtonLogin.Text = "登录";
            this.dButtonLogin.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            this.dButtonLogin.TextPadding = 0;
            this.dButtonLogin.Click += new System.EventHandler(this.DButtonLogin_Click);
            // 
            // LoginForm
            // 
            this.AcceptButton = this.dButtonLogin;
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 12F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.BackColor = System.Drawing.Color.White;
            this.ClientSize = new System.Drawing.Size(480, 319);
            this.CloseBox.HoverBackColor = System.Drawing.Color.FromArgb(40, 200, 200, 200);
            this.CloseBox.NormalColor = System.Drawing.Color.White;
            this.CloseBox.PressBackColor = System.Drawing.Color.FromArgb(0, 122, 204);
            this.Controls.Add(this.dButtonLogin);
            this.Controls.Add(this.dSkTextBoxPassword);
            this.Controls.Add(this.dSkTextBoxUserName);
            this.Controls.Add(this.dSkPictureBoxPassword);
            this.Controls.Add(this.dSkPictureBoxUserName);
            this.Controls.Add(this.dSkCheckBoxRemember);
            this.Controls.Add(this.dSkBaseControlPassword);
            this.Controls.Add(this.dSkBaseControlUserName);
            this.Controls.Add(this.dSkLabelPassword);
            this.Controls.Add(this.dSkLabelUserName);
            this.Controls.Add(this.dSkLabelTitle);
            this.DUIControls.Add(this.dBaseControlTop1);
            this.DUIControls.Add(this.dBaseControlTop2);
            this.Icon = HandyFrame.HandyResources.Icon;
            this.IsLayeredWindowForm = false;
            this.MaxBox.HoverBackColor = System.Drawing.Color.FromArgb(40, 200, 200, 200);
            this.MaxBox.NormalColor = System.Drawing.Color.White;
            this.MaxBox.PressBackColor = System.Drawing.Color.FromArgb(0, 122, 204);
            this.MaximizeBox = false;
            this.MinBox.HoverBackColor = System.Drawing.Color.FromArgb(40, 200, 200, 200);
            this.MinBox.NormalColor = System.Drawing.Color.White;
            this.MinBox.PressBackColor = System.Drawing.Color.FromArgb(0, 122, 204);
            this.MinimizeBox = false;
            this.Name = "LoginForm";
            this.NormalBox.HoverBackColor = System.Drawing.Color.FromArgb(40, 200, 200, 200);
            this.NormalBox.NormalColor = System.Drawing.Color.White;
            this.NormalBox.PressBackColor = System.Drawing.Color.FromArgb(0, 122, 204);
            this.ShadowColor = System.Drawing.Color.FromArgb(64, 64, 64);
            this.SystemButtonsOffset = new System.Drawing.Point(10, 28);
            this.Text = "";
            this.Activated += new System.EventHandler(this.LoginForm_Activated);
            this.Load += new System.EventHandler(this.LoginForm_Load);
            this.ResumeLayout(false);
            this.PerformLayout();
        }
    }
}
