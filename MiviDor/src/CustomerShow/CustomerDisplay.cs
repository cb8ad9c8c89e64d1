/*
 * Drives a serial customer display. Each call opens the configured port at 2400 baud, 8 data bits,
 * no parity and one stop bit, probes or writes, then closes it again, so the port is never held
 * between calls.
 */
using System;
using System.IO.Ports;
using System.Text;
using LorveZo.Tool.TraceManager;

namespace MiviDor.CustomerShow
{
    /// <summary>
    /// 串口客显：清屏后点亮 单价/总计/收款/找零 指示灯并显示金额
    /// </summary>
    public class CustomerDisplay
    {
        private readonly string _portName;

        /// <param name="portName">客显串口号</param>
        public CustomerDisplay(string portName)
        {
            _portName = portName;
        }

        /// <summary>
        /// 客显串口是否可用
        /// </summary>
        public bool IsKxExist()
        {
            // No port name counts as no display, and no hardware is touched.
            if (string.IsNullOrEmpty(_portName)) return false;
            try
            {
                using (var port = OpenPort())
                {
                    return port.IsOpen;
                }
            }
            catch (Exception)
            {
                // Open throws when the port does not exist or another program holds it; both are
                // reported as no display.
                return false;
            }
        }

        /// <summary>
        /// 显示金额
        /// </summary>
        /// <param name="money">金额</param>
        /// <param name="displayType">指示灯：0 全灭，1 单价，2 总计，3 收款，4 找零</param>
        public void DisplayData(string money, int displayType)
        {
            try
            {
                using (var port = OpenPort())
                {
                    var bytes = DisplayCommand(money, displayType);
                    port.Write(bytes, 0, bytes.Length);
                }
            }
            catch (Exception ex)
            {
                // Failures are only logged, so a missing display never interrupts the caller.
                SysLogsManager.Instance.AddLogs("客显显示失败：" + ex.Message);
            }
        }

        /// <summary>
        /// 客显指令：清屏(0x0C)，ESC s n 选指示灯，ESC Q A 金额 CR 显示
        /// </summary>
        private static byte[] DisplayCommand(string money, int displayType)
        {
            var command = new StringBuilder();
            command.Append((char)0x0C);
            // The indicator digit is '0' plus displayType, so 2 becomes '2' and selects the Total
            // light.
            command.Append((char)0x1B).Append('s').Append((char)('0' + displayType));
            // For money "12.50" and type 2 the command is 0x0C, ESC s 2, ESC Q A 12.50, CR. ASCII
            // encoding turns any non-ASCII character in money into '?'.
            command.Append((char)0x1B).Append("QA").Append(money).Append((char)0x0D);
            return Encoding.ASCII.GetBytes(command.ToString());
        }

        private SerialPort OpenPort()
        {
            var port = new SerialPort(_portName, 2400, Parity.None, 8, StopBits.One);
            port.Open();
            return port;
        }
    }
}
