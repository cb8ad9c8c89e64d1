using System;

namespace LorveZo.SqlServiceHelper.Model
{
    /// <summary>
    /// Audit row for a permission check. The underscore property names are kept as they are, since
    /// other code may map them by name.
    /// </summary>
    public class PermissionValidateLog
    {
        /// <summary>
        /// 主键
        /// </summary>
        public int Id { get; set; }

        /// <summary>
        /// 操作类型
        /// </summary>
        public int Operation_Type { get; set; }

        /// <summary>
        /// 操作人
        /// </summary>
        public string Operation_User { get; set; }

        /// <summary>
        /// 操作人编号
        /// </summary>
        public int Operation_User_Id { get; set; }

        /// <summary>
        /// 被授权人
        /// </summary>
        public string Permission_User { get; set; }

        /// <summary>
        /// 被授权人编号
        /// </summary>
        public int Permission_User_Id { get; set; }

        /// <summary>
        /// 服务员编号
        /// </summary>
        public string Waiter_WorerNum { get; set; }

        /// <summary>
        /// 描述
        /// </summary>
        public string Description { get; set; }

        /// <summary>
        /// 操作时间
        /// </summary>
        public DateTime Oper_Time { get; set; }
    }
}
