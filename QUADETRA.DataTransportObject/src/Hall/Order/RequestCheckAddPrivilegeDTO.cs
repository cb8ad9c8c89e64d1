namespace LorveZo.DataTransportObject.Hall.Order
{
    /// <summary>
    /// 下单 菜单折扣增加检测服务器参数数据传输对象
    /// </summary>
    public class RequestCheckAddPrivilegeDTO
    {
        /// <summary>
        /// 菜单IDS
        /// </summary>
        [SerializerJosn("ids", true)]
        public string Ids
        {
            // All the menu ids travel in one string under the key ids, so the caller joins them
            // before sending.
            get;
            set;
        }
    }
}
