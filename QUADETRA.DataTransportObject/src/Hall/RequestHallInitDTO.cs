namespace LorveZo.DataTransportObject.Hall
{
    /// <summary>
    /// 获取普通房间接口
    /// </summary>
    public class RequestHallInitDTO
    {
        /// <summary>
        /// 数据版本标识
        /// </summary>
        [SerializerJosn("version", true)]
        public string Version { get; set; }
    }
}
