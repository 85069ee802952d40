/*
 * Drives the log-in dialog and the user management screen through their real forms. Each test
 * first resets the user store with FreshUsers. It then registers Ui.WhenShown handlers before the
 * call that opens a modal form, because that call blocks until the form closes, and the handlers
 * run from a timer inside its modal loop. Handlers for dialogs opened from inside a form are
 * registered in the outer handler, just before the click that opens them.
 */
using DSkin.Controls;
using GarlaZa.Reference;
using System;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using Xunit;

namespace GarlaZa.Tests
{
    /// <summary>
    /// Job 1 (users and log-in) and job 2 (the user management screen), through the real forms.
    /// </summary>
    public class UserTests
    {
        /// <summary>
        /// User.dat in the application folder is where the user store is saved and reloaded, as the
        /// existence check and the final reload show.
        /// </summary>
        private static readonly string userFile = Path.Combine(Application.StartupPath, "User.dat");

        /// <summary>
        /// Deletes the saved users and clears the in-memory list. GetUser then rebuilds the store
        /// with the default Super account, as the first test checks, and UserExit leaves no one
        /// logged in.
        /// </summary>
        private static void FreshUsers()
        {
            File.Delete(userFile);
            UserHelper.userList.Clear();
            UserManager.GetUser("包装线");
            UserManager.UserExit();
        }

        /// <summary>
        /// Logs in through the dialog; a refusal's message box is answered and reported.
        /// </summary>
        private static void LogIn(LoginForm login, string name, string password, Action<string> refused = null)
        {
            Ui.Field<TextBox>(login, "dSkTextBoxUserName").Text = name;
            Ui.Field<TextBox>(login, "dSkTextBoxPassword").Text = password;
            // The refusal box is watched for before the click, because the click opens it modally
            // and does not return until it is answered.
            if (refused != null)
                Ui.WhenShown<MessageBoxForm>(box => { refused(Ui.Find<Label>(box).Text); box.AcceptButton.PerformClick(); });
            // The login button is found by its own caption, read from the private field, so the
            // caption is not written out here.
            Ui.Click(login, Ui.Field<Button>(login, "dButtonLogin").Text);
        }

        [Fact]
        public void LogInRefusesAWrongPasswordThenAcceptsTheDefaultUser()
        {
            FreshUsers();
            Assert.True(File.Exists(userFile));
            Assert.Equal(Authority.SuperAdmin, UserHelper.GetUserModel("Super").userAuthority);

            string title = null, message = null;
            bool stayedOpen = false;
            // UserLevelIsAdmin below opens this dialog because no one is logged in. The handler
            // tries a wrong password, checks that the dialog stayed open, and then logs in.
            Ui.WhenShown<LoginForm>(login =>
            {
                title = Ui.Field<Label>(login, "dSkLabelTitle").Text;
                LogIn(login, "Super", "wrong", text => message = text);
                stayedOpen = login.Visible && login.DialogResult == DialogResult.None;
                LogIn(login, "Super", "super");
            });
            Assert.True(UserManager.UserLevelIsAdmin());
            // The title is the text that FreshUsers passed to GetUser.
            Assert.Equal("包装线", title);
            Assert.Equal("用户名或密码错误！", message);
            Assert.True(stayedOpen);
            // A super admin also passes the admin and operator checks.
            Assert.True(UserManager.UserLevelIsSuperAdmin());
            Assert.True(UserManager.UserLevelIsOperator());
            UserManager.UserExit();
            Assert.Equal(Authority.None, UserHelper.CurUser.userAuthority);
        }

        [Fact]
        public void TooLowARightIsRefusedAfterLogIn()
        {
            FreshUsers();
            UserHelper.AddUser("op", "1", Authority.Operator);
            Ui.WhenShown<LoginForm>(login =>
            {
                // After the operator logs in, the admin check shows a form with no caption, and
                // this handler presses its first button.
                Ui.WhenShown<Form>(box => Ui.Find<Button>(box).PerformClick(), f => f.Text == "" && !(f is LoginForm));
                LogIn(login, "op", "1");
            });
            Assert.False(UserManager.UserLevelIsAdmin());
            // The operator is still logged in, so this check passes without showing the dialog.
            Assert.True(UserManager.UserLevelIsOperator());

            UserManager.UserExit();
            // After logging out, the operator check opens the dialog again; closing it without
            // logging in makes the check fail.
            Ui.WhenShown<LoginForm>(login => login.Close());
            Assert.False(UserManager.UserLevelIsOperator());
        }

