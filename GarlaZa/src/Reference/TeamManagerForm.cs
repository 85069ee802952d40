/*
 * Lists the work teams in a grid and reloads it after every action. The Load handler picks the
 * background, from the owner made opaque or a fixed green, and then calls LoadData. LoadData
 * rebuilds the columns, rebinds the result of WorkTeamManager.SelectData and shows only the
 * buttons that the two constructor flags allow. The insert and download buttons and the grid's
 * AcceptTask handler change data through WorkTeamManager or a modal dialog, and each of them ends
 * by calling LoadData.
 */
using DSkin.Controls;
using DSkin.DirectUI;
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;

namespace GarlaZa.Reference
{
    /// <summary>
    /// 班组管理: lists the work teams; with handle it adds, edits and deletes teams, with
    /// downLoad it reloads the teams through WorkTeamManager.DownLoadDataMethod.
    /// </summary>
    public class TeamManagerForm : BaseForm
    {
        private readonly bool downLoadEnabled;
        private readonly bool handleEnabled;
        private DSkinPanel dPanelMain;
        private DSkinButton dButtonInsert;
        private DSkinButton dButtonDownload;
        private DSkinGridList dGridListData;

        public TeamManagerForm(bool downLoad = true, bool handle = true)
        {
            InitializeComponent();
            // The flags are read only in LoadData, which runs from the Load event when the form is
            // first shown, so storing them after InitializeComponent is early enough.
            this.downLoadEnabled = downLoad;
            this.handleEnabled = handle;
        }

        private void TeamManagerForm_Load(object sender, EventArgs e)
        {
            if (this.Owner != null)
            {
                // Alpha is forced to 255, so an owner with a translucent colour such as (118, 255,
                // 255, 255) gives this form an opaque (255, 255, 255, 255).
                this.BackColor = Color.FromArgb(255, this.Owner.BackColor);
                this.BackgroundImage = this.Owner.BackgroundImage;
            }
            else
            {
                this.BackColor = Color.FromArgb(48, 166, 106);
            }
            LoadData();
        }

        private void LoadData()
        {
            // The columns are cleared first because LoadData runs again after every action;
            // without this, each reload would append another five or six columns.
            this.dGridListData.Columns.Clear();
            this.dGridListData.Columns.Add(new DSkinGridListColumn { Name = "班组代码", DataPropertyName = "Id", Width = 120 });
            this.dGridListData.Columns.Add(new DSkinGridListColumn { Name = "班组名称", DataPropertyName = "Name", Width = 150 });
            this.dGridListData.Columns.Add(new DSkinGridListColumn { Name = "班组成员", DataPropertyName = "Member", Width = 100 });
            this.dGridListData.Columns.Add(new DSkinGridListColumn { Name = "班组时长", DataPropertyName = "Duration", Width = 100 });
            this.dGridListData.Columns.Add(new DSkinGridListColumn { Name = "备注", DataPropertyName = "Remarks", Width = 120 });
            if (this.handleEnabled)
            {
                this.dGridListData.Columns.Add(new DSkinGridListColumn { Name = "操作", DataPropertyName = "Operation", Width = 150, CellTemplate = typeof(GridListEditDelete) });
            }
            this.dGridListData.DataSource = WorkTeamManager.SelectData("");
            this.dButtonDownload.Visible = this.downLoadEnabled;
            this.dButtonInsert.Visible = this.handleEnabled;
        }

        private void DButtonInsert_Click(object sender, EventArgs e)
        {
            using (TeamInsertForm form = new TeamInsertForm())
            {
                form.ShowDialog(this);
            }
            LoadData();
        }

        private void DButtonDownload_Click(object sender, EventArgs e)
        {
            List<WorkTeamInfo> list = WorkTeamManager.DownLoadDataMethod();
            // An empty download leaves the stored teams as they are; only a non-empty list leads
            // to Delete("") followed by Insert.
            if (list.Count > 0)
            {
                WorkTeamManager.Delete("");
                WorkTeamManager.Insert(list);
            }
            LoadData();
        }

        private void DGridListData_AcceptTask(object sender, AcceptTaskEventArgs e)
        {
            switch (e.TaskName)
            {
                case "Edit":
                    WorkTeamInfo info = WorkTeamManager.SelectDataById(e.Data.ToString());
                    if (info != null)
                    {
                        using (TeamModifyForm form = new TeamModifyForm(info))
                        {
                            form.ShowDialog(this);
                        }
                    }
                    LoadData();
                    break;
                case "Delete":
                    // Only Yes deletes, but the grid is reloaded either way; task names other than
                    // Edit and Delete match no case and change nothing.
                    if (MessageBoxTips.Show("请确认是否删除班组代码为:" + e.Data + "的班组信息？", "提示", MessageBoxButtons.YesNo, MessageBoxIcon.Question) == DialogResult.Yes)
                    {
                        WorkTeamManager.Delete(e.Data.ToString());
                    }
                    LoadData();
                    break;
            }
        }

        private void InitializeComponent()
        {
            this.dPanelMain = new DSkinPanel();
            this.dButtonInsert = new DSkinButton();
            this.dButtonDownload = new DSkinButton();
            this.dGridListData = new DSkinGridList();
            this.dPanelMain.SuspendLayout();
            this.SuspendLayout();
            this.dButtonInsert.Font = new Font("微软雅黑", 12F);
            this.dButtonInsert.Location = new Point(23, 13);
            this.dButtonInsert.Size = new Size(100, 40);
            this.dButtonInsert.Text = "新增";
            this.dButtonInsert.Click += new EventHandler(this.DButtonInsert_Click);
            this.dButtonDownload.Font = new Font("微软雅黑", 12F);
            this.dButtonDownload.Location = new Point(148, 13);
            this.dButtonDownload.Size = new Size(108, 40);
            this.dButtonDownload.Text = "下载";
            this.dButtonDownload.Click += new EventHandler(this.DButtonDownload_Click);
            this.dGridListData.Anchor = AnchorStyles.Top | AnchorStyles.Bottom | AnchorStyles.Left | AnchorStyles.Right;
            this.dGridListData.ColumnHeight = 40;
            this.dGridListData.RowHeight = 40;
            this.dGridListData.Font = new Font("微软雅黑", 12F);
            this.dGridListData.Location = new Point(3, 66);
            this.dGridListData.Size = new Size(744, 324);
            this.dGridListData.AcceptTask += new EventHandler<AcceptTaskEventArgs>(this.DGridListData_AcceptTask);
            this.dPanelMain.BackColor = Color.FromArgb(118, 255, 255, 255);
            this.dPanelMain.Controls.Add(this.dGridListData);
            this.dPanelMain.Controls.Add(this.dButtonDownload);
            this.dPanelMain.Controls.Add(this.dButtonInsert);
            this.dPanelMain.Dock = DockStyle.Fill;
            this.ClientSize = new Size(750, 425);
            this.Controls.Add(this.dPanelMain);
            this.FormBorderStyle = FormBorderStyle.FixedDialog;
            this.MinimizeBox = false;
            this.ShowInTaskbar = false;
            this.Text = "班组管理";
            this.Load += new EventHandler(this.TeamManagerForm_Load);
            this.dPanelMain.ResumeLayout(false);
            this.ResumeLayout(false);
        }
    }
}
