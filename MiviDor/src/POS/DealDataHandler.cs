// Plain stand-in for the bank card terminal's packet protocol (the terminal is a device and is not
// rebuilt). Frames follow what PosHandle reads back: STX, two length bytes (frame length less 5),
// the 8-byte terminal number, a 2-character command code at bytes 11-12, 0x1C-separated fields,
// ETX and an XOR check byte. The command codes other than those PosHandle reads are placeholders.
using System;
using System.Collections.Generic;
using System.Text;

namespace MiviDor.POS
{
    /// <summary>
    /// POS交易报文组装
    /// </summary>
    public class DealDataHandler
    {
        private const byte Stx = 0x02;
        private const byte Etx = 0x03;
        private const byte Fs = 0x1C;

        private readonly string _merchantNo;
        private readonly string _terminalNo;

        /// <param name="merchantNo">商户号</param>
        /// <param name="terminalNo">终端号</param>
        public DealDataHandler(string merchantNo, string terminalNo)
        {
            _merchantNo = merchantNo ?? "";
            _terminalNo = terminalNo ?? "";
        }

        /// <summary>签到</summary>
        public byte[] Checkout() { return Pack("61", _merchantNo); }

        /// <summary>查询余额</summary>
        public byte[] Query() { return Pack("63"); }

        /// <summary>消费，金额单位为元</summary>
        public byte[] Consume(string money)
        {
            decimal yuan;
            decimal.TryParse(money, out yuan);
            return Pack("64", ((long)Math.Round(yuan * 100)).ToString("D12"));
        }

        /// <summary>寻卡</summary>
        public byte[] RfidNo() { return Pack("70"); }

        /// <summary>取消寻卡</summary>
        public byte[] CancelRfidNo() { return Pack("71"); }

        /// <summary>获取设备号</summary>
        public byte[] GetDeviceNo() { return Pack("92"); }

        /// <summary>撤销交易</summary>
        public byte[] BackDeal(string voucherNo) { return Pack("65", voucherNo); }

        /// <summary>结算</summary>
        public byte[] Account() { return Pack("66"); }

        /// <summary>打印凭条</summary>
        public byte[] Print(string voucherNo) { return Pack("67", voucherNo); }

        /// <summary>终端管理签到</summary>
        public byte[] Tms() { return Pack("68"); }

        /// <summary>
        /// 把主机应答(前两字节为长度)包装成终端报文
        /// </summary>
        public byte[] resultHandler(byte[] tcpBytes)
        {
            var body = new byte[Math.Max(0, tcpBytes.Length - 2)];
            Array.Copy(tcpBytes, 2, body, 0, body.Length);
            return Frame(Encoding.ASCII.GetBytes("69"), body);
        }

        private byte[] Pack(string command, params string[] fields)
        {
            var body = new List<byte>();
            foreach (var field in fields)
            {
                body.Add(Fs);
                body.AddRange(Encoding.GetEncoding("GBK").GetBytes(field ?? ""));
            }
            return Frame(Encoding.ASCII.GetBytes(command), body.ToArray());
        }

        private byte[] Frame(byte[] command, byte[] body)
        {
            var frame = new List<byte> { Stx, 0, 0 };
            frame.AddRange(Encoding.ASCII.GetBytes(_terminalNo.PadRight(8).Substring(0, 8)));
            frame.AddRange(command);
            frame.AddRange(body);
            frame.Add(Etx);
            int length = frame.Count + 1 - 5;
            frame[1] = (byte)(length / 256);
            frame[2] = (byte)(length % 256);
            byte check = 0;
            for (int i = 1; i < frame.Count; i++) check ^= frame[i];
            frame.Add(check);
            return frame.ToArray();
        }
    }
}