        [Fact]
        public void ManagementScreenAddsEditsAndDeletesUsers()
        {
            FreshUsers();
            string[] listed = null, afterAdd = null, refusals = new string[2];
            string shownPassword = null;
            Ui.WhenShown<LoginForm>(login => LogIn(login, "Super", "super"));
            Ui.WhenShown<UserManageForm>(screen =>
            {
                var grid = Ui.Find<DSkinGridList>(screen);
                // Column 0 is the user name, column 2 the role text, and column 1 shows the
                // password masked.
                listed = grid.Rows.Select(r => r.Cells[0].Text + "/" + r.Cells[2].Text).ToArray();
                shownPassword = grid.Rows[0].Cells[1].Text;

                // The insert dialog stays open after each refusal, so the same dialog is filled
                // three times: a duplicate name, a name containing ^, and finally lisi with role
                // index 1.
                Ui.WhenShown<UserInsertForm>(insert =>
                {
                    Ui.Field<TextBox>(insert, "dTextBoxUserName").Text = "Super";
                    Ui.Field<TextBox>(insert, "dTextBoxPassword").Text = "p1";
                    Ui.Field<TextBox>(insert, "dTextBoxConfirmPwd").Text = "p1";
                    Ui.WhenShown<MessageBoxForm>(box => { refusals[0] = Ui.Find<Label>(box).Text; box.AcceptButton.PerformClick(); });
                    Ui.Click(insert, "保存");
                    Ui.Field<TextBox>(insert, "dTextBoxUserName").Text = "li^si";
                    Ui.WhenShown<MessageBoxForm>(box => { refusals[1] = Ui.Find<Label>(box).Text; box.AcceptButton.PerformClick(); });
                    Ui.Click(insert, "保存");
                    Ui.Field<TextBox>(insert, "dTextBoxUserName").Text = "lisi";
                    Ui.Field<ComboBox>(insert, "dComboBoxAuthority").SelectedIndex = 1;
                    Ui.Click(insert, "保存");
                });
                Ui.Click(screen, "新增");
                afterAdd = grid.Rows.Select(r => r.Cells[0].Text + "/" + r.Cells[2].Text).ToArray();

                Ui.WhenShown<UserModifyForm>(modify =>
                {
                    Assert.False(Ui.Field<TextBox>(modify, "dTextBoxUserName").Enabled);
                    Ui.Field<TextBox>(modify, "dTextBoxPassword").Text = "p2";
                    Ui.Field<TextBox>(modify, "dTextBoxConfirmPwd").Text = "p2";
                    Ui.Field<ComboBox>(modify, "dComboBoxAuthority").SelectedIndex = 2;
                    Ui.Click(modify, "保存");
                });
                // Labels have no PerformClick, so Ui.Mouse raises OnMouseClick. The labels in the
                // grid's second child act on lisi, as the check after the edit shows.
                Ui.Mouse(Ui.Find<Label>(grid.Controls[1], b => b.Text == "编辑"), "MouseClick");
                // Role index 2 is saved as Admin, together with the new password.
                Assert.Equal("Admin:p2", UserHelper.GetUserModel("lisi").userAuthority + ":" + UserHelper.GetUserModel("lisi").userPwd);

                // The first delete is declined and leaves two rows; the second is confirmed and
                // removes lisi.
                Ui.WhenShown<MessageBoxForm>(box => Ui.Click(box, "否"));
                Ui.Mouse(Ui.Find<Label>(grid.Controls[1], b => b.Text == "删除"), "MouseClick");
                Assert.Equal(2, grid.Rows.Count);
                Ui.WhenShown<MessageBoxForm>(box => Ui.Click(box, "是"));
                Ui.Mouse(Ui.Find<Label>(grid.Controls[1], b => b.Text == "删除"), "MouseClick");
                Assert.Equal(1, grid.Rows.Count);
                // Closing the screen lets UserManagment return.
                screen.Close();
            });
            UserManager.UserManagment();

            Assert.Equal(new[] { "Super/超级管理员" }, listed);
            Assert.Equal("******", shownPassword);
            Assert.Equal(new[] { "Super/超级管理员", "lisi/操作员" }, afterAdd);
            Assert.Equal(new[] { "此用户名已经存在！", "用户名和密码不能有特殊字符#和^" }, refusals);
            // Reloading from the file shows that the deletion was saved.
            UserHelper.GetUser();
            Assert.Null(UserHelper.GetUserModel("lisi"));
        }
    }
}
