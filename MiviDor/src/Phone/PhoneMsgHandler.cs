// Plain stand-in for the caller-ID box (来电宝) driver. The box and its vendor library are a
// device and are not rebuilt: opening reports no device, so no call message ever arrives.
using System;

namespace MiviDor.Phone
{
    /// <summary>
    /// 来电宝设备
    /// </summary>
    public static class PhoneHandler
    {
        /// <summary>
        /// 打开来电宝，设备消息发往 mainHandle；无设备时返回 false
        /// </summary>
        public static bool OpenPhoneDev(IntPtr mainHandle)
        {
            return false;
        }
    }

    /// <summary>
    /// 来电宝消息处理
    /// </summary>
    public class PhoneMsgHandler
    {
        private static readonly object ObjRoot = new object();
        private static PhoneMsgHandler _instance;

        private PhoneMsgHandler()
        {
        }

        public static PhoneMsgHandler Instance
        {
            get
            {
                if (_instance == null)
                {
                    lock (ObjRoot)
                    {
                        if (_instance == null)
                        {
                            _instance = new PhoneMsgHandler();
                        }
                    }
                }
                return _instance;
            }
        }

        /// <summary>
        /// 来电消息的处理者
        /// </summary>
        public IPhoneCommands PhoneCommands { get; set; }

        /// <summary>
        /// 设备消息号，未打开设备时为 -1，不与任何窗口消息相同
        /// </summary>
        public int MsgHandle
        {
            get { return -1; }
        }

        public void msgHandler(int msg, IntPtr lParam)
        {
        }

        public void ClosePhoneDev()
        {
        }
    }
}
