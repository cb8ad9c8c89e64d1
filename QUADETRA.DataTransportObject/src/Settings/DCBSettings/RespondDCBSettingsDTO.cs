/*
 * Maps the settings response: the serial port and three flags come from the payload, and three
 * IgnoreDataMember members hold local state.
 */
using System.Collections.Generic;
using System.Runtime.Serialization;

namespace LorveZo.DataTransportObject.Settings.DCBSettings
{
    [DataContract]
    public class RespondDCBSettingsDTO
    {
        [DataMember(Name = "serial_port")]
        public string SerialPort { get; set; }
        [DataMember(Name = "auto_start_dcb", IsRequired = false)]
        public bool AutoStartDcb { get; set; }
        [DataMember(Name = "auto_order_print", IsRequired = false)]
        public bool AutoOrderPrint { get; set; }
        [DataMember(Name = "checkout_order", IsRequired = false)]
        public bool CheckoutOrder { get; set; }
        [IgnoreDataMember]
        public int DCBCount { get; set; }
        [IgnoreDataMember]
        public string DCBIp { get; set; }
        [IgnoreDataMember]
        public List<string> LocalCOMName { get; set; }

        public RespondDCBSettingsDTO()
        {
            // Only construction with new sets 15. DataContractSerializer builds objects without
            // running constructors, so an instance it deserializes holds 0 here. IsRequired =
            // false allows a flag key to be missing, in which case the flag stays false.
            DCBCount = 15;
        }
    }
}
