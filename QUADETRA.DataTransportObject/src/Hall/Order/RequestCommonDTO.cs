namespace LorveZo.DataTransportObject.Hall.Order
{
    /// <summary>
    /// 通用传递参数数据对象传输对象
    /// </summary>
    public class RequestCommonDTO
    {
        /// <summary>
        /// 通用数据
        /// </summary>
        public dynamic Data { get; set; }
    }
}
