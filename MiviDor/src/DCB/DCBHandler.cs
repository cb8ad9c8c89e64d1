// Plain stand-in for the wireless ordering base station (点餐宝) driver. The base station and its
// vendor library are a device and are not rebuilt: the port and window handle are kept, the
// device never posts a message, and MessageEntry hands on nothing.
using System;
using LorveZo.Tool.TraceManager;

namespace MiviDor.DCB
{
    /// <summary>
    /// 点餐宝
    /// </summary>
    public class DCBHandler
    {
        private static readonly object ObjRoot = new object();
        private static DCBHandler _instance;

        private DCBHandler()
        {
        }

        public static DCBHandler Instance
        {
            get
            {
                if (_instance == null)
                {
                    lock (ObjRoot)
                    {
                        if (_instance == null)
                        {
                            _instance = new DCBHandler();
                        }
                    }
                }
                return _instance;
            }
        }

        /// <summary>
        /// 点餐宝命令的处理者
        /// </summary>
        public IDcbCommand DcbCommand { get; set; }

        /// <summary>
        /// 基站串口
        /// </summary>
        public string PortName { get; private set; }

        /// <summary>
        /// 接收设备消息的窗口句柄
        /// </summary>
        public IntPtr WindowHandle { get; private set; }

        public void InitDCB(string portName)
        {
            PortName = portName;
        }

        public void StartWX(IntPtr handle)
        {
            WindowHandle = handle;
            SysLogsManager.Instance.AddLogs(string.Format("点餐宝：未连接基站设备，串口{0}", PortName));
        }

        public void CloseWX()
        {
            WindowHandle = IntPtr.Zero;
        }

        public void MessageEntry(int msg, IntPtr lParam)
        {
        }
    }
}
