/*
 * Collects a new work team from five text boxes and saves it. Four boxes are required, the remarks
 * are optional, and an Id that WorkTeamManager already holds is refused before anything is
 * written. Only a successful WorkTeamManager.Insert sets DialogResult to OK and closes the dialog.
 * Every refusal or failure shows a message and leaves the typed values in place.
 */
using DSkin.Controls;
using System;
using System.Drawing;
using System.Windows.Forms;

namespace GarlaZa.Reference
{
    /// <summary>
    /// 新增班组: refuses empty required fields and an Id that already exists, then saves through
    /// WorkTeamManager.Insert.
    /// </summary>
    public class TeamInsertForm : BaseForm
    {
        private DSkinTextBox dTextBoxId;
        private DSkinTextBox dTextBoxName;
        private DSkinTextBox dTextBoxMember;
        private DSkinTextBox dTextBoxDuration;
        private DSkinTextBox dTextBoxRemarks;

        public TeamInsertForm()
        {
            InitializeComponent();
        }

        private void TeamInsertForm_Load(object sender, EventArgs e)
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
            // All fields except the remarks must be filled in.
            if (string.IsNullOrEmpty(this.dTextBoxId.Text) || string.IsNullOrEmpty(this.dTextBoxName.Text)
                || string.IsNullOrEmpty(this.dTextBoxMember.Text) || string.IsNullOrEmpty(this.dTextBoxDuration.Text))
            {
                MessageBoxTips.Show("请正确填写班组信息！", "消 息", MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
                return;
            }

            // The object is built before the duplicate check because that check reads info.Id.
            WorkTeamInfo info = new WorkTeamInfo()
            {
                Id = this.dTextBoxId.Text,
                Name = this.dTextBoxName.Text,
                Member = this.dTextBoxMember.Text,
                Duration = this.dTextBoxDuration.Text,
                Remarks = this.dTextBoxRemarks.Text
            };

            // The check for an existing Id runs before Insert, so a repeated Id is stopped with a
            // message instead of being inserted again.
            if (WorkTeamManager.SelectDataById(info.Id) != null)
            {
                MessageBoxTips.Show("代码:" + info.Id + "的班组信息已经存在！", "消 息", MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
                return;
            }

            if (WorkTeamManager.Insert(info))
            {
                MessageBoxTips.Show("添加成功！", "消 息", MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
            }
            else
            {
                // A failed save keeps the dialog open with what was typed.
                MessageBoxTips.Show("添加失败！", "消 息", MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
                return;
            }
            // Reached only after Insert succeeds; setting DialogResult closes a dialog shown with
            // ShowDialog.
            this.DialogResult = DialogResult.OK;
        }

        private void DButtonCancel_Click(object sender, EventArgs e)
        {
            // Closes the dialog without saving anything.
            this.DialogResult = DialogResult.Cancel;
        }

        /// <summary>
        /// The layout is the same as ProductModifyForm's: five DialogLayout rows 50 units apart,
        /// starting at top 18, and two bottom buttons.
        /// </summary>
        private void InitializeComponent()
        {
            this.SuspendLayout();
            this.dTextBoxId = DialogLayout.AddField(this, "班组代码：", 18);
            this.dTextBoxName = DialogLayout.AddField(this, "班组名称：", 68);
            this.dTextBoxMember = DialogLayout.AddField(this, "班组成员：", 118);
            this.dTextBoxDuration = DialogLayout.AddField(this, "班组时长：", 168);
            this.dTextBoxRemarks = DialogLayout.AddField(this, "备注：", 218);
            DialogLayout.AddButton(this, "保存", 190, this.DButtonSave_Click);
            DialogLayout.AddButton(this, "取消", 303, this.DButtonCancel_Click);
            this.ClientSize = new Size(425, 330);
            this.FormBorderStyle = FormBorderStyle.FixedDialog;
            this.MinimizeBox = false;
            this.ShowInTaskbar = false;
            this.Text = "新增班组";
            this.Load += new EventHandler(this.TeamInsertForm_Load);
            this.ResumeLayout(false);
        }
    }
}
