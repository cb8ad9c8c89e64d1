/*
 * Holds one log row for a message sent to a kitchen output device: when it was created, the target
 * Ip and Port, the message text, any error text, the device id, a success flag and a Soft_type.
 * All members are plain get/set pairs with no checks.
 */
using System;

namespace LorveZo.Service.Core.Entity
{
    /// <summary>
    /// 厨房出品消息发送日志
    /// </summary>
    public class KitchenOutSendMsgLogBackEntity
    {
        private int _id;
        private DateTime _created;
        private string _ip;
        /// <summary>
        /// Port is a string, so nothing here parses it or limits it to a port range.
        /// </summary>
        private string _port;
        private string _msgs;
        private string _error_info;
        private string _device_sid;
        private int _is_suc;
        private int _soft_type;

        public int Id
        {
            get { return _id; }
            set { _id = value; }
        }
        public DateTime Created
        {
            get { return _created; }
            set { _created = value; }
        }
        public string Ip
        {
            get { return _ip; }
            set { _ip = value; }
        }
        public string Port
        {
            get { return _port; }
            set { _port = value; }
        }
        public string Msgs
        {
            get { return _msgs; }
            set { _msgs = value; }
        }
        public string Error_info
        {
            get { return _error_info; }
            set { _error_info = value; }
        }
        public string Device_sid
        {
            get { return _device_sid; }
            set { _device_sid = value; }
        }
        public int Is_suc
        {
            get { return _is_suc; }
            set { _is_suc = value; }
        }
        public int Soft_type
        {
            get { return _soft_type; }
            set { _soft_type = value; }
        }
    }
}
