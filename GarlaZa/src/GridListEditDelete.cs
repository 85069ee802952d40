/*
 * Supplies a grid-list cell template holding an Edit button and a Delete button. A click passes
 * the command name and the value of the row's first cell to SendTask.
 */
using DSkin.DirectUI;
using System.Windows.Forms;

namespace GarlaZa
{
    public class GridListEditDelete : DSkin.Controls.DSkinGridListCellTemplate
    {
        private DuiButton dButtonEdit;
        private DuiButton dButtonDelete;

        public GridListEditDelete()
        {
            InitializeComponent();
        }

        private void InitializeComponent()
        {
            this.dButtonEdit= new DSkin.DirectUI.DuiButton();
            this.dButtonDelete = new DSkin.DirectUI.DuiButton();
            //
            //dButtonEdit
            //
            this.dButtonEdit.ButtonStyle = DSkin.DirectUI.ButtonStyles.Bright_Shining;
            this.dButtonEdit.Font = new System.Drawing.Font("微软雅黑", 14F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Pixel);
            this.dButtonEdit.HoverColor = System.Drawing.Color.Empty;
            this.dButtonEdit.Location = new System.Drawing.Point(12, 7);
            this.dButtonEdit.Name = "dButtonEdit";
            this.dButtonEdit.PressColor = System.Drawing.Color.Empty;
            this.dButtonEdit.Size = new System.Drawing.Size(60, 26);
            this.dButtonEdit.Text = "编辑";
            this.dButtonEdit.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            this.dButtonEdit.MouseClick += this.DButtonEdit_MouseClick;
            //
            //dButtonDelete
            //
            this.dButtonDelete.BaseColor = System.Drawing.Color.FromArgb(255, 192, 192);
            this.dButtonDelete.ButtonStyle = DSkin.DirectUI.ButtonStyles.Bright_Shining;
            this.dButtonDelete.Font = new System.Drawing.Font("微软雅黑", 14F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Pixel);
            this.dButtonDelete.HoverColor = System.Drawing.Color.Empty;
            this.dButtonDelete.Location = new System.Drawing.Point(78, 7);
            this.dButtonDelete.Name = "dButtonDelete";
            this.dButtonDelete.PressColor = System.Drawing.Color.Empty;
            this.dButtonDelete.Size = new System.Drawing.Size(60, 26);
            this.dButtonDelete.Text = "删除";
            this.dButtonDelete.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            this.dButtonDelete.MouseClick += this.DButtonDelete_MouseClick;

            this.Controls.Add(this.dButtonEdit);
            this.Controls.Add(this.dButtonDelete);
            this.Size = new System.Drawing.Size(150, 40);
        }

        private void DButtonEdit_MouseClick(object sender, DuiMouseEventArgs e)
        {
            this.SendTask("Edit", this.DSkinGridListCell.DSkinGridListRow.Cells[0].Value);
        }
        private void DButtonDelete_MouseClick(object sender, DuiMouseEventArgs e)
        {
            this.SendTask("Delete", this.DSkinGridListCell.DSkinGridListRow.Cells[0].Value);
        }
    }
}
