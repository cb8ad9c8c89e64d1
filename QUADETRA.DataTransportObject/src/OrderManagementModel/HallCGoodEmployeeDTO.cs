using Newtonsoft.Json;
using System.Runtime.Serialization;

namespace LorveZo.DataTransportObject.OrderManagementModel
{
    /// <summary>
    /// 员工DTO
    /// </summary>
    [DataContract]
    public class HallCGoodEmployeeDTO
    {
        /// <summary>
        /// 员工ID
        /// </summary>
        [DataMember(Name = "id")]
        public string Id { get; set; }

        /// <summary>
        /// 员工名称
        /// </summary>
        [DataMember(Name = "name")]
        public string Name { get; set;}

        /// <summary>
        /// 员工编号
        /// </summary>
        [DataMember(Name = "worker_num")]
        public string WorkerNum { get; set; }
    }
}
