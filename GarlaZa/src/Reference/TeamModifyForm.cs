/*
 * Shows an edit dialog for one work team. The constructor copies a WorkTeamInfo into the text
 * boxes. Save checks the required fields, builds a new WorkTeamInfo from the boxes and passes it
 * to WorkTeamManager.Update. Setting DialogResult ends the dialog, which happens only after a
 * successful save or on cancel.
 */
using System;
using System.Windows.Forms;

namespace GarlaZa.Reference {
    public partial class TeamModifyForm : BaseForm {
        public TeamModifyForm(WorkTeamInfo info) {
            InitializeComponent();

            // The Id box is disabled in the designer, so this is the only place its text is set,
            // and the record built on save carries this Id unchanged.
            this.dTextBoxId.Text = info.Id;
            this.dTextBoxName.Text = info.Name;
            this.dTextBoxMember.Text = info.Member;
            this.dTextBoxDuration.Text = info.Duration;
            this.dTextBoxRemarks.Text = info.Remarks;
        }

        private void TeamModifyForm_Load(object sender, EventArgs e) {
            if (this.Owner != null) {
                // FromArgb(255, colour) keeps the owner's RGB but forces full opacity.
                this.BackColor = System.Drawing.Color.FromArgb(255, this.Owner.BackColor);
                this.BackgroundImage = this.Owner.BackgroundImage;
            } else {
                this.BackColor = System.Drawing.Color.FromArgb(48, 166, 106);
            }
        }

        //保存
        private void DButtonSave_Click(object sender, EventArgs e) {
            // Remarks is the only field allowed to be empty; any other empty box stops the save
            // before anything is written.
            if (string.IsNullOrEmpty(this.dTextBoxId.Text) || string.IsNullOrEmpty(this.dTextBoxName.Text)
                || string.IsNullOrEmpty(this.dTextBoxMember.Text) || string.IsNullOrEmpty(this.dTextBoxDuration.Text)) {
                MessageBoxTips.Show("请正确填写班组信息！", "消 息", MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
                return;
            }

            WorkTeamInfo info = new WorkTeamInfo() {
                Id = this.dTextBoxId.Text,
                Name = this.dTextBoxName.Text,
                Member = this.dTextBoxMember.Text,
                Duration = this.dTextBoxDuration.Text,
                Remarks = this.dTextBoxRemarks.Text
            };

            if (WorkTeamManager.Update(info)) {
                MessageBoxTips.Show("修改成功！", "消 息", MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
            } else {
                // A failed save keeps the dialog open with what was typed.
                MessageBoxTips.Show("修改失败！", "消 息", MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
                return;
            }

            // Setting DialogResult closes a modally shown dialog and reports OK to the caller.
            this.DialogResult = DialogResult.OK;
        }

        //关闭
        private void DButtonCancel_Click(object sender, EventArgs e) {
            // Nothing is written here; the edits in the boxes are simply dropped.
            this.DialogResult = DialogResult.Cancel;
        }
    }
}
