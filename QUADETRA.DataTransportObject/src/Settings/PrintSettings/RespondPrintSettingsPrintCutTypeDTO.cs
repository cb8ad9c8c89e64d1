/*
 * Maps an object with seven fixed string keys: four single keys and three that join full_order
 * with number, goods or cate. Each key has its own property, so a key without a matching property
 * is dropped on reading.
 */
using System.Runtime.Serialization;

namespace LorveZo.DataTransportObject.Settings.PrintSettings
{
    [DataContract]
    public class RespondPrintSettingsPrintCutTypeDTO
    {
        [DataMember(Name = "full_order")]
        public string FullOrder { get; set; }
        [DataMember(Name = "cate")]
        public string Cate { get; set; }
        [DataMember(Name = "goods")]
        public string Goods { get; set; }
        [DataMember(Name = "number")]
        public string Number { get; set; }
        [DataMember(Name = "full_order_and_number")]
        public string FullOrderAndNumber { get; set; }
        [DataMember(Name ="full_order_and_goods")]
        public string FullOrderAndGoods { get; set; }
        [DataMember(Name = "full_order_and_cate")]
        public string FullOrderAndCate { get; set; }
    }
}
