/*
 * Edits an existing account's password and authority in a dialog. The constructor fills the
 * authority combo with Authority descriptions in declaration order and loads the given user. Save
 * checks the fields, passes them to UserHelper.AlterUser and returns OK, while Cancel returns
 * Cancel. The combo index is treated as the Authority value in both directions.
 */
using DSkin.Forms;
using HandyFrame;
using System;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;

namespace GarlaZa.Reference
{
    public partial class UserModifyForm : BaseForm
    {
        public UserModifyForm(UserModel info )
        {
            InitializeComponent();
            this.dComboBoxAuthority.Items.Clear();
            this.dComboBoxAuthority.DataSource = Enum
            .GetValues(typeof(Authority))
            .OfType<Enum>()
            .Select(x => x.GetDescription())
            .ToArray();

            if (this.dComboBoxAuthority.Items.Count > 0)
            {
                this.dComboBoxAuthority.SelectedIndex = 0;
            }
            // The user name box is disabled in the designer, so the name shown here is also the
            // name that gets saved.
            this.dTextBoxUserName.Text = info.userID;
            this.dTextBoxPassword.Text = info.userPwd;
            this.dTextBoxConfirmPwd.Text = info.userPwd;
            // The index equals the enum value only because Authority members run 0 to 4 in
            // declaration order; for example, Admin (2) selects the third entry.
            this.dComboBoxAuthority.SelectedIndex = (int)info.userAuthority;
        }

        private void UserModifyForm_Load(object sender, EventArgs e)
        {
            if (Owner != null)
            {
                // FromArgb(255, color) keeps the owner's RGB but forces full opacity.
                BackColor = Color.FromArgb(255, Owner.BackColor);
                BackgroundImage = Owner.BackgroundImage;
            }
            else
            {
                BackColor = Color.FromArgb(48, 166, 106);
            }
        }
        
        private void DButtonSave_Click(object sender, EventArgs e)
        {
            if (string.IsNullOrEmpty(dTextBoxUserName.Text) ||
                string.IsNullOrEmpty(dTextBoxPassword.Text) ||
                string.IsNullOrEmpty(dTextBoxConfirmPwd.Text))
            {
                MessageBoxTips.Show("请正确填写用户信息！", "消 息", MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
                return;
            }

            if (dTextBoxPassword.Text != dTextBoxConfirmPwd.Text)
            {
                MessageBoxTips.Show("两次密码不一致，请确认！", "消 息", MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
                return;
            }


            // A name or password that contains either UserHelper separator character is rejected
            // before saving.
            if (dTextBoxUserName.Text.Contains(UserHelper.userSpliter.ToString()) || dTextBoxUserName.Text.Contains(UserHelper.itemSpliter.ToString()) ||
            dTextBoxPassword.Text.Contains(UserHelper.userSpliter.ToString()) || dTextBoxPassword.Text.Contains(UserHelper.itemSpliter.ToString()))
            {
                MessageBoxTips.Show("用户名和密码不能有特殊字符#和^", "消 息", MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
                return;
            }
            // The name is passed as both the identifying and the new name. The index is parsed
            // back, so index 3 gives the string "3" and then Authority.ProAdmin.
            UserHelper.AlterUser(dTextBoxUserName.Text, dTextBoxUserName.Text, dTextBoxPassword.Text,
                (Authority)Enum.Parse(typeof(Authority),this.dComboBoxAuthority.SelectedIndex.ToString()));

            // Setting DialogResult closes the modal dialog with this result.
            DialogResult = DialogResult.OK;
        }

        private void DButtonCancel_Click(object sender, EventArgs e)
        {
            DialogResult = DialogResult.Cancel;
        }
        
    }
}
