using System;
using System.Collections.Generic;
using System.Runtime.Serialization;

namespace LorveZo.WpfClient.Moudlues.LogInMoudule.ViewModel
{
    /// <summary> 省 </summary>
    [DataContract]
    public class ProvinceData
    {
        /// <summary> 省 </summary>
        [DataMember(Name = "id")]
        public int? Id { get; set; }
        /// <summary> 省名称 </summary>
        [DataMember(Name = "name")]
        public string Name { get; set; }
        /// <summary> 省拼音 </summary>
        [DataMember(Name = "pinyin")]
        public string Pinyin { get; set; }
    }


    /// <summary> 返回省份数据信息 </summary>
    [DataContract]
    public class ProvinceModel
    {
        /// <summary> 返回结果 </summary>
        [DataMember(Name = "result")]
        public bool Result { get; set; }
        /// <summary> 返回省份数据信息 </summary>
        [DataMember(Name = "data")]
        public IList<ProvinceData> Data { get; set; }
        /// <summary> 消息 </summary>
        [DataMember(Name = "msg")]
        public string Msg { get; set; }
        /// <summary> 同上，动作 </summary>
        [DataMember(Name = "action")]
        public string Action { get; set; }
    }
}
