namespace LorveZo.DataTransportObject.PredetermineModel {
    /// <summary>
    /// Query for booking records. Active, PageID and Limit are ints, so an unset value is 0. The
    /// dates stay as strings and are not parsed here.
    /// </summary>
    public class RequestPredetermineRecordDTO
    {
        /// <summary>
        /// 查询前小时数
        /// </summary>
        [SerializerJosn("active", true)]
        public int Active { get; set; }
        /// <summary>
        /// 开始日期
        /// </summary>
        [SerializerJosn("s_time", true)]
        public string StartDate { get; set; }
        /// <summary>
        ///  结束日期
        /// </summary>
        [SerializerJosn("e_time", true)]
        public string EndDate { get; set; }
        /// <summary>
        ///  关键字
        /// </summary>
        [SerializerJosn("keyword", true)]
        public string Keyword { get; set; }
        /// <summary>
        ///  页数
        /// </summary>
        [SerializerJosn("page", true)]
        public int PageID { get; set; }
        /// <summary>
        /// 每页记录数
        /// </summary>
        [SerializerJosn("limit", true)]
        public int Limit { get; set; }
    }
}
