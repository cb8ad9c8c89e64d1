/*
 * Settings request sent under the same snake_case keys that RespondDCBSettingsDTO reads, so each
 * setting maps one-to-one between the two types.
 */
namespace LorveZo.DataTransportObject.Settings.DCBSettings
{
    public class RequestDCBSettingDTO
    {
        [SerializerJosn("serial_port", true)]
        public string SerialPort { get; set; }
        [SerializerJosn("auto_start_dcb",true)]
        public bool AutoStartDcb { get; set; }
        [SerializerJosn("auto_order_print",true)]
        public bool AutoOrderPrint { get; set; }
        [SerializerJosn("checkout_order", true)]
        public bool CheckoutOrder { get; set; }
    }
}
