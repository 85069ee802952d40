using System;
using System.Drawing;
using System.ComponentModel;
using System.Windows.Forms;
using GarlaZa.Properties;
using DSkin.DirectUI;
using HandyFrame;

namespace GarlaZa.Reference
{
    partial class UserManageForm
    {
        /// <summary> 
        /// 必需的设计器变量。
        /// </summary>
        private System.ComponentModel.IContainer components = null;

        /// <summary> 
        /// 清理所有正在使用的资源。
        /// </summary>
        /// <param name="disposing">如果应释放托管资源，为 true；否则为 false。</param>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Windows 窗体设计器生成的代码

        /// <summary>
        /// 设计器支持所需的方法 - 不要
        /// 使用代码编辑器修改此方法的内容。
        /// </summary>
        private void InitializeComponent()
        {
            ComponentResourceManager resources = new ComponentResourceManager(typeof(UserManageForm));
            dButtonQuery = new DSkin.DirectUI.DuiButton();
            dGridListData = new DSkin.Controls.DSkinGridList();
            dPanelMain = new DSkin.Controls.DSkinPanel();
            dPanelData = new DSkin.Controls.DSkinPanel();
            dButtonDownload = new DSkin.Controls.DSkinButton();
            dButtonInsert = new DSkin.Controls.DSkinButton();
            ((ISupportInitialize)(this.dGridListData)).BeginInit();
            this.dPanelMain.SuspendLayout();
            this.dPanelData.SuspendLayout();
            this.SuspendLayout();
            // 
            // dButtonQuery
            // 
            this.dButtonQuery.BaseColor = Color.FromArgb(192, 255, 160);
            this.dButtonQuery.Font = new Font("微软雅黑", 12F, FontStyle.Regular, GraphicsUnit.Point, ((byte)(134)));
            this.dButtonQuery.HoverColor = Color.FromArgb(100, 192, 255, 160);
            this.dButtonQuery.Location = new Point(25, 17);
            this.dButtonQuery.Name = "dButtonQuery";
            this.dButtonQuery.PressColor = Color.FromArgb(50, 192, 255, 160);
            this.dButtonQuery.Size = new Size(101, 38);
            this.dButtonQuery.Text = "查询";
            this.dButtonQuery.TextAlign = ContentAlignment.MiddleCenter;
            // 
            // dGridListData
            // 
            this.dGridListData.BackPageButton.AdaptImage = true;
            this.dGridListData.BackPageButton.BaseColor = Color.FromArgb(239, ((int)(((byte)(239)))), ((int)(((byte)(239)))));
            this.dGridListData.BackPageButton.ButtonBorderColor = Color.FromArgb(219, ((int)(((byte)(219)))), ((int)(((byte)(219)))));
            this.dGridListData.BackPageButton.Cursor = Cursors.Hand;
            this.dGridListData.BackPageButton.Font = new Font("微软雅黑", 9F, FontStyle.Regular, GraphicsUnit.Point, ((byte)(134)));
            this.dGridListData.BackPageButton.HoverColor = Color.FromArgb(219, ((int)(((byte)(219)))), ((int)(((byte)(219)))));
            this.dGridListData.BackPageButton.Location = new Point(488, 4);
            this.dGridListData.BackPageButton.Name = "BtnBackPage";
            this.dGridListData.BackPageButton.PressColor = Color.FromArgb(179, ((int)(((byte)(179)))), ((int)(((byte)(179)))));
            this.dGridListData.BackPageButton.Radius = 0;
            this.dGridListData.BackPageButton.Size = new Size(50, 24);
            this.dGridListData.BackPageButton.Text = "上一页";
            this.dGridListData.BackPageButton.TextAlign = ContentAlignment.MiddleCenter;
            this.dGridListData.BackPageButton.TextRenderMode = System.Drawing.Text.TextRenderingHint.ClearTypeGridFit;
            this.dGridListData.Borders.AllColor = Color.Silver;
            this.dGridListData.Borders.BottomColor = Color.Silver;
            this.dGridListData.Borders.LeftColor = Color.Silver;
            this.dGridListData.Borders.RightColor = Color.Silver;
            this.dGridListData.Borders.TopColor = Color.Silver;
            this.dGridListData.ColumnHeight = 40;
            this.dGridListData.Dock = DockStyle.Fill;
            this.dGridListData.DoubleItemsBackColor = Color.FromArgb(245, ((int)(((byte)(245)))), ((int)(((byte)(245)))));
            this.dGridListData.EnabledOrder = false;
            this.dGridListData.FirstPageButton.AdaptImage = true;
            this.dGridListData.FirstPageButton.BaseColor = Color.FromArgb(239, ((int)(((byte)(239)))), ((int)(((byte)(239)))));
            this.dGridListData.FirstPageButton.ButtonBorderColor = Color.FromArgb(219, ((int)(((byte)(219)))), ((int)(((byte)(219)))));
            this.dGridListData.FirstPageButton.Cursor = Cursors.Hand;
            this.dGridListData.FirstPageButton.Font = new Font("微软雅黑", 9F, FontStyle.Regular, GraphicsUnit.Point, ((byte)(134)));
            this.dGridListData.FirstPageButton.HoverColor = Color.FromArgb(219, ((int)(((byte)(219)))), ((int)(((byte)(219)))));
            this.dGridListData.FirstPageButton.Location = new Point(440, 4);
            this.dGridListData.FirstPageButton.Name = "BtnFistPage";
            this.dGridListData.FirstPageButton.PressColor = Color.FromArgb(179, ((int)(((byte)(179)))), ((int)(((byte)(179)))));
            this.dGridListData.FirstPageButton.Radius = 0;
            this.dGridListData.FirstPageButton.Size = new Size(44, 24);
            this.dGridListData.FirstPageButton.Text = "首页";
            this.dGridListData.FirstPageButton.TextAlign = ContentAlignment.MiddleCenter;
            this.dGridListData.FirstPageButton.TextRenderMode = System.Drawing.Text.TextRenderingHint.ClearTypeGridFit;
            this.dGridListData.Font = new Font("微软雅黑", 12F, FontStyle.Regular, GraphicsUnit.Point, ((byte)(134)));
            this.dGridListData.ForeColor = Color.Gray;
            this.dGridListData.GoPageButton.AdaptImage = true;
            this.dGridListData.GoPageButton.BaseColor = Color.FromArgb(239, ((int)(((byte)(239)))), ((int)(((byte)(239)))));
            this.dGridListData.GoPageButton.ButtonBorderColor = Color.FromArgb(((int)(((byte)(30)))), ((int)(((byte)(0)))), ((int)(((byte)(0)))), ((int)(((byte)(0)))));
            this.dGridListData.GoPageButton.Cursor = Cursors.Hand;
            this.dGridListData.GoPageButton.Font = new Font("微软雅黑", 9F, FontStyle.Regular, GraphicsUnit.Point, ((byte)(134)));
            this.dGridListData.GoPageButton.HoverColor = Color.FromArgb(219, ((int)(((byte)(219)))), ((int)(((byte)(219)))));
            this.dGridListData.GoPageButton.Location = new Point(290, 4);
            this.dGridListData.GoPageButton.Name = "BtnGoPage";
            this.dGridListData.GoPageButton.PressColor = Color.FromArgb(179, ((int)(((byte)(179)))), ((int)(((byte)(179)))));
            this.dGridListData.GoPageButton.Radius = 0;
            this.dGridListData.GoPageButton.Size = new Size(44, 24);
            this.dGridListData.GoPageButton.Text = "跳转";
            this.dGridListData.GoPageButton.TextAlign = ContentAlignment.MiddleCenter;
            this.dGridListData.GoPageButton.TextRenderMode = System.Drawing.Text.TextRenderingHint.ClearTypeGridFit;
            this.dGridListData.GridLineColor = Color.Silver;
            this.dGridListData.GridLineShowMode = (DSkin.Controls.GridLineShowModes)(2);
            this.dGridListData.HeaderFont = new Font("微软雅黑", 12F, FontStyle.Regular, GraphicsUnit.Point, ((byte)(134)));
            this.dGridListData.HeaderForeColor = Color.FromArgb(((int)(((byte)(64)))), ((int)(((byte)(64)))), ((int)(((byte)(64)))));
            this.dGridListData.HScrollBar.AutoSize = false;
            this.dGridListData.HScrollBar.Fillet = true;
            this.dGridListData.HScrollBar.Font = new Font("宋体", 9F, FontStyle.Regular, GraphicsUnit.Point, ((byte)(134)));
            this.dGridListData.HScrollBar.Location = new Point(0, 56);
            this.dGridListData.HScrollBar.Name = "";
            this.dGridListData.HScrollBar.Orientation = Orientation.Horizontal;
            this.dGridListData.HScrollBar.ScrollBarPartitionWidth = new Padding(5);
            this.dGridListData.HScrollBar.Size = new Size(644, 12);
            this.dGridListData.HScrollBar.Visible = false;
            this.dGridListData.LastPageButton.AdaptImage = true;
            this.dGridListData.LastPageButton.BaseColor = Color.FromArgb(239, ((int)(((byte)(239)))), ((int)(((byte)(239)))));
            this.dGridListData.LastPageButton.ButtonBorderColor = Color.FromArgb(219, ((int)(((byte)(219)))), ((int)(((byte)(219)))));
            this.dGridListData.LastPageButton.Cursor = Cursors.Hand;
            this.dGridListData.LastPageButton.Font = new Font("微软雅黑", 9F, FontStyle.Regular, GraphicsUnit.Point, ((byte)(134)));
            this.dGridListData.LastPageButton.HoverColor = Color.FromArgb(219, ((int)(((byte)(219)))), ((int)(((byte)(219)))));
            this.dGridListData.LastPageButton.Location = new Point(596, 4);
            this.dGridListData.LastPageButton.Name = "BtnLastPage";
            this.dGridListData.LastPageButton.PressColor = Color.FromArgb(179, ((int)(((byte)(179)))), ((int)(((byte)(179)))));
            this.dGridListData.LastPageButton.Radius = 0;
            this.dGridListData.LastPageButton.Size = new Size(44, 24);
            this.dGridListData.LastPageButton.Text = "末页";
            this.dGridListData.LastPageButton.TextAlign = ContentAlignment.MiddleCenter;
            this.dGridListData.LastPageButton.TextRenderMode = System.Drawing.Text.TextRenderingHint.ClearTypeGridFit;
            this.dGridListData.Location = new Point(0, 0);
            this.dGridListData.Name = "dGridListData";
            this.dGridListData.NextPageButton.AdaptImage = true;
            this.dGridListData.NextPageButton.BaseColor = Color.FromArgb(239, ((int)(((byte)(239)))), ((int)(((byte)(239)))));
            this.dGridListData.NextPageButton.ButtonBorderColor = Color.FromArgb(219, ((int)(((byte)(219)))), ((int)(((byte)(219)))));
            this.dGridListData.NextPageButton.Cursor = Cursors.Hand;
            this.dGridListData.NextPageButton.Font = new Font("微软雅黑", 9F, FontStyle.Regular, GraphicsUnit.Point, ((byte)(134)));
            this.dGridListData.NextPageButton.HoverColor = Color.FromArgb(219, ((int)(((byte)(219)))), ((int)(((byte)(219)))));
            this.dGridListData.NextPageButton.Location = new Point(542, 4);
            this.dGridListData.NextPageButton.Name = "BtnNextPage";
            this.dGridListData.NextPageButton.PressColor = Color.FromArgb(179, ((int)(((byte)(179)))), ((int)(((byte)(179)))));
            this.dGridListData.NextPageButton.Radius = 0;
            this.dGridListData.NextPageButton.Size = new Size(50, 24);
            this.dGridListData.NextPageButton.Text = "下一页";
            this.dGridListData.NextPageButton.TextAlign = ContentAlignment.MiddleCenter;
            this.dGridListData.NextPageButton.TextRenderMode = System.Drawing.Text.TextRenderingHint.ClearTypeGridFit;
            this.dGridListData.RowHeight = 40;
            this.dGridListData.SelectedItem = null;
            this.dGridListData.Size = new Size(644, 324);
            this.dGridListData.TabIndex = 2;
            this.dGridListData.Text = "dSkinGridListData";
            this.dGridListData.VScrollBar.AutoSize = false;
            this.dGridListData.VScrollBar.BitmapCache = true;
            this.dGridListData.VScrollBar.Fillet = true;
            this.dGridListData.VScrollBar.Font = new Font("宋体", 9F, FontStyle.Regular, GraphicsUnit.Point, ((byte)(134)));
            this.dGridListData.VScrollBar.LargeChange = 1000;
            this.dGridListData.VScrollBar.Location = new Point(631, 1);
            this.dGridListData.VScrollBar.Margin = new Padding(1);
            this.dGridListData.VScrollBar.Maximum = 10000;
            this.dGridListData.VScrollBar.Name = "";
            this.dGridListData.VScrollBar.ScrollBarPartitionWidth = new Padding(5);
            this.dGridListData.VScrollBar.Size = new Size(12, 249);
            this.dGridListData.VScrollBar.SmallChange = 500;
            this.dGridListData.VScrollBar.Visible = false;
            this.dGridListData.AcceptTask += new EventHandler<AcceptTaskEventArgs>(this.DSkGridListData_AcceptTask);
            // 
            // dPanelMain
            // 
            this.dPanelMain.BackColor = Color.FromArgb(118, ((int)(((byte)(255)))), ((int)(((byte)(255)))), ((int)(((byte)(255)))));
            this.dPanelMain.Controls.Add(this.dPanelData);
            this.dPanelMain.Controls.Add(this.dButtonDownload);
            this.dPanelMain.Controls.Add(this.dButtonInsert);
            this.dPanelMain.Dock = DockStyle.Fill;
            this.dPanelMain.Location = new Point(0, 29);
            this.dPanelMain.Name = "dPanelMain";
            this.dPanelMain.RightBottom = null;
            this.dPanelMain.Size = new Size(650, 396);
            this.dPanelMain.TabIndex = 20;
            this.dPanelMain.Text = "dSkinPanel1";
            // 
            // dPanelData
            // 
            this.dPanelData.Anchor = ((AnchorStyles.Top | AnchorStyles.Bottom) 
            | AnchorStyles.Left) 
            | AnchorStyles.Right;
            this.dPanelData.BackColor = Color.Transparent;
            this.dPanelData.Controls.Add(this.dGridListData);
            this.dPanelData.Location = new Point(3, 66);
            this.dPanelData.Name = "dPanelData";
            this.dPanelData.RightBottom = null;
            this.dPanelData.Size = new Size(644, 324);
            this.dPanelData.TabIndex = 29;
            this.dPanelData.Text = "dSkinPanel1";
            // 
            // dButtonDownload
            // 
            this.dButtonDownload.AdaptImage = true;
            this.dButtonDownload.BaseColor = Color.FromArgb(0, 149, 135);
            this.dButtonDownload.ButtonBorderColor = Color.FromArgb(0, 149, 135);
            this.dButtonDownload.ButtonBorderWidth = 1;
            this.dButtonDownload.DialogResult = DialogResult.None;
            this.dButtonDownload.Font = new Font("微软雅黑", 12F);
            this.dButtonDownload.ForeColor = Color.White;
            this.dButtonDownload.HoverColor = Color.Empty;
            this.dButtonDownload.HoverImage = null;
            this.dButtonDownload.Location = new Point(148, 13);
            this.dButtonDownload.Name = "dButtonDownload";
            this.dButtonDownload.NormalImage = null;
            this.dButtonDownload.PressColor = Color.Empty;
            this.dButtonDownload.PressedImage = null;
            this.dButtonDownload.Radius = 5;
            this.dButtonDownload.ShowButtonBorder = true;
            this.dButtonDownload.Size = new Size(108, 40);
            this.dButtonDownload.TabIndex = 28;
            this.dButtonDownload.Text = "下载";
            this.dButtonDownload.TextAlign = ContentAlignment.MiddleCenter;
            this.dButtonDownload.TextPadding = 0;
            this.dButtonDownload.Click += new EventHandler(this.DButtonDownload_Click);
            // 
            // dButtonInsert
            // 
            this.dButtonInsert.AdaptImage = true;
            this.dButtonInsert.BaseColor = Color.FromArgb(254, 86, 35);
            this.dButtonInsert.ButtonBorderColor = Color.FromArgb(254, 86, 35);
            this.dButtonInsert.ButtonBorderWidth = 1;
            this.dButtonInsert.DialogResult = DialogResult.None;
            this.dButtonInsert.Font = new Font("微软雅黑", 12F);
            this.dButtonInsert.ForeColor = Color.White;
            this.dButtonInsert.HoverColor = Color.Empty;
            this.dButtonInsert.HoverImage = null;
            this.dButtonInsert.Location = new Point(23, 13);
            this.dButtonInsert.Name = "dButtonInsert";
            this.dButtonInsert.NormalImage = null;
            this.dButtonInsert.PressColor = Color.Empty;
            this.dButtonInsert.PressedImage = null;
            this.dButtonInsert.Radius = 5;
            this.dButtonInsert.ShowButtonBorder = true;
            this.dButtonInsert.Size = new Size(100, 40);
            this.dButtonInsert.TabIndex = 27;
            this.dButtonInsert.Text = "新增";
            this.dButtonInsert.TextAlign = ContentAlignment.MiddleCenter;
            this.dButtonInsert.TextPadding = 0;
            this.dButtonInsert.Click += new System.EventHandler(this.DButtonInsert_Click);
            // 
            // UserManageForm
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(8F, 20F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.CaptionBackColors = new Color[0];
            this.ClientSize = new Size(650, 425);
            this.CloseBox.HoverBackColor = Color.FromArgb(20, 5, 0, 0);
            this.CloseBox.NormalColor = Color.White;
            this.CloseBox.Radius = 3;
            this.CloseBox.ToolTip = "关闭";
            this.Controls.Add(this.dPanelMain);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
            this.IsLayeredWindowForm = false;
            this.MaxBox.HoverBackColor = Color.FromArgb(20, 5, 0, 0);
            this.MaxBox.NormalColor = Color.White;
            this.MaxBox.PressBackColor = Color.FromArgb(80, 10, 0, 0);
            this.MaxBox.Radius = 3;
            this.MaxBox.ToolTip = "最大化";
            this.MinBox.HoverBackColor = Color.FromArgb(20, 5, 0, 0);
            this.MinBox.NormalColor = Color.White;
            this.MinBox.PressBackColor = Color.FromArgb(80, 10, 0, 0);
            this.MinBox.Radius = 3;
            this.MinBox.ToolTip = "最小化";
            this.MinimizeBox = false;
            this.Name = "UserManageForm";
            this.NormalBox.HoverBackColor = Color.FromArgb(20, 5, 0, 0);
            this.NormalBox.NormalColor = Color.White;
            this.NormalBox.PressBackColor = Color.FromArgb(80, 10, 0, 0);
            this.NormalBox.Radius = 3;
            this.NormalBox.ToolTip = "还原";
            this.ShowInTaskbar = false;
            this.Text = "用户管理";
            this.Load += new System.EventHandler(this.UserManageForm_Load);
            ((ISupportInitialize)(this.dGridListData)).EndInit();
            this.dPanelMain.ResumeLayout(false);
            this.dPanelData.ResumeLayout(false);
            this.ResumeLayout(false);

        }
        #endregion
        private DSkin.DirectUI.DuiButton dButtonQuery;
        private DSkin.Controls.DSkinGridList dGridListData;
        private DSkin.Controls.DSkinPanel dPanelMain;
        private DSkin.Controls.DSkinButton dButtonDownload;
        private DSkin.Controls.DSkinButton dButtonInsert;
        private DSkin.Controls.DSkinPanel dPanelData;
    }
}
