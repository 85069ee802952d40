/*
 * Static permission gates over UserHelper.CurUser. Each UserLevelIs method returns true at once
 * when the current authority is high enough. Otherwise it shows LoginForm and, if that returns OK,
 * checks CurUser again, logging the login and showing a message when the level is still too low.
 * The levels nest: Operator accepts Operator, Admin and SuperAdmin; Admin accepts Admin and
 * SuperAdmin; SuperAdmin accepts only itself. UserExit drops the authority to None, so the next
 * gate asks for a login.
 */
using System.Windows.Forms;
using HandyFrame;

namespace GarlaZa.Reference
{
    /// <summary>
    /// 类库内的用户管理类
    /// </summary>
    public class UserManager
    {
        /// <summary>
        /// Name handed to every LoginForm. It keeps this default until GetUser replaces it.
        /// </summary>
        private static string appName = "ICRSystem";

        /// <summary>
        /// 初始化数据，加载User.dat中的用户名和密码
        /// </summary>
        /// <param name="name"></param>
        public static void GetUser(string name)
        {
            // IniUser runs first so that on a first start the default account is written before
            // GetUser loads the file. GetUser also makes sure the cipher used by later saves
            // exists.
            appName = name;
            UserHelper.IniUser();
            UserHelper.GetUser();
        }

        /// <summary>
        /// 判断是否为超级管理者权限
        /// </summary>
        /// <returns></returns>
        public static bool UserLevelIsSuperAdmin()
        {
            bool permitted = false;
            if (UserHelper.CurUser.userAuthority == Authority.SuperAdmin)
            {
                permitted = true;
            }
            else
            {
                // Cancelling the login leaves permitted false and shows no message.
                var login = new LoginForm(appName);
                if (login.ShowDialog() == DialogResult.OK)
                {
                    DebugHelper.WriteLine("用户登录：" + UserHelper.CurUser.userID);
                    // CurUser is read again after the dialog, so the result depends on whoever is
                    // current once it closes.
                    if (UserHelper.CurUser.userAuthority == Authority.SuperAdmin)
                    {
                        permitted = true;
                    }
                    else
                    {
                        // The same text is shown to the user and written to the debug log.
                        MessageBox.Show("用户：" + UserHelper.CurUser.userID + "权限不足");
                        DebugHelper.WriteLine("用户：" + UserHelper.CurUser.userID + "权限不足");
                        permitted = false;
                    }
                }
            }
            return permitted;
        }

        /// <summary>
        /// 判断是否为管理者权限，或者超级管理者权限
        /// </summary>
        /// <returns></returns>
        public static bool UserLevelIsAdmin()
        {
            bool permitted = false;
            // Admin passes as well as SuperAdmin. Any other level falls through to the login
            // prompt.
            if (UserHelper.CurUser.userAuthority == Authority.Admin 
                || UserHelper.CurUser.userAuthority == Authority.SuperAdmin)
            {
                permitted = true;
            }
            else
            {
                var login = new LoginForm(appName);
                if (login.ShowDialog() == DialogResult.OK)
                {
                    DebugHelper.WriteLine("用户登录：" + UserHelper.CurUser.userID);
                    if (UserHelper.CurUser.userAuthority == Authority.Admin 
                        || UserHelper.CurUser.userAuthority == Authority.SuperAdmin)
                    {
                        permitted = true;
                    }
                    else
                    {
                        MessageBox.Show("用户：" + UserHelper.CurUser.userID + "权限不足");
                        DebugHelper.WriteLine("用户：" + UserHelper.CurUser.userID + "权限不足");
                        permitted = false;
                    }
                }
            }
            return permitted;
        }

        /// <summary>
        /// 判断是否为操作员、管理者、超级管理者权限
        /// </summary>
        /// <returns></returns>
        public static bool UserLevelIsOperator()
        {
            bool permitted = false;
            // Any authority other than these three, such as None after UserExit, leads to the
            // login prompt.
            if (UserHelper.CurUser.userAuthority == Authority.Operator 
                || UserHelper.CurUser.userAuthority == Authority.Admin 
                || UserHelper.CurUser.userAuthority == Authority.SuperAdmin)
            {
                permitted = true;
            }
            else
            {
                var login = new LoginForm(appName);
                if (login.ShowDialog() == DialogResult.OK)
                {
                    DebugHelper.WriteLine("用户登录：" + UserHelper.CurUser.userID);
                    if (UserHelper.CurUser.userAuthority == Authority.Operator 
                        || UserHelper.CurUser.userAuthority == Authority.Admin 
                        || UserHelper.CurUser.userAuthority == Authority.SuperAdmin)
                    {
                        permitted = true;
                    }
                    else
                    {
                        MessageBox.Show("用户：" + UserHelper.CurUser.userID + "权限不足");
                        DebugHelper.WriteLine("用户：" + UserHelper.CurUser.userID + "权限不足");
                        permitted = false;
                    }
                }
            }
            return permitted;
        }

        /// <summary>
        /// 进入用户管理界面
        /// </summary>
        public static void UserManagment()
        {
            // Only SuperAdmin reaches UserManageForm. A cancelled or too-low login returns
            // silently, without the message the UserLevelIs methods show.
            if (UserHelper.CurUser.userAuthority == Authority.SuperAdmin)
            {
                var frm = new UserManageForm(true, true);
                frm.ShowDialog();
            }
            else
            {
                var login = new LoginForm(appName);
                if (login.ShowDialog() == DialogResult.OK)
                {
                    if (UserHelper.CurUser.userAuthority == Authority.SuperAdmin)
                    {
                        var frm = new UserManageForm(true, true);
                        frm.ShowDialog();
                    }
                }
            }
        }

        /// <summary>
        /// 退出登录，权限更改为无权限
        /// </summary>
        public static void UserExit()
        {
            // Only the authority is reset. userID and userPwd stay in CurUser until the next
            // successful CheckUser.
            UserHelper.CurUser.userAuthority = Authority.None;
        }
    }
}
