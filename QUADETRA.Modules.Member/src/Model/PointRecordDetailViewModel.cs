namespace WpfClient.Modules.Member.Model
{
    /// <summary>
    /// 积分记录的一行
    /// </summary>
    public class PointRecordDetailViewModel
    {
        /// <summary>
        /// 类型：赠送 / 扣除
        /// </summary>
        public string PointType { get; set; }

        /// <summary>
        /// 积分数
        /// </summary>
        public decimal PointCount { get; set; }

        /// <summary>
        /// 时间
        /// </summary>
        public string CreateTime { get; set; }

        /// <summary>
        /// 操作员
        /// </summary>
        public string OperatorName { get; set; }

        /// <summary>
        /// 变动值
        /// </summary>
        public decimal Value { get; set; }

        /// <summary>
        /// 可用积分
        /// </summary>
        public decimal AvailablePoint { get; set; }

        /// <summary>
        /// 备注
        /// </summary>
        public string Mark { get; set; }
    }
}
