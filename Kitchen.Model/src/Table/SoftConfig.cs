namespace Kitchen.Model.Table
{
    /// <summary>
    /// 软件配置下载
    /// </summary>
    public class SoftConfig
    {
        /// <summary>
        /// 切菜间隔时间
        /// </summary>
        public string time_interval { get; set; }
        /// <summary>
        /// 超时时间
        /// </summary>
        public string time_total { get; set; }
        /// <summary>
        /// 报警时间
        /// </summary>
        public string time_alter { get; set; }
        /// <summary>
        /// 桌台订单超时报警时间
        /// </summary>
        public string time_alter_seat_order { get; set; }

    }
}
