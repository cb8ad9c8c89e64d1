/*
 * Reply when a seat is picked: an "info" object with the guest count, waiter number, waiter name
 * and remark. Its fields mirror RequestSeatInfoDTO, except that the guest count key here is
 * persons.
 */
using System.Runtime.Serialization;

namespace LorveZo.DataTransportObject.Hall.Order
{
    /// <summary>
    /// 下单模块点击座位获取信息接受数据传输对象
    /// </summary>
    [DataContract]
    public class RespondSeatInfoDTO
    {
        /// <summary>
        /// 座位信息
        /// </summary>
        [DataMember(Name = "info")]
        public OrderSeatInfoDTO OrderSeatInfoDTO
        {
            // This stays null if "info" is absent, since no constructor creates it.
            get;
            set;
        }
    }

    /// <summary>
    /// 预定座位信息
    /// </summary>
    [DataContract]
    public class OrderSeatInfoDTO
    {
        /// <summary>
        /// 人数
        /// </summary>
        [DataMember(Name = "persons")]
        public string Persons
        {
            get;
            set;
        }

        /// <summary>
        /// 工号
        /// </summary>
        [DataMember(Name = "worker_num")]
        public string WorkerNum
        {
            get;
            set;
        }
        /// <summary>
        /// 服务员姓名
        /// </summary>
        [DataMember(Name = "employee_name")]
        public string EmployeeName
        {
            // EmployeeName comes only in the reply; the request sends just the waiter number.
            get;
            set;
        }

        /// <summary>
        /// 备注
        /// </summary>
        [DataMember(Name = "mark")]
        public string Mark
        {
            get;
            set;
        }
    }
}
