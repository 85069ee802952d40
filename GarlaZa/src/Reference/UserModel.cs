namespace GarlaZa.Reference
{
    /// <summary>
    /// 用户实体类
    /// </summary>
    public class UserModel
    {
        /// <summary>
        /// 用户ID
        /// </summary>
        public string userID { get; set; }
        /// <summary>
        /// 用户密码
        /// </summary>
        public string userPwd { get; set; }
        /// <summary>
        /// 用户权限
        /// </summary>
        public Authority userAuthority { get; set; }
    }
}
