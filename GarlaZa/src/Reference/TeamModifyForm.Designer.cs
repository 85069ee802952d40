namespace GarlaZa.Reference {
    partial class TeamModifyForm {
        /// <summary>
        /// 必需的设计器变量。
        /// </summary>
        private System.ComponentModel.IContainer components = null;

        /// <summary>
        /// 清理所有正在使用的资源。
        /// </summary>
        /// <param name="disposing">如果应释放托管资源，为 true；否则为 false。</param>
        protected override void Dispose(bool disposing) {
            if (disposing && (components != null)) {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Windows 窗体设计器生成的代码

        /// <summary>
        /// 设计器支持所需的方法 - 不要修改
        /// 使用代码编辑器修改此方法的内容。
        /// </summary>
        private void InitializeComponent() {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(TeamModifyForm));
            this.dPanelForm = new DSkin.Controls.DSkinPanel();
            this.dLabelRemarks = new DSkin.Controls.DSkinLabel();
            this.dLabelDuration = new DSkin.Controls.DSkinLabel();
            this.dLabelMember = new DSkin.Controls.DSkinLabel();
            this.dLabelName = new DSkin.Controls.DSkinLabel();
            this.dLabelId = new DSkin.Controls.DSkinLabel();
            this.dTextBoxRemarks = new DSkin.Controls.DSkinTextBox();
            this.dTextBoxDuration = new DSkin.Controls.DSkinTextBox();
            this.dTextBoxMember = new DSkin.Controls.DSkinTextBox();
            this.dTextBoxName = new DSkin.Controls.DSkinTextBox();
            this.dTextBoxId = new DSkin.Controls.DSkinTextBox();
            this.dPanel = new DSkin.Controls.DSkinPanel();
            this.dButtonCancel = new DSkin.Controls.DSkinButton();
            this.dButtonSave = new DSkin.Controls.DSkinButton();
            this.dPanelForm.SuspendLayout();
            this.dPanel.SuspendLayout();
            this.SuspendLayout();
            // 
            // dPanelForm
            // 
            this.dPanelForm.BackColor = System.Drawing.Color.Transparent;
            this.dPanelForm.Controls.Add(this.dLabelRemarks);
            this.dPanelForm.Controls.Add(this.dLabelDuration);
            this.dPanelForm.Controls.Add(this.dLabelMember);
            this.dPanelForm.Controls.Add(this.dLabelName);
            this.dPanelForm.Controls.Add(this.dLabelId);
            this.dPanelForm.Controls.Add(this.dTextBoxRemarks);
            this.dPanelForm.Controls.Add(this.dTextBoxDuration);
            this.dPanelForm.Controls.Add(this.dTextBoxMember);
            this.dPanelForm.Controls.Add(this.dTextBoxName);
            this.dPanelForm.Controls.Add(this.dTextBoxId);
            this.dPanelForm.Location = new System.Drawing.Point(3, 3);
            this.dPanelForm.Name = "dPanelForm";
            this.dPanelForm.RightBottom = null;
            this.dPanelForm.Size = new System.Drawing.Size(411, 260);
            this.dPanelForm.TabIndex = 0;
            this.dPanelForm.Text = "dSkinPanel1";
            // 
            // dLabelRemarks
            // 
            this.dLabelRemarks.Font = new System.Drawing.Font("微软雅黑", 12F);
            this.dLabelRemarks.Location = new System.Drawing.Point(38, 216);
            this.dLabelRemarks.Name = "dLabelRemarks";
            this.dLabelRemarks.Size = new System.Drawing.Size(55, 24);
            this.dLabelRemarks.TabIndex = 19;
            this.dLabelRemarks.Text = "备注：";
            // 
            // dLabelDuration
            // 
            this.dLabelDuration.Font = new System.Drawing.Font("微软雅黑", 12F);
            this.dLabelDuration.Location = new System.Drawing.Point(5, 168);
            this.dLabelDuration.Name = "dLabelDuration";
            this.dLabelDuration.Size = new System.Drawing.Size(88, 24);
            this.dLabelDuration.TabIndex = 19;
            this.dLabelDuration.Text = "班组时长：";
            // 
            // dLabelMember
            // 
            this.dLabelMember.Font = new System.Drawing.Font("微软雅黑", 12F);
            this.dLabelMember.Location = new System.Drawing.Point(5, 118);
            this.dLabelMember.Name = "dLabelMember";
            this.dLabelMember.Size = new System.Drawing.Size(88, 24);
            this.dLabelMember.TabIndex = 19;
            this.dLabelMember.Text = "班组成员：";
            // 
            // dLabelName
            // 
            this.dLabelName.Font = new System.Drawing.Font("微软雅黑", 12F);
            this.dLabelName.Location = new System.Drawing.Point(5, 68);
            this.dLabelName.Name = "dLabelName";
            this.dLabelName.Size = new System.Drawing.Size(88, 24);
            this.dLabelName.TabIndex = 19;
            this.dLabelName.Text = "班组名称：";
            // 
            // dLabelId
            // 
            this.dLabelId.Font = new System.Drawing.Font("微软雅黑", 12F);
            this.dLabelId.Location = new System.Drawing.Point(5, 18);
            this.dLabelId.Name = "dLabelId";
            this.dLabelId.Size = new System.Drawing.Size(88, 24);
            this.dLabelId.TabIndex = 19;
            this.dLabelId.Text = "班组代码：";
            // 
            // dTextBoxRemarks
            // 
            this.dTextBoxRemarks.BitmapCache = false;
            this.dTextBoxRemarks.Font = new System.Drawing.Font("微软雅黑", 14.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(134)));
            this.dTextBoxRemarks.Location = new System.Drawing.Point(94, 213);
            this.dTextBoxRemarks.Name = "dTextBoxRemarks";
            this.dTextBoxRemarks.Size = new System.Drawing.Size(306, 33);
            this.dTextBoxRemarks.TabIndex = 4;
            this.dTextBoxRemarks.TransparencyKey = System.Drawing.Color.Empty;
            this.dTextBoxRemarks.WaterFont = new System.Drawing.Font("宋体", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(134)));
            this.dTextBoxRemarks.WaterText = "";
            this.dTextBoxRemarks.WaterTextOffset = new System.Drawing.Point(0, 0);
            // 
            // dTextBoxDuration
            // 
            this.dTextBoxDuration.BitmapCache = false;
            this.dTextBoxDuration.Font = new System.Drawing.Font("微软雅黑", 14.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(134)));
            this.dTextBoxDuration.Location = new System.Drawing.Point(94, 163);
            this.dTextBoxDuration.Name = "dTextBoxDuration";
            this.dTextBoxDuration.Size = new System.Drawing.Size(306, 33);
            this.dTextBoxDuration.TabIndex = 3;
            this.dTextBoxDuration.TransparencyKey = System.Drawing.Color.Empty;
            this.dTextBoxDuration.WaterFont = new System.Drawing.Font("宋体", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(134)));
            this.dTextBoxDuration.WaterText = "";
            this.dTextBoxDuration.WaterTextOffset = new System.Drawing.Point(0, 0);
            // 
            // dTextBoxMember
            // 
            this.dTextBoxMember.BitmapCache = false;
            this.dTextBoxMember.Font = new System.Drawing.Font("微软雅黑", 14.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(134)));
            this.dTextBoxMember.Location = new System.Drawing.Point(94, 113);
            this.dTextBoxMember.Name = "dTextBoxMember";
            this.dTextBoxMember.Size = new System.Drawing.Size(306, 33);
            this.dTextBoxMember.TabIndex = 2;
            this.dTextBoxMember.TransparencyKey = System.Drawing.Color.Empty;
            this.dTextBoxMember.WaterFont = new System.Drawing.Font("宋体", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(134)));
            this.dTextBoxMember.WaterText = "";
            this.dTextBoxMember.WaterTextOffset = new System.Drawing.Point(0, 0);
            // 
            // dTextBoxName
            // 
            this.dTextBoxName.BitmapCache = false;
            this.dTextBoxName.Font = new System.Drawing.Font("微软雅黑", 14.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(134)));
            this.dTextBoxName.Location = new System.Drawing.Point(94, 63);
            this.dTextBoxName.Name = "dTextBoxName";
            this.dTextBoxName.Size = new System.Drawing.Size(306, 33);
            this.dTextBoxName.TabIndex = 1;
            this.dTextBoxName.TransparencyKey = System.Drawing.Color.Empty;
            this.dTextBoxName.WaterFont = new System.Drawing.Font("宋体", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(134)));
            this.dTextBoxName.WaterText = "";
            this.dTextBoxName.WaterTextOffset = new System.Drawing.Point(0, 0);
            // 
            // dTextBoxId
            // 
            this.dTextBoxId.BitmapCache = false;
            this.dTextBoxId.Enabled = false;
            this.dTextBoxId.Font = new System.Drawing.Font("微软雅黑", 14.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(134)));
            this.dTextBoxId.Location = new System.Drawing.Point(94, 13);
            this.dTextBoxId.Name = "dTextBoxId";
            this.dTextBoxId.Size = new System.Drawing.Size(306, 33);
            this.dTextBoxId.TabIndex = 0;
            this.dTextBoxId.TransparencyKey = System.Drawing.Color.Empty;
            this.dTextBoxId.WaterFont = new System.Drawing.Font("宋体", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(134)));
            this.dTextBoxId.WaterText = "";
            this.dTextBoxId.WaterTextOffset = new System.Drawing.Point(0, 0);
            // 
            // dPanel
            // 
            this.dPanel.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(180)))), ((int)(((byte)(255)))), ((int)(((byte)(255)))), ((int)(((byte)(255)))));
            this.dPanel.Controls.Add(this.dButtonCancel);
            this.dPanel.Controls.Add(this.dButtonSave);
            this.dPanel.Controls.Add(this.dPanelForm);
            this.dPanel.Dock = System.Windows.Forms.DockStyle.Fill;
            this.dPanel.Location = new System.Drawing.Point(0, 29);
            this.dPanel.Name = "dPanel";
            this.dPanel.RightBottom = null;
            this.dPanel.Size = new System.Drawing.Size(425, 327);
            this.dPanel.TabIndex = 21;
            this.dPanel.Text = "dSkinPanel1";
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
            this.dButtonCancel.Location = new System.Drawing.Point(303, 270);
            this.dButtonCancel.Name = "dButtonCancel";
            this.dButtonCancel.NormalImage = null;
            this.dButtonCancel.PressColor = System.Drawing.Color.Empty;
            this.dButtonCancel.PressedImage = null;
            this.dButtonCancel.Radius = 5;
            this.dButtonCancel.ShowButtonBorder = true;
            this.dButtonCancel.Size = new System.Drawing.Size(100, 40);
            this.dButtonCancel.TabIndex = 23;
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
            this.dButtonSave.Location = new System.Drawing.Point(185, 270);
            this.dButtonSave.Name = "dButtonSave";
            this.dButtonSave.NormalImage = null;
            this.dButtonSave.PressColor = System.Drawing.Color.Empty;
            this.dButtonSave.PressedImage = null;
            this.dButtonSave.Radius = 5;
            this.dButtonSave.ShowButtonBorder = true;
            this.dButtonSave.Size = new System.Drawing.Size(100, 40);
            this.dButtonSave.TabIndex = 24;
            this.dButtonSave.Text = "保存";
            this.dButtonSave.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            this.dButtonSave.TextPadding = 0;
            this.dButtonSave.Click += new System.EventHandler(this.DButtonSave_Click);
            // 
            // TeamModifyForm
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(8F, 20F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.CaptionBackColors = new System.Drawing.Color[0];
            this.CaptionCenter = true;
            this.ClientSize = new System.Drawing.Size(425, 356);
            this.CloseBox.HoverBackColor = System.Drawing.Color.FromArgb(((int)(((byte)(20)))), ((int)(((byte)(5)))), ((int)(((byte)(0)))), ((int)(((byte)(0)))));
            this.CloseBox.NormalColor = System.Drawing.Color.White;
            this.CloseBox.Radius = 3;
            this.CloseBox.ToolTip = "关闭";
            this.Controls.Add(this.dPanel);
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
            this.Name = "TeamModifyForm";
            this.NormalBox.HoverBackColor = System.Drawing.Color.FromArgb(((int)(((byte)(20)))), ((int)(((byte)(5)))), ((int)(((byte)(0)))), ((int)(((byte)(0)))));
            this.NormalBox.NormalColor = System.Drawing.Color.White;
            this.NormalBox.PressBackColor = System.Drawing.Color.FromArgb(((int)(((byte)(80)))), ((int)(((byte)(10)))), ((int)(((byte)(0)))), ((int)(((byte)(0)))));
            this.NormalBox.Radius = 3;
            this.NormalBox.ToolTip = "还原";
            this.ShowInTaskbar = false;
            this.Text = "修改班组";
            this.Load += new System.EventHandler(this.TeamModifyForm_Load);
            this.dPanelForm.ResumeLayout(false);
            this.dPanelForm.PerformLayout();
            this.dPanel.ResumeLayout(false);
            this.ResumeLayout(false);
        }

        #endregion

        private DSkin.Controls.DSkinPanel dPanelForm;
        private DSkin.Controls.DSkinLabel dLabelRemarks;
        private DSkin.Controls.DSkinLabel dLabelDuration;
        private DSkin.Controls.DSkinLabel dLabelMember;
        private DSkin.Controls.DSkinLabel dLabelName;
        private DSkin.Controls.DSkinLabel dLabelId;
        private DSkin.Controls.DSkinTextBox dTextBoxRemarks;
        private DSkin.Controls.DSkinTextBox dTextBoxDuration;
        private DSkin.Controls.DSkinTextBox dTextBoxMember;
        private DSkin.Controls.DSkinTextBox dTextBoxName;
        private DSkin.Controls.DSkinTextBox dTextBoxId;
        private DSkin.Controls.DSkinPanel dPanel;
        private DSkin.Controls.DSkinButton dButtonCancel;
        private DSkin.Controls.DSkinButton dButtonSave;
    }
}
