/*
 * Shows the product catalogue in a grid and reloads it after every action. The two constructor
 * flags decide whether the operation column and insert button appear and whether the download
 * button appears. Load takes its colours from the owner, then LoadData rebuilds the columns and
 * fetches the rows. Insert, download, edit and delete each end with LoadData, so the grid shows
 * what ProductManager holds after the action.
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
    /// 产品管理: lists the catalogue; with handle it adds, edits and deletes products, with
    /// downLoad it reloads the catalogue through ProductManager.DownLoadDataMethod.
    /// </summary>
    public class ProductManagerForm : BaseForm
    {
        /// <summary>
        /// Read only by LoadData, to show or hide the download button.
        /// </summary>
        private readonly bool downLoadEnabled;
        /// <summary>
        /// Controls both the operation column and the insert button.
        /// </summary>
        private readonly bool handleEnabled;
        private DSkinPanel dPanelMain;
        private DSkinButton dButtonInsert;
        private DSkinButton dButtonDownload;
        private DSkinGridList dGridListData;

        public ProductManagerForm(bool downLoad = true, bool handle = true)
        {
            InitializeComponent();
            this.downLoadEnabled = downLoad;
            this.handleEnabled = handle;
        }

        private void ProductManagerForm_Load(object sender, EventArgs e)
        {
            if (this.Owner != null)
            {
                // FromArgb(255, color) makes the owner's colour fully opaque before it is used as
                // this form's background.
                this.BackColor = Color.FromArgb(255, this.Owner.BackColor);
                this.BackgroundImage = this.Owner.BackgroundImage;
            }
            else
            {
                // With no owner, the form uses a fixed green.
                this.BackColor = Color.FromArgb(48, 166, 106);
            }
            LoadData();
        }

        private void LoadData()
        {
            // Clearing first keeps repeated reloads from stacking duplicate columns.
            this.dGridListData.Columns.Clear();
            this.dGridListData.Columns.Add(new DSkinGridListColumn { Name = "产品代码", DataPropertyName = "Id", Width = 120 });
            this.dGridListData.Columns.Add(new DSkinGridListColumn { Name = "产品名称", DataPropertyName = "Name", Width = 150 });
            this.dGridListData.Columns.Add(new DSkinGridListColumn { Name = "产品规格", DataPropertyName = "PackageSize", Width = 100 });
            this.dGridListData.Columns.Add(new DSkinGridListColumn { Name = "包装关系", DataPropertyName = "RelationPackages", Width = 100 });
            this.dGridListData.Columns.Add(new DSkinGridListColumn { Name = "备注", DataPropertyName = "Description", Width = 120 });
            if (this.handleEnabled)
            {
                // The cells of this column raise AcceptTask with the names "Edit" and "Delete",
                // handled in DGridListData_AcceptTask, where e.Data is used as the product Id.
                this.dGridListData.Columns.Add(new DSkinGridListColumn { Name = "操作", DataPropertyName = "Operation", Width = 150, CellTemplate = typeof(GridListEditDelete) });
            }
            this.dGridListData.DataSource = ProductManager.SelectData("");
            // Visibility is set again on every reload; it is read from the flags fixed in the
            // constructor.
            this.dButtonDownload.Visible = this.downLoadEnabled;
            this.dButtonInsert.Visible = this.handleEnabled;
        }

        private void DButtonInsert_Click(object sender, EventArgs e)
        {
            // The dialog is disposed after it closes, and the grid reloads whatever the dialog
            // returned.
            using (ProductInsertForm form = new ProductInsertForm())
            {
                form.ShowDialog(this);
            }
            LoadData();
        }

        private void DButtonDownload_Click(object sender, EventArgs e)
        {
            // An empty download leaves the stored products alone. Otherwise Delete and then Insert
            // run, in that order.
            List<ProductInfo> list = ProductManager.DownLoadDataMethod();
            if (list.Count > 0)
            {
                ProductManager.Delete();
                ProductManager.Insert(list);
            }
            LoadData();
        }

        private void DGridListData_AcceptTask(object sender, AcceptTaskEventArgs e)
        {
            switch (e.TaskName)
            {
                case "Edit":
                    // The product is read fresh by Id. If it is no longer found, no dialog opens
                    // and only the reload happens.
                    ProductInfo info = ProductManager.SelectDataById(e.Data.ToString());
                    if (info != null)
                    {
                        using (ProductModifyForm form = new ProductModifyForm(info))
                        {
                            form.ShowDialog(this);
                        }
                    }
                    LoadData();
                    break;
                case "Delete":
                    // Only a Yes answer deletes; the grid reloads either way.
                    if (MessageBoxTips.Show("请确认是否删除产品代码为:" + e.Data + "的产品信息？", "提示", MessageBoxButtons.YesNo, MessageBoxIcon.Question) == DialogResult.Yes)
                    {
                        ProductManager.Delete(e.Data.ToString());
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
            this.Text = "产品管理";
            this.Load += new EventHandler(this.ProductManagerForm_Load);
            this.dPanelMain.ResumeLayout(false);
            this.ResumeLayout(false);
        }
    }
}
