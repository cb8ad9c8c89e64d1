/*
 * Holds one kitchen output client entry: its device id, Ip and Port as strings, a success flag,
 * the last message and error text, and a Soft_type. It has the same members as
 * KitchenOutSendMsgLogEntity except Created, in a different order. Each is a plain get/set pair
 * with no checks.
 */
namespace LorveZo.Service.Core.Entity
{
    /// <summary>
    /// 厨房出品客户端软件
    /// </summary>
    public class KitchenOutSoftEntity
    {
        private int _id;
        private string _device_sid;
        private string _ip;
        private int _is_suc;
        private string _msgs;
        /// <summary>
        /// Port sits beside Ip as a string, so it is never parsed or range-checked here.
        /// </summary>
        private string _port;
        private string _error_info;
        private int _soft_type;

        public int Id
        {
            get { return _id; }
            set { _id = value; }
        }
        public string Device_sid
        {
            get { return _device_sid; }
            set { _device_sid = value; }
        }
        public string Ip
        {
            get { return _ip; }
            set { _ip = value; }
        }
        public int Is_suc
        {
            get { return _is_suc; }
            set { _is_suc = value; }
        }
        public string Msgs
        {
            get { return _msgs; }
            set { _msgs = value; }
        }
        public string Port
        {
            get { return _port; }
            set { _port = value; }
        }
        public string Error_info
        {
            get { return _error_info; }
            set { _error_info = value; }
        }
        public int Soft_type
        {
            get { return _soft_type; }
            set { _soft_type = value; }
        }
    }
}
