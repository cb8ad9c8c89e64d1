/*
 * Receipt data for one take-out: title, merchant, depositor, staff, creation text and serial
 * number, with the goods taken as a single TakeOutGoodItem rather than an array.
 */
using System.Runtime.Serialization;

namespace LorveZo.DataTransportObject.Member
{
    [DataContract]
    public class TakeoutGoodsReturn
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

        [DataMember(Name = "goods")]
        public TakeOutGoodItem goods { get; set; }
        
    }

 

    [DataContract]
    public class TakeOutGoodItem
    {
        [DataMember(Name = "name")]
        public string name { get; set; }

        [DataMember(Name = "kinds_name")]
        public string kinds_name { get; set; }

        [DataMember(Name = "unit_name")]
        public string unit_name { get; set; }

        /// <summary>
        /// num and s_num are decimal here, but TakeoutRecord keeps the same two keys as strings, so
        /// the same keys deserialize to different types in the two responses.
        /// </summary>
        [DataMember(Name = "num")]
        public decimal num { get; set; }
        [DataMember(Name = "s_num")]
        public decimal s_num { get; set; }

  
    }
}
