/*
 * Maps two string fields, cate and goods, from one object; each stays null when its key is
 * missing.
 */
using System.Runtime.Serialization;

namespace LorveZo.DataTransportObject.Settings.PrintSettings
{
    [DataContract]
    public class RespondPrintSettingsPrintGoodsTypeDTO
    {
        [DataMember(Name = "cate")]
        public string Cate { get; set; }
        [DataMember(Name = "goods")]
        public string Goods { get; set; }
    }
}
