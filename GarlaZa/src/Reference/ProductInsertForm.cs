/*
 * Dialog for adding a product. Save checks the typed fields, asks ProductManager whether the Id
 * already exists, inserts through it, and reports each outcome with MessageBoxTips. Only a
 * successful insert sets DialogResult to OK, while Cancel sets Cancel.
 */
using DSkin.Controls;
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

namespace GarlaZa.Reference
{
    public partial class ProductInsertForm : BaseForm
    {
        public ProductInsertForm()
        {
            InitializeComponent();
        }

        /// <summary>
        /// Copies the owner's background color with alpha forced to 255, plus its background image,
        /// so the dialog matches its caller. Without an owner a fixed color is used.
        /// </summary>
        private void ProductInsertForm_Load(object sender, EventArgs e)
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

            // Description is optional, while the other four fields map to NOT NULL columns.
            // IsNullOrEmpty lets whitespace-only text through.
            if (string.IsNullOrEmpty(dTextBoxId.Text)
                || string.IsNullOrEmpty(dTextBoxName.Text)
                || string.IsNullOrEmpty(dTextBoxPackageSize.Text)
                || string.IsNullOrEmpty(dTextBoxRelationPackages.Text))
            {
                MessageBoxTips.Show("请正确填写产品信息！", "消 息", MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
                return;
            }
            // Only a colon is required: "10:1" splits into two parts and passes, while "10" gives
            // one part and is rejected. The parts are not checked as numbers.
            if (dTextBoxRelationPackages.Text.Split(':').Length < 2)
            {
                MessageBoxTips.Show("请正确填写包装关系！(如：10:1)", "消 息", MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
                return;
            }

            ProductInfo info = new ProductInfo()
            {
                Id = dTextBoxId.Text,
                Name = dTextBoxName.Text,
                PackageSize = dTextBoxPackageSize.Text,
                RelationPackages = dTextBoxRelationPackages.Text,
                Description = dTextBoxDescription.Text
            };

            ProductInfo thisInfo = ProductManager.SelectDataById(info.Id);

            // Treats both a null result and an object with a null Id as meaning no existing
            // product.
            if (thisInfo != null && thisInfo.Id != null)
            {
                MessageBoxTips.Show("代码:" + thisInfo.Id + "的产品信息已经存在！", "消 息", MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
                return;
            }

            if (ProductManager.Insert(info))
            {
                MessageBoxTips.Show("添加成功！", "消 息", MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
            }
            else
            {
                // A failed save keeps the dialog open with what was typed.
                MessageBoxTips.Show("添加失败！", "消 息", MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
                return;
            }

            this.DialogResult = DialogResult.OK;

        }

        private void DButtonCancel_Click(object sender, EventArgs e)
        {
            this.DialogResult = DialogResult.Cancel;
        }
    }
}
