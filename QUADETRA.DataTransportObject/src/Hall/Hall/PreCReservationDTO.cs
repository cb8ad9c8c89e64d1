using System.Runtime.Serialization;

namespace LorveZo.DataTransportObject.Hall.Hall
{
    /// <summary>
    /// 预定单信息
    /// </summary>
    [DataContract]
    public class PreCReservationDTO
    {
        /// <summary>
        /// 预定编号
        /// </summary>
        [DataMember(Name = "id")]
        public string Id { get; set; }

        /// <summary>
        /// 到店时间
        /// </summary>
        [DataMember(Name = "ontime")]
        public string Ontime { get; set; }

        /// <summary>
        /// 预定人
        /// </summary>
        [DataMember(Name = "name")]
        public string Name { get; set; }

        /// <summary>
        /// 联系电话
        /// </summary>
        [DataMember(Name = "mobile")]
        public string Mobile { get; set; }

        /// <summary>
        /// 用途
        /// </summary>
        [DataMember(Name = "use")]
        public string Use { get; set; }

        /// <summary>
        /// 人数
        /// </summary>
        [DataMember(Name = "number")]
        public string Number { get; set; }

        /// <summary>
        /// 订金
        /// </summary>
        [DataMember(Name = "earnest")]
        public string Earnest { get; set; }
    }
}
