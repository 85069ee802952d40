/*
 * Edits one ProductInfo held by reference. The constructor copies its fields into the text boxes.
 * Save checks the required boxes and the package-relation format, writes the text back onto that
 * same object, and passes it to ProductManager.Update. The Id box is disabled, so the Id cannot be
 * changed here. A successful save sets DialogResult to OK, which closes the modal dialog.
 */
using DSkin.Controls;
using System;
using System.Drawing;
using System.Windows.Forms;

namespace GarlaZa.Reference
{
    /// <summary>
    /// 修改产品: the product's Id is shown and cannot change; the rest is saved through
    /// ProductManager.Update.
    /// </summary>
    public class ProductModifyForm : BaseForm
    {
        /// <summary>
        /// This is the caller's own object, not a copy made here. Save assigns the new values to it
        /// before Update runs, so they are already on it whether or not Update succeeds.
        /// </summary>
        private readonly ProductInfo info;
        private DSkinTextBox dTextBoxId;
        private DSkinTextBox dTextBoxName;
        private DSkinTextBox dTextBoxPackageSize;
        private DSkinTextBox dTextBoxRelationPackages;
        private DSkinTextBox dTextBoxDescription;

        public ProductModifyForm(ProductInfo info)
        {
            InitializeComponent();
            this.info = info;
            this.dTextBoxId.Text = info.Id;
            this.dTextBoxName.Text = info.Name;
            this.dTextBoxPackageSize.Text = info.PackageSize;
            this.dTextBoxRelationPackages.Text = info.RelationPackages;
            this.dTextBoxDescription.Text = info.Description;
        }

        private void ProductModifyForm_Load(object sender, EventArgs e)
        {
            if (this.Owner != null)
            {
                this.BackColor = Color.FromArgb(255, this.Owner.BackColor);
                this.BackgroundImage = this.Owner.BackgroundImage;
            }
            else
            {
                this.BackColor = Color.FromArgb(48, 166, 106);
            }
        }

        private void DButtonSave_Click(object sender, EventArgs e)
        {
            // Name, package size and package relation are required; the description may be left
            // empty.
            if (string.IsNullOrEmpty(dTextBoxName.Text)
                || string.IsNullOrEmpty(dTextBoxPackageSize.Text)
                || string.IsNullOrEmpty(dTextBoxRelationPackages.Text))
            {
                MessageBoxTips.Show("请正确填写产品信息！", "消 息", MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
                return;
            }
            // At least two pieces means at least one colon. "10:1" gives 2 and passes, "10" gives
            // 1 and is refused, and ":" gives 2 and passes.
            if (dTextBoxRelationPackages.Text.Split(':').Length < 2)
            {
                MessageBoxTips.Show("请正确填写包装关系！(如：10:1)", "消 息", MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
                return;
            }

            info.Name = dTextBoxName.Text;
            info.PackageSize = dTextBoxPackageSize.Text;
            info.RelationPackages = dTextBoxRelationPackages.Text;
            info.Description = dTextBoxDescription.Text;
            if (ProductManager.Update(info))
            {
                MessageBoxTips.Show("修改成功！", "消 息", MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
            }
            else
            {
                // A failed save keeps the dialog open with what was typed.
                MessageBoxTips.Show("修改失败！", "消 息", MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
                return;
            }
            // Reached only after a successful update; setting DialogResult closes a dialog shown
            // with ShowDialog.
            this.DialogResult = DialogResult.OK;
        }

        private void DButtonCancel_Click(object sender, EventArgs e)
        {
            // No check or save runs here, and the caller still reloads its grid.
            this.DialogResult = DialogResult.Cancel;
        }

        /// <summary>
        /// The fields are stacked 50 units apart from top 18, using the shared DialogLayout rows,
        /// and the two buttons sit along the bottom.
        /// </summary>
        private void InitializeComponent()
        {
            this.SuspendLayout();
            this.dTextBoxId = DialogLayout.AddField(this, "产品代码：", 18);
            this.dTextBoxId.Enabled = false;
            this.dTextBoxName = DialogLayout.AddField(this, "产品名称：", 68);
            this.dTextBoxPackageSize = DialogLayout.AddField(this, "产品规格：", 118);
            this.dTextBoxRelationPackages = DialogLayout.AddField(this, "包装关系：", 168);
            this.dTextBoxDescription = DialogLayout.AddField(this, "备注：", 218);
            DialogLayout.AddButton(this, "保存", 190, this.DButtonSave_Click);
            DialogLayout.AddButton(this, "取消", 303, this.DButtonCancel_Click);
            this.ClientSize = new Size(425, 330);
            this.FormBorderStyle = FormBorderStyle.FixedDialog;
            this.MinimizeBox = false;
            this.ShowInTaskbar = false;
            this.Text = "修改产品";
            this.Load += new EventHandler(this.ProductModifyForm_Load);
            this.ResumeLayout(false);
        }
    }
}
