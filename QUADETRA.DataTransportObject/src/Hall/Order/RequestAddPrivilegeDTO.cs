namespace LorveZo.DataTransportObject.Hall.Order
{
    /// <summary>
    /// 下单 菜单折扣增加参数数据传输对象
    /// </summary>
    public class RequestAddPrivilegeDTO
    {
        /// <summary>
        /// 菜单IDS
        /// </summary>
        [SerializerJosn("ids", true)]
        public string Ids
        {
            // Uses the same single ids string as the check request, so one joined value can serve
            // both calls.
            get;
            set;
        }
    }
}
