using System;

namespace LorveZo.SqlServiceHelper.Model
{
    /// <summary>
    /// 操作记录
    /// </summary>
    public class OperationlogModel
    {
        /// <summary>
        /// 编号
        /// </summary>
        public int Id { get; set; }

        /// <summary>
        /// Server-side id, kept separate from the local Id.
        /// </summary>
        public int ServerId { get; set; }

        /// <summary>
        /// 类型
        /// </summary>
        public string Type { get; set; }

        /// <summary>
        /// 创建人
        /// </summary>
        public int Created { get; set; }

        /// <summary>
        /// 操作人
        /// </summary>
        public int OperatorId { get; set; }

        /// <summary>
        /// 内容
        /// </summary>
        public String Content { get; set; }

        /// <summary>
        /// 授权人
        /// </summary>
        public int AuthorizerId { get; set; }

        /// <summary>
        /// 来源
        /// </summary>
        public string ComeFrom { get; set; }

        /// <summary>
        /// 订单号
        /// </summary>
        public int OrderId { get; set; }

        /// <summary>
        /// 是否同步
        /// </summary>
        public bool IsSyn { get; set; }

        /// <summary>
        /// 用户编号
        /// </summary>
        public int MemberId { get; set; }

        /// <summary>
        /// 货品编号
        /// </summary>
        public int GoodsId { get; set; }
    }
}
