/*
 * Wraps one goods id, read as a string from "goods_id", as an element of the edit response's Goods
 * list.
 */
using System.Runtime.Serialization;

namespace LorveZo.DataTransportObject.Settings.PrintSettings
{
    [DataContract]
    public class RespondPrintSettingsForModifyCookroomPrintGoodsDTO
    {
        [DataMember(Name = "goods_id")]
        public string GoodsId { get; set; }
    }
}
