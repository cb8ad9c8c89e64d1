/*
 * Receipt data for one deposit: title, merchant, depositor name and mobile, staff, creation text
 * and serial number, plus the deposited goods as StoreGoodItem rows. Only members marked
 * DataMember belong to the contract, so these keys are the only ones read.
 */
using System.Runtime.Serialization;

namespace LorveZo.DataTransportObject.Member
{
    [DataContract]
    public class StoreGoodsReturn
    {
        [DataMember(Name = "title")]
        public string title { get; set; }

        [DataMember(Name = "merchant_name")]
        public string merchant_name { get; set; }

        [DataMember(Name = "name")]
        public string name { get; set; }

         [DataMember(Name = "mobile")]
        public string mobile { get; set; }

         [DataMember(Name = "staff_name")]
         public string staff_name { get; set; }

         [DataMember(Name = "created_str")]
         public string created_str { get; set; }

         [DataMember(Name = "sn")]
         public string sn { get; set; }

        /// <summary>
        /// An array, whereas TakeoutGoodsReturn.goods is a single object. If the key is absent, it
        /// stays null.
        /// </summary>
        [DataMember(Name = "goodsItems")]
        public StoreGoodItem[] goodsItems { get; set; }
    }

    [DataContract]
    public class StoreGoodItem
    {
        [DataMember(Name = "name")]
        public string name { get; set; }

        [DataMember(Name = "kinds_name")]
        public string kinds_name { get; set; }

        [DataMember(Name = "unit_name")]
        public string unit_name { get; set; }

        /// <summary>
        /// num is decimal, so partial quantities survive deserialization, while expire_time stays
        /// text.
        /// </summary>
        [DataMember(Name = "num")]
        public decimal num { get; set; }

        [DataMember(Name = "expire_time")]
        public string expire_time { get; set; }

    }
}
