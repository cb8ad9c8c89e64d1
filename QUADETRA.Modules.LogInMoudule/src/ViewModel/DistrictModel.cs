using System;
using System.Collections.Generic;
using System.Runtime.Serialization;

namespace LorveZo.WpfClient.Moudlues.LogInMoudule.ViewModel
{
    /// <summary> 区域 </summary>
    [DataContract]
    public class DistrictData
    {
        /// <summary> 区域 </summary>
        [DataMember(Name = "id")]
        public int Id { get; set; }
        /// <summary>  区域 名称 </summary>
        [DataMember(Name = "name")]
        public string Name { get; set; }
        /// <summary> 市ID </summary>
        [DataMember(Name = "city_id")]
        public int CityId { get; set; }
    }
    /// <summary> 获取区域列表 </summary>
    [DataContract]
    public class DistrictModel
    {
        /// <summary> 返回结果 </summary>
        [DataMember(Name = "result")]
        public bool Result { get; set; }
        /// <summary> 返回区域数据信息 </summary>
        [DataMember(Name = "data")]
        public IList<DistrictData> Data { get; set; }
        /// <summary> 消息 </summary>
        [DataMember(Name = "msg")]
        public string Msg { get; set; }
        /// <summary> 同上，动作 </summary>
        [DataMember(Name = "action")]
        public string Action { get; set; }
    }
}
