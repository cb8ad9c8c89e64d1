/*
 * Wraps one category id, read as a string from "cate_id", as an element of the edit response's
 * Cate list.
 */
using System.Runtime.Serialization;

namespace LorveZo.DataTransportObject.Settings.PrintSettings
{
    [DataContract]
    public class RespondPrintSettingsForModifyCookroomPrintCateDTO
    {
        [DataMember(Name = "cate_id")]
        public string CateId { get; set; }
    }
}
