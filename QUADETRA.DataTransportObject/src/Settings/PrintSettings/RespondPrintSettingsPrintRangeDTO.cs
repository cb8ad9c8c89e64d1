/*
 * Maps two string fields read from c_seat_order and c_takeaway; each stays null when its key is
 * absent.
 */
using System.Runtime.Serialization;

namespace LorveZo.DataTransportObject.Settings.PrintSettings
{
    [DataContract]
    public class RespondPrintSettingsPrintRangeDTO
    {
        [DataMember(Name = "c_seat_order")]
        public string CSeatOrder { get; set; }
        [DataMember(Name = "c_takeaway")]
        public string CTakeaway { get; set; }
    }
}
