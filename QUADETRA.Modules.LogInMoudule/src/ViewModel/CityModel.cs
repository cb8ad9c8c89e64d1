using System;
using System.Collections.Generic;
using System.Runtime.Serialization;

namespace LorveZo.WpfClient.Moudlues.LogInMoudule.ViewModel
{
    /// <summary> 市 </summary>
    [DataContract]
    public class CityData
    {
        /// <summary> 市ID </summary>
        [DataMember(Name = "id")]
        public int? Id { get; set; }
        /// <summary> 市名称 </summary>
        [DataMember(Name = "name")]
        public string Name { get; set; }
        /// <summary> 市拼音 </summary>
        [DataMember(Name = "pinyin")]
        public string Pinyin { get; set; }
        /// <summary> 市邮编 </summary>
        [DataMember(Name = "zip_code")]
        public string ZipCode { get; set; }
        /// <summary> 省ID </summary>
        [DataMember(Name = "province_id")]
        public int ProvinceId { get; set; }
        /// <summary> 是否热门 </summary>
        [DataMember(Name = "is_hot")]
        public bool IsHot { get; set; }
    }

    /// <summary> 获取市列表 </summary>
    [DataContract]
    public class CityModel
    {
        /// <summary> 返回结果 </summary>
        [DataMember(Name = "result")]
        public bool Result { get; set; }
        /// <summary> 返回市数据信息 </summary>
        [DataMember(Name = "data")]
        public IList<CityData> Data { get; set; }
        /// <summary> 消息 </summary>
        [DataMember(Name = "msg")]
        public string Msg { get; set; }
        /// <summary> 同上，动作 </summary>
        [DataMember(Name = "action")]
        public string Action { get; set; }
    }
}
