namespace LorveZo.DataTransportObject.Hall.Order
{
    /// <summary>
    /// 下单模块某结算页面界面加载接受数据数据传输对象
    /// </summary>
    public class RespondCommonDTO
    {
        /// <summary>
        /// 数据区1
        /// </summary>
        public dynamic Data { get; set; }

        /// <summary>
        /// 数据区2
        /// </summary>
        public dynamic Data2 { get; set; }

        /// <summary>
        /// 数据区3
        /// </summary>
        public dynamic Data3 { get; set; }

        /// <summary>
        /// 是否需要打印
        /// </summary>
        public bool isPrint { get; set; }

        /// <summary>
        /// 打印参数
        /// </summary>
        public object PrintOrder { get; set; }
    }
}
