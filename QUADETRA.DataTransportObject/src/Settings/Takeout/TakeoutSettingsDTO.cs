/*
 * Holds takeout settings in two forms. TakeoutSettingsDTO is tagged with SerializerJosn and
 * checked with DataAnnotations. TakeOutThirdPartSetting is a data contract that the wrapper class
 * below reads from a key of the same name. Both use the same wire keys, but Inner_Id differs in
 * type.
 */
using System.ComponentModel.DataAnnotations;
using System.Runtime.Serialization;
using Microsoft.Practices.Prism.ViewModel;

namespace LorveZo.DataTransportObject.Settings.Takeout
{
    public class TakeoutSettingsDTO
    {
        [SerializerJosn("id",true)]
        public int Id { get; set; }
        [SerializerJosn("restaurant_id", true)]
        public int Restaurant_Id { get; set; }
        [SerializerJosn("tp_restaurant_id", true)]
        public string Tp_restaurant_id { get; set; }
        [SerializerJosn("consumer_key", true)]
        public string Consumer_key { get; set; }
        [SerializerJosn("consumer_secret", true)]
        public string Consumer_secret { get; set; }
        [SerializerJosn("updateTime", true)]
        public string UpdateTime { get; set; }
        [SerializerJosn("inner_id", true)]
        public string Inner_Id { get; set; }
        /// <summary>
        /// Required rejects null, empty or blank values, which the pattern attribute lets through.
        /// The pattern must then cover the whole value, so a 1 plus ten digits such as 13812345678
        /// passes, while twelve digits fails.
        /// </summary>
        [Required(ErrorMessage = "")]
        [RegularExpression(@"^1\d{10}", ErrorMessage = "手机号错误")]
        [SerializerJosn("phone", true)]
        public string Phone { get; set; }

        /// <summary>
        /// NeedShowOrders is a field, not a property, has no SerializerJosn tag and starts false.
        /// </summary>
        public bool NeedShowOrders = false;
    }

    [DataContract]
    public class TakeOutThirdPartSetting
    {
        [DataMember(Name = "id")]
        public int id { get; set; }
        [DataMember(Name = "restaurant_id")]
        public int restaurant_Id { get; set; }
        [DataMember(Name = "tp_restaurant_id")]
        public string tp_restaurant_id { get; set; }
        [DataMember(Name = "consumer_key")]
        public string consumer_key { get; set; }
        [DataMember(Name = "consumer_secret")]
        public string consumer_secret { get; set; }
        [DataMember(Name = "updateTime")]
        public string updateTime { get; set; }
        /// <summary>
        /// Inner_Id is an int here but a string in TakeoutSettingsDTO under the same inner_id key,
        /// so copying between them needs a conversion.
        /// </summary>
        [DataMember(Name = "inner_id")]
        public int Inner_Id { get; set; }
    }
    [DataContract]  
    public class ElemeSettings
    {
        [DataMember(Name = "TakeOutThirdPartSetting")]
        public TakeOutThirdPartSetting TakeOutThirdPartSetting { get; set; }
    }
}
