namespace LorveZo.DataTransportObject.Hall
{
    /// <summary>
    /// 查看普通包房、大厅餐桌信息接口、
    /// 餐位管理器-餐位查询接口
    /// (//桌台状态，0无状态,1开台,2点单,3买单,4清桌，5修改)
    /// </summary>
    public class RequestHallSeatDTO
    {
        /// <summary>
        /// 页数
        /// </summary>
        [SerializerJosn("page", true)]
        public string Page { get; set; }

        /// <summary>
        /// 分页行数，不传时默认为“10”
        /// </summary>
        [SerializerJosn("limit", true)]
        public string Limit { get; set; }

        /// <summary>
        /// 包房ID
        /// </summary>
        [SerializerJosn("room_id",true)]
        public string RoomId { get; set; }

        /// <summary>
        /// 桌台最大容纳人数
        /// </summary>
        [SerializerJosn("maximum",true)]
        public string Maximum { get; set; }

        /// <summary>
        /// 桌台状态【0=>无, 1=>开台，2=>点单,3=>买单】
        /// </summary>
        [SerializerJosn("active", true)]
        public string Active { get; set; }

        /// <summary>
        /// 桌位ID
        /// </summary>
        [SerializerJosn("seat_id", true)]
        public string SeatId { get; set; }
    }
}
