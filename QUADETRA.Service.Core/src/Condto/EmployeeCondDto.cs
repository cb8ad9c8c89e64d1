/*
 * Data contract deriving from PageCondDto that carries an employee's name, work number, password,
 * delete flag, device id and permission group id.
 */
using System;
using System.Runtime.Serialization;
using LorveZo.Service.Core.Dto;

namespace LorveZo.Service.Core.Condto
{
    [DataContract]
    public class EmployeeCondDto : PageCondDto
    {
        /// <summary>
        /// Id is a string here, unlike the int ids of the other contracts in this namespace, so
        /// callers must convert it before matching against int keys; it is null when absent.
        /// </summary>
        [DataMember]
        public string Id { get; set; }
        /// <summary>
        /// 员工姓名
        /// </summary>
        [DataMember]
        public string Name { get; set; }
        /// <summary>
        /// 工号
        /// </summary>
        [DataMember]
        public string WorkerNum { get; set; }
        /// <summary>
        /// 员工密码
        /// </summary>
        [DataMember]
        public string Pwd { get; set; }
        /// <summary>
        /// 是否已删除
        /// </summary>
        [DataMember]
        public SByte IsDelete { get; set; }
        /// <summary>
        /// 设备ID
        /// </summary>
        [DataMember]
        public int DeviceId { get; set; }
        /// <summary>
        /// 权限组ID
        /// </summary>
        [DataMember]
        public int GroupId { get; set; }

    }
}
