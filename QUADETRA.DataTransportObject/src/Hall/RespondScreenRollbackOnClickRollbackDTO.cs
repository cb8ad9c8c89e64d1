using System;
using System.Collections.Generic;
using System.Runtime.Serialization;






namespace LorveZo.DataTransportObject.Hall
{
    /// <summary>
    /// 回滚返回
    /// </summary>
    [DataContract]
    public class RespondScreenRollbackOnClickRollbackDTO
    {
        /// <summary>
        /// 订单数据
        /// </summary>
        [DataMember(Name = "data")]
        public List<Object> Datas { get; set; }
    }
}
