namespace LorveZo.SqlServiceHelper.Model
{
    /// <summary>
    /// Custom pay type. IsActive is an int flag rather than a bool.
    /// </summary>
    public class PayTypeModel
    {
        /// <summary>
        /// 支付方式名称
        /// </summary>
        public string PayTypeName { get; set; }

        /// <summary>
        /// 主键
        /// </summary>
        public int CustomPayTypeId { get; set; }

        /// <summary>
        /// 别名
        /// </summary>
        public string PayTypeAlias { get; set; }

        /// <summary>
        /// 当前状态
        /// </summary>
        public int IsActive { get; set; }
    }
}
