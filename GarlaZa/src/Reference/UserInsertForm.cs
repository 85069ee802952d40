/*
 * Dialog that collects a user name, password, confirmation and authority, checks them, and stores
 * the new user through UserHelper.AddUser, which also rewrites User.dat. On success it sets
 * DialogResult.OK, which closes the modal dialog and tells the caller a user was added.
 */
using DSkin.Forms;
using HandyFrame;
using System;
using System.Linq;
using System.Windows.Forms;

namespace GarlaZa.Reference
{
    /// <summary>
    /// 增加及修改用户窗体
    /// </summary>
    public partial class UserInsertForm : BaseForm
    {
        public UserInsertForm()
        {
            InitializeComponent();
            //防止重复加载
            dComboBoxAuthority.Items.Clear();
            // The list shows each Authority's description in Enum.GetValues order. The save
            // handler turns the selected index back into an Authority by number, so index i
            // selects the value numbered i. This lines up only while the enum values run 0, 1, 2
            // in that order.
            dComboBoxAuthority.DataSource = Enum.GetValues(typeof(Authority)).OfType<Enum>().Select(x => x.GetDescription()).ToArray();
            if (this.dComboBoxAuthority.Items.Count > 0)
            {
                this.dComboBoxAuthority.SelectedIndex = 0;
            }
        }

        /// <summary>
        /// 窗体加载事件
        /// </summary>
        private void UserInsertForm_Load(object sender, EventArgs e)
        {
            //检测窗体是否有父窗体
            if (this.Owner != null)
            {
                // FromArgb(255, color) copies the owner's colour with full opacity.
                this.BackColor = System.Drawing.Color.FromArgb(255, this.Owner.BackColor);
                this.BackgroundImage = this.Owner.BackgroundImage;
            }
            else
            {
                this.BackColor = System.Drawing.Color.FromArgb(48, 166, 106);
            }
        }

        /// <summary>
        /// 此用户保存更新事件
        /// </summary>
        private void DButtonSave_Click(object sender, EventArgs e)
        {
            if (string.IsNullOrEmpty(this.dTextBoxUserName.Text) 
                || string.IsNullOrEmpty(this.dTextBoxPassword.Text) 
                || string.IsNullOrEmpty(this.dTextBoxConfirmPwd.Text))
            {
                MessageBoxTips.Show("请正确填写用户信息！", "消 息", MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
                return;
            }
            // This checks against the list in memory, so GetUser must already have loaded it.
            if (!UserHelper.CheckUserID(this.dTextBoxUserName.Text))
            {
                MessageBoxTips.Show("此用户名已经存在！", "消 息", MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
                return;
            }
            if (!this.dTextBoxPassword.Text.Equals(this.dTextBoxConfirmPwd.Text))
            {
                MessageBoxTips.Show("两次密码不一致，请确认！", "消 息", MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
                return;
            }
            // These checks keep records parseable. A password such as a#b would be saved as
            // x^a#b^1#, which GetUser splits into x^a and b^1. Neither has three items, so the
            // user would be lost.
            if (this.dTextBoxUserName.Text.Contains(UserHelper.userSpliter.ToString()) 
                || this.dTextBoxUserName.Text.Contains(UserHelper.itemSpliter.ToString())
                || this.dTextBoxPassword.Text.Contains(UserHelper.userSpliter.ToString()) 
                || this.dTextBoxPassword.Text.Contains(UserHelper.itemSpliter.ToString()))
            {
                MessageBoxTips.Show("用户名和密码不能有特殊字符#和^", "消 息", MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
                return;
            }

            UserHelper.AddUser(this.dTextBoxUserName.Text, this.dTextBoxPassword.Text, 
                (Authority)Enum.Parse(typeof(Authority), this.dComboBoxAuthority.SelectedIndex.ToString()));
            this.DialogResult = DialogResult.OK;
            return;
        }

        /// <summary>
        /// 取消按钮
        /// </summary>
        private void DButtonCancel_Click(object sender, EventArgs e)
        {
            this.DialogResult = DialogResult.Cancel;//设置返回值，方便父窗体的判断
        }
    }
}
