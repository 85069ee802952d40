/*
 * Keeps the user accounts in the static userList and mirrors them to User.dat, beside the
 * executable, as one DES-encrypted line. GetUser rebuilds the list from the file, and CheckUser
 * copies a matching entry into CurUser. AddUser, AlterUser and DeleteUser change the list and then
 * rewrite the whole file through WriteUserInfo. WriteUserInfo uses myDes, which only GetUser
 * creates, or IniUser when the file is missing, so one of them must run before any change is
 * saved.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Windows.Forms;

namespace GarlaZa.Reference
{
    /// <summary>
    /// 操作User.dat文件类
    /// </summary>
	public class UserHelper
	{
		private static UserDES myDes = null;
		private static readonly string userFile = Application.StartupPath + "\\User.dat";
		public static UserModel CurUser = new UserModel();
		public static List<UserModel> userList = new List<UserModel>();
		public const char userSpliter = '#';
		public const char itemSpliter = '^';
		public const string desKey = "smart123";//DES加密密钥，必须为8位

        /// <summary>
        /// 初始化用户列表(用户文件不存在时默认创建超级管理者和密码)
        /// </summary>
        public static void IniUser()//初始化用户，用户文件不存在时创建默认用户
		{
			if (!File.Exists(userFile))//文件不存在，以下为初始用户，密码DES加密后传入文本。
			{
				myDes = new UserDES(desKey);
                AddUser("Super", "super", Authority.SuperAdmin);
            }
		}

        /// <summary>
        /// 从User.dat文件中读出用户列表和相应权限(读取所有的用户信息)
        /// </summary>
        public static void GetUser()
		{
			if (myDes == null)
			{
				myDes = new UserDES(desKey);
			}
			// The list is cleared before the file check, so a missing file leaves it empty instead
			// of keeping earlier entries.
			userList.Clear();
			if (!File.Exists(userFile))
			{
				return;
			}
			StreamReader sr = new StreamReader(userFile);
			// Only the first line is read, since WriteUserInfo puts all users on one line.
			string users = myDes.Decrypt(sr.ReadLine());//解密用户信息
			sr.Close();
			// The '#' written after each user leaves an empty last block, which splits into one
			// item and is skipped.
			string[] blocks = users.Split(userSpliter);//根据#号把用户名及密码与权限分割成一个用户块
			for (int i = 0; i < blocks.Length; i++)
			{
				try
				{
				   string[] items = blocks[i].Split(itemSpliter);//根据 ^ 分割用户名、密码、权限
					// Blocks without exactly three items are ignored. A non-numeric authority
					// makes Convert.ToInt32 throw, and the catch below then skips just that block.
					if (items.Length == 3)
					{
						UserModel user = new UserModel
						{
							userID = items[0],
							userPwd = items[1],
							userAuthority = (Authority)Convert.ToInt32(items[2])
						};
						userList.Add(user);
					}
				}
				catch (Exception)
				{

				}
			}
		}

        /// <summary>
        /// 检查用户登录信息
        /// </summary>
        /// <param name="thisUserID"></param>
        /// <param name="thisUserPwd"></param>
        /// <returns></returns>
		public static bool CheckUser(string thisUserID, string thisUserPwd)//核对登录用户名和密码
		{
			// The comparison is exact and case-sensitive. The first match is copied field by field
			// into the existing CurUser object, and when nothing matches CurUser keeps its
			// previous values.
			for (int i = 0; i < userList.Count; i++)
			{
				if (thisUserID == userList[i].userID && thisUserPwd == userList[i].userPwd)
				{
					CurUser.userID = userList[i].userID;
					CurUser.userPwd = userList[i].userPwd;
					CurUser.userAuthority = userList[i].userAuthority;
					return true;
				}
			}
			return false;
		}

        /// <summary>
        /// 将用户信息写入到本地配置文件
        /// </summary>
		public static void WriteUserInfo()//写用户信息到User.dat文件。
		{
			string users = "";
			for (int i = 0; i < userList.Count; i++)
			{
				// Example: users Super/super and Op/123 give "Super^super^<n>#Op^123^<m>#", where
				// n and m are their authorities as integers.
				users = users + userList[i].userID + itemSpliter + userList[i].userPwd + itemSpliter + ((int)userList[i].userAuthority) + userSpliter;
			}
			// StreamWriter on a path overwrites the file, so each save replaces all stored users.
			StreamWriter sw = new StreamWriter(userFile);
			sw.WriteLine(myDes.Encrypt(users));//存储加密后的用户信息
			sw.Close();
		}

        /// <summary>
        /// 检查此用户名在本地文件中是否存在
        /// </summary>
        /// <param name="thisUserID"></param>
        /// <returns>true：用户名可用  false：此用户名已经重复</returns>
        public static bool CheckUserID(string thisUserID)//检查此用户名是否存在，返回true用户可用，false用户重复。
		{
			for (int i = 0; i < userList.Count; i++)
			{
				if (thisUserID == userList[i].userID)
				{
					return false;
				}
			}
			return true;
		}

        /// <summary>
        /// 添加用户功能，将此用户的信息更新到配置文件中
        /// </summary>
        /// <param name="thisUserID">管理者账户</param>
        /// <param name="thisUserPwd">管理者密码</param>
        /// <param name="thisUserAuthority">管理者的权限</param>
		public static void AddUser(string thisUserID, string thisUserPwd, Authority thisUserAuthority)//增加用户
		{
			UserModel user = new UserModel
			{
				userID = thisUserID,
				userPwd = thisUserPwd,
				userAuthority = thisUserAuthority
			};
			userList.Add(user);
			WriteUserInfo();
		}

        /// <summary>
        /// 修改此用户的基本信息
        /// </summary>
        /// <param name="oldUserID">原用户名</param>
        /// <param name="thisUserID">修改后用户名</param>
        /// <param name="thisUserPwd">修改后密码</param>
        /// <param name="thisUserAuthority">修改后权限</param>
		public static void AlterUser(string oldUserID,string thisUserID, string thisUserPwd, Authority thisUserAuthority)//修改用户
		{
			UserModel user = new UserModel
			{
				userID = thisUserID,
				userPwd = thisUserPwd,
				userAuthority = thisUserAuthority
			};
			// Only the first entry with oldUserID is replaced. If none matches, the file is still
			// rewritten with the list unchanged.
			for (int i = 0; i < userList.Count; i++)
			{
				if (oldUserID == userList[i].userID)
				{
					userList[i] = user;
					break;
				}
			}
			WriteUserInfo();
		}

        /// <summary>
        /// 根据ID删除用户
        /// </summary>
        /// <param name="thisUserID"></param>
		public static void DeleteUser(string thisUserID)//删除用户
		{
			for (int i = 0; i < userList.Count; i++)
			{
				if (thisUserID == userList[i].userID)
				{
					userList.RemoveAt(i);
					break;
				}
			}
			WriteUserInfo();
		}
        
        /// <summary>
        /// 根据用户Name返回用户的实体对象
        /// </summary>
        /// <param name="thisUserID"></param>
        /// <returns></returns>
		public static UserModel GetUserModel(string thisUserID)
		{
			for (int i = 0; i < userList.Count; i++)
			{
				if (thisUserID == userList[i].userID)
				{
					// The list's own instance is returned, so changes to it alter userList but
					// reach the file only after WriteUserInfo.
					return userList[i];
				}
			}
			return null;
		}
	}
}
