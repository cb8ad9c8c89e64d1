/*
 * Plain record of device id, IP and port, all kept as strings.
 */
namespace Kitchen.Model.ISMode
{
    public class MRegister
    {
        public string Device_sid { get; set; }
        public string IP { get; set; }
        public string Port { get; set; }
    }
}
