// Plain stand-in for the EMV bank card terminal driver. The terminal is a device and is not
// rebuilt: no command reaches a terminal, and every transaction is answered as declined
// (code "FF", no fields), so no payment ever counts as made.
using System;
using System.IO.Ports;

namespace MiviDor.EMVPos
{
    /// <summary>
    /// 终端处理结果
    /// </summary>
    public class PosCustomEventArgs : EventArgs
    {
        /// <summary>
        /// 结果码，"00" 为成功
        /// </summary>
        public string Code { get; set; }

        /// <summary>
        /// 提示信息
        /// </summary>
        public string Tip { get; set; }

        /// <summary>
        /// 应答域，每个域为十六进制文本
        /// </summary>
        public string[] Content { get; set; }
    }

    /// <summary>
    /// EMV银行卡终端
    /// </summary>
    public class EMVPos
    {
        private readonly SerialPort _port;

        public event Action<object, PosCustomEventArgs> ProcessEvent;

        public EMVPos(SerialPort port)
        {
            _port = port;
        }

        /// <summary>初始化终端</summary>
        public void InitPos()
        {
        }

        /// <summary>签到</summary>
        public void Sign()
        {
            Declined("签到失败：未连接POS终端");
        }

        /// <summary>消费，金额单位为元</summary>
        public void sale(string money)
        {
            Declined("消费失败：未连接POS终端");
        }

        /// <summary>打印凭条</summary>
        public void Print(string title)
        {
        }

        /// <summary>
        /// 十六进制文本转字节，如 "4142" 为 {0x41, 0x42}
        /// </summary>
        public static byte[] hex2byte(string hex)
        {
            var bytes = new byte[hex.Length / 2];
            for (int i = 0; i < bytes.Length; i++)
            {
                bytes[i] = Convert.ToByte(hex.Substring(i * 2, 2), 16);
            }
            return bytes;
        }

        private void Declined(string tip)
        {
            var handler = ProcessEvent;
            if (handler != null) handler(this, new PosCustomEventArgs { Code = "FF", Tip = tip, Content = new string[0] });
        }
    }
}
