using System.ComponentModel;

namespace GarlaZa.Reference
{
    /// <summary>
    /// 用户权限
    /// </summary>
    public enum Authority
    {
        /// <summary>
        /// 无权限
        /// </summary>
        [Description("无权限")]
        None = 0,
        /// <summary>
        /// 操作员
        /// </summary>
        [Description("操作员")]
        Operator = 1,
        /// <summary>
        /// 普通管理员
        /// </summary>
        [Description("普通管理员")]
        Admin = 2,
        /// <summary>
        /// 高级管理员
        /// </summary>
        [Description("高级管理员")]
        ProAdmin = 3,
        /// <summary>
        /// 超级管理员
        /// </summary>
        [Description("超级管理员")]
        SuperAdmin = 4,
    }
}
