namespace LorveZo.DataTransportObject.Hall
{
    /// <summary>
    /// 换台接口
    /// </summary>
    public class RequestChangeDeskDTO
    {
        /// <summary>
        /// 主桌台
        /// </summary>
        [SerializerJosn("from_seat_id", true)]
        public string FromSeatId { get; set; }

        /// <summary>
        /// 次桌台
        /// </summary>
        [SerializerJosn("to_seat_id", true)]
        public string ToSeatId { get; set; }

        /// <summary>
        /// 操作人员编号
        /// </summary>
        [SerializerJosn("staff_id", true)]
        public int StaffId { get; set; }
    }
}
