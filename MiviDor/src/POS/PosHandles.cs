/*
 * Drives a card payment terminal over a serial port and relays its host traffic over short TCP
 * connections. Public methods set the current operation in _oper and write a command frame.
 * sPort_DataReceived gathers bytes until a whole frame is in, then passes it to PortReadHandler,
 * which picks a branch from bytes 11 and 12. Success replies chain further commands: sign-in leads
 * to consume, and consume or cancel leads to print. Print replies become receipt text raised
 * through dealResultHandler, and any other frame goes to the host with the answer written back to
 * the terminal. All progress lives in instance fields, so only one operation should run at a time.
 */
using System;
using System.IO;
using System.IO.Ports;
using System.Text;
using System.Threading;
using MiviDor.Common;

namespace MiviDor.POS
{
    /// <summary>
    /// Owns the serial link to the terminal; callers subscribe to dealResultHandler,
    /// DeviceInfoHandler and ErrorHandleAction before starting an operation, since replies arrive
    /// on the serial receive thread.
    /// </summary>
    public class PosHandle : IDisposable
    {
        #region Public Var

        /// <summary>
        /// 订单号
        /// </summary>
        public string OrderNum { get; set; }

        /// <summary>
        /// 是否已连接POS
        /// </summary>
        public bool IsPosExist { get { return _isPosExist; } }
        #endregion

        #region Private Var
        /// <summary>
        /// Operation codes stored in _oper and _oper1; they only steer how the next success or
        /// failure reply is handled.
        /// </summary>
        private const int Checkout = 1;
        private const int Query = 2;
        private const int Consume = 3;
        private const int Account = 4;
        private const int Rfid = 5;
        private const int Device = 6;
        private const int BackDeal = 7;
        /// <summary>
        /// Reassembles one frame across several receive events; _readnum counts how much of it is
        /// filled.
        /// </summary>
        private readonly byte[] _serBuf = new byte[512];
        private SerialHandler _serialHandler;
        private readonly DealDataHandler _dealDataHandler;
        private readonly ShortTcpHandler _shortTcpHandler = new ShortTcpHandler();
        public event DealResultHandler dealResultHandler;
        public event RfidResultHandler DeviceInfoHandler;
        public Action ErrorHandleAction;
        private byte[] _getTcpData;
        private int _readnum;
        /// <summary>
        /// The last command sent; PortReadHandler reads it to decide what a generic success or
        /// failure reply means.
        /// </summary>
        private int _oper = -1;
        /// <summary>
        /// A follow-up queued behind sign-in; PosConsume sets it to Consume and the sign-in success
        /// reply clears it after firing.
        /// </summary>
        private int _oper1 = -1;
        /// <summary>
        /// Amount kept from PosConsume until sign-in succeeds and ToConsume sends it.
        /// </summary>
        private string _money = "0.00";
        /// <summary>
        /// Fields of a print reply split on 0x1C; DealCheckOrPrintThread reads them by index.
        /// </summary>
        private readonly System.Collections.Generic.List<string> _printStrings = new System.Collections.Generic.List<string>();
        private readonly System.Collections.Generic.List<byte> _tmpBytes = new System.Collections.Generic.List<byte>();
        /// <summary>
        /// Selects the host port used when a frame is forwarded: Tms sets it and every other
        /// command clears it.
        /// </summary>
        private bool _isTms;
        /// <summary>
        /// Set once a host answer has been relayed and cleared by the next frame, so WaitResend
        /// repeats the answer only if the terminal has stayed silent.
        /// </summary>
        private bool _tcpResultFlag;
        private readonly bool _isPosExist;

        #endregion

        #region 构造函数

        /// <param name="portName">串口号</param>
        /// <param name="merchantNo">商户号</param>
        /// <param name="terminalNo">终端号</param>
        public PosHandle(string portName, string merchantNo, string terminalNo)
        {
            // If the port fails to open, the receive hook and _dealDataHandler are never set, so
            // every public method checks _isPosExist before writing.
            _serialHandler = new SerialHandler(portName, 9600);
            _isPosExist = _serialHandler.IsPortOpen;
            if (!_isPosExist) return;
            _serialHandler.SetPortRecevied(sPort_DataReceived);
            _dealDataHandler = new DealDataHandler(merchantNo, terminalNo);
        }

        #endregion

        #region 串口接收部分
        /// <summary>
        /// 端口接受处理方法，每接受一次数据此方法执行一次
        /// </summary>
        private void sPort_DataReceived(object sender, SerialDataReceivedEventArgs e)
        {
            var sp = _serialHandler.GetSerialPort();
            try
            {
                var readCount = sp.BytesToRead;
                var temp = new byte[readCount];
                var read = sp.Read(temp, 0, readCount);
                // More bytes than the buffer can still hold means the partial frame is lost;
                // everything is dropped and reassembly starts over.
                if (read > _serBuf.Length - _readnum)
                {
                    _readnum = 0;
                    Array.Clear(_serBuf, 0, _serBuf.Length);
                    if (sp.IsOpen) sp.DiscardInBuffer();
                    return;
                }
                Array.Copy(temp, 0, _serBuf, _readnum, read);
                _readnum = _readnum + read;
                // A frame is complete when the count after the first five bytes equals the
                // big-endian length in bytes 1 and 2; for length bytes 0x00 0x14 (20) it fires
                // once 25 bytes are in. Until then the bytes wait in _serBuf.
                if (((_readnum - 5) / 256 != (255 & _serBuf[1])) || ((_readnum - 5) % 256 != (255 & _serBuf[2]))) return;
                var readBytes = new byte[_readnum];
                Array.Copy(_serBuf, 0, readBytes, 0, _readnum);
                // The handler runs before _serBuf is cleared, because the forwarding branch reads
                // _serBuf and _readnum directly.
                PortReadHandler(readBytes);
                Array.Clear(_serBuf, 0, _serBuf.Length);
                Array.Clear(readBytes, 0, readBytes.Length);
                _readnum = 0;
                if (sp.IsOpen)
                {
                    // Bytes that arrived after the complete frame are thrown away, not kept as the
                    // start of the next frame.
                    sp.DiscardInBuffer();
                }
                else
                {
                    Console.Write("端口关闭了");
                }
            }
            catch (Exception exception)
            {
                // Any read or handling error, including one from the host exchange, resets
                // reassembly, closes the port and reports failure; the port stays closed
                // afterwards.
                _readnum = 0;
                Array.Clear(_serBuf, 0, _serBuf.Length);
                Close();
                if (dealResultHandler != null) dealResultHandler(false, exception.Message);
            }
        }
        /// <summary>
        ///    缓冲器处理
        /// </summary>
        private void PortReadHandler(byte[] readBytes)
        {

            // Any new frame from the terminal stops a pending WaitResend from repeating the
            // previous host answer.
            _tcpResultFlag = false;
            if (readBytes.Length < 13) return;
            if (readBytes[11] == 0x37 && readBytes[12] == 0x30) //寻卡线程
            {
                if (readBytes.Length < 22) return;
                var subBytes = new byte[8];
                // Eight bytes from offset 14 are reported as text; the length check above ensures
                // they exist.
                Array.Copy(readBytes, 14, subBytes, 0, subBytes.Length);
                if (DeviceInfoHandler != null) DeviceInfoHandler(Encoding.GetEncoding("GBK").GetString(subBytes));

            }
            else if (readBytes[11] == 0x39 && readBytes[12] == 0x32) //获取设备号
            {
                if (readBytes.Length < 22) return;
                var subBytes = new byte[8];
                Array.Copy(readBytes, 14, subBytes, 0, subBytes.Length);
                if (DeviceInfoHandler != null) DeviceInfoHandler(Encoding.GetEncoding("GBK").GetString(subBytes));

            }
            else if (readBytes[11] == 0x36 && readBytes[12] == 0x31) //签到操作
            {
                _printStrings.Clear();
                // Each 0x1C ends a field, so the bytes before the first separator become index 0.
                foreach (var readByte in readBytes)
                {
                    if (readByte == 0x1C)
                    {
                        _printStrings.Add(Encoding.GetEncoding("GBK").GetString(_tmpBytes.ToArray()));
                        _tmpBytes.Clear();
                    }
                    else
                        _tmpBytes.Add(readByte);
                }
                // Only reached for a print reply, which this class requests after a successful
                // consume or cancel.
                DealCheckOrPrintThread();
            }
            else if (readBytes[11] == 0x36 && readBytes[12] == 0x32)//获取卡号
            {

            }
            else if (readBytes[11] == 0x06 && readBytes[12] == 0x1C) //命令成功响应
            {
                // Generic success is read against the last command: after sign-in it sends a
                // queued consume, and after consume or cancel it asks the terminal to print.
                switch (_oper)
                {
                    case Checkout:
                        switch (_oper1)
                        {
                            case Consume:
                                {
                                    ToConsume(_money);
                                    break;
                                }
                        }
                        // Reset even when nothing was queued, so a later plain SignIn does not
                        // trigger a consume.
                        _oper1 = -1;

                        break;

                    case Consume:
                    case BackDeal:
                        Print("000000");
                        break;
                }
            }
            else if (readBytes[11] == 0x15 && readBytes[12] == 0x1C) //命令失败响应
            {
                // The layout is: error code at bytes 13–14, message from byte 16, and three
                // trailing bytes; a 30-byte frame gives an 11-byte message.
                if (readBytes.Length < 19) return;
                var subBytes = new byte[readBytes.Length - 19];
                var errorCodeBytes = new byte[2];
                Array.Copy(readBytes, 16, subBytes, 0, subBytes.Length);
                Array.Copy(readBytes, 13, errorCodeBytes, 0, 2);
                switch (_oper)
                {
                    case Consume:
                        {
                            if (dealResultHandler != null)
                            {
                                var errorCode = Encoding.GetEncoding("GBK").GetString(errorCodeBytes);
                                var msgStr = new StringBuilder();
                                msgStr.Append("刷卡失败.失败原因：" + Encoding.GetEncoding("GBK").GetString(subBytes) + ".\r\n");
                                msgStr.Append("错误码：" + errorCode + "\r\n");
                                if (dealResultHandler != null) dealResultHandler(false, msgStr.ToString());

                            }
                        }
                        break;
                    case Rfid:
                        {
                            // An empty string tells listeners that no card number was read.
                            if (DeviceInfoHandler != null) DeviceInfoHandler("");
                        }
                        break;
                    case Device:
                        {
                            if (DeviceInfoHandler != null) DeviceInfoHandler(Encoding.GetEncoding("GBK").GetString(subBytes));
                        }
                        break;

                    // Failures for sign-in, query, account and other operations only raise
                    // ErrorHandleAction, with no message.
                    default:
                        if (ErrorHandleAction != null)
                            ErrorHandleAction();
                        break;
                }
            }
            else
            {
                // Rebuilds the frame for the host: bytes from offset 11 minus the last two, behind
                // a big-endian length that includes itself. A 40-byte frame gives a 29-byte
                // request with 27 payload bytes and prefix 0x00 0x1D.
                var sendBytes = new byte[_readnum - 11];
                Array.Copy(_serBuf, 11, sendBytes, 2, _readnum - 13);
                sendBytes[0] = (byte)(sendBytes.Length / 256);
                sendBytes[1] = (byte)(sendBytes.Length % 256);

                var serverPort = 28000;
                if (_isTms)
                {
                    serverPort = 29000;
                }
                // This blocks the serial receive thread until the host answers or the 60-second
                // read timeout fails.
                _getTcpData = _shortTcpHandler.GetData("203.0.113.10", serverPort, sendBytes);
                _tcpResultFlag = true;
                TcpResult(_getTcpData);
                // During a consume, the host answer is sent to the terminal a second time after
                // three seconds unless another frame arrives first.
                if (_oper == Consume) ThreadPool.QueueUserWorkItem(WaitResend);

            }
        }

        /// <summary>
        /// 处理交易成功后的返回
        /// </summary>
        private void DealCheckOrPrintThread()
        {
            var title = "";
            if (_printStrings[6].Equals("01"))
            {
                title = "消费";
            }
            else if (_printStrings[6].Equals("02"))
            {
                title = "消费撤销";
            }
            // Turns a ten-digit date-time field into a readable form, for example "0315142530" to
            // "03-15 14:25:30"; each offset counts the characters already inserted.
            _printStrings[10] = _printStrings[10].Insert(2, "-");
            _printStrings[10] = _printStrings[10].Insert(5, " ");
            _printStrings[10] = _printStrings[10].Insert(8, ":");
            _printStrings[10] = _printStrings[10].Insert(11, ":");

            // Masks characters 4 to 11 of the card number, so "1234567812345678" becomes
            // "1234********5678"; the field needs at least 13 characters.
            for (int i = 4; i < 12; i++)
            {
                _printStrings[5] = _printStrings[5].Insert(i, "*");
                _printStrings[5] = _printStrings[5].Remove(i + 1, 1);
            }
            var msg = new StringBuilder();
            // The heading follows _oper, which still holds the consume or cancel that led to this
            // print.
            switch (_oper)
            {
                case Consume: msg.AppendLine("           消费成功"); break;
                case BackDeal: msg.AppendLine("           撤销成功"); break;
            }
            msg.AppendLine("订单编号：" + OrderNum);
            msg.AppendLine("商户编号：" + _printStrings[1]);
            msg.AppendLine("终端编号：" + _printStrings[2]);
            msg.AppendLine("卡别：    " + _printStrings[4]);
            msg.AppendLine("卡号：    " + _printStrings[5]);
            msg.AppendLine("交易类型：" + title);
            msg.AppendLine("交易凭证：" + _printStrings[9]);
            msg.AppendLine("参考号：  " + _printStrings[12]);
            msg.AppendLine("批次号：  " + _printStrings[8]);
            msg.AppendLine("日期时间：" + _printStrings[10]);
            msg.AppendLine("交易金额：" + GetMoneyStr(_printStrings[13]));
            msg.AppendLine(" ");
            msg.AppendLine(" ");
            msg.AppendLine("............................");
            msg.AppendLine(" ");
            msg.AppendLine(" ");
            msg.AppendLine("持卡人签字：______________");
            msg.AppendLine("    (提示：#name#保留)");
            msg.AppendLine(" ");
            msg.AppendLine(" ");
            msg.AppendLine("............................");
            msg.AppendLine(" ");
            msg.AppendLine(" ");
            // The receipt text is the success result; the #name# marker is placed in it literally.
            if (dealResultHandler != null) dealResultHandler(true, msg.ToString());
        }
        /// <summary>
        /// 重发服务器查询交易方法
        /// </summary>
        private void WaitResend(object obj)
        {

            // Runs on a pool thread; _tcpResultFlag is read without locking against the receive
            // thread that clears it.
            Thread.Sleep(3000);
            if (_tcpResultFlag)
            {
                TcpResult(_getTcpData);
            }
        }
        #endregion

        #region POS交易处理方法

        /// <summary>
        /// 签到
        /// </summary>
        public void SignIn()
        {
            _isTms = false;
            _oper = Checkout;
            // _oper is set even when no terminal is attached, matching the other commands.
            if (!_isPosExist) return;
            _serialHandler.WritePort(_dealDataHandler.Checkout());
        }

        /// <summary>
        /// 查询余额
        /// </summary>
        public void CheckBalance()
        {
            _isTms = false;
            _oper = Query;
            if (_isPosExist) _serialHandler.WritePort(_dealDataHandler.Query());
        }

        /// <summary>
        /// 消费
        /// </summary>
        private void ToConsume(string menoy)
        {
            // Called only from the sign-in success path, which runs only when the port opened, so
            // there is no _isPosExist check here.
            _isTms = false;
            _oper = Consume;
            _serialHandler.WritePort(_dealDataHandler.Consume(menoy));
        }

        /// <summary>
        /// 读取POS消费
        /// </summary>
        public void PosConsume(string money)
        {
            _isTms = false;
            _oper1 = Consume;
            _money = money;
            if (_isPosExist)
            {
                // Consume is not sent directly: sign-in goes first and its success reply sends the
                // consume with _money.
                SignIn();
            }
        }
        /// <summary>
        /// 获取卡号
        /// </summary>
        public void GetRfidNo()
        {
            _isTms = false;
            _oper = Rfid;
            if (_isPosExist)
            {
                _serialHandler.WritePort(_dealDataHandler.RfidNo());
            }
        }
        /// <summary>
        /// 取消获取卡号
        /// </summary>
        public void CancelGetRfidNo()
        {
            // _oper is left unchanged, so a later failure reply is still read against the
            // operation that came before.
            if (!_isPosExist) return;
            _serialHandler.WritePort(_dealDataHandler.CancelRfidNo());
        }
        /// <summary>
        /// 获取设备号
        /// </summary>
        public void GetDeviceNo()
        {
            _oper = Device;
            if (!_isPosExist) return;
            _serialHandler.WritePort(_dealDataHandler.GetDeviceNo());
        }

        public void CancelDeal(string voucherNo)
        {
            _isTms = false;
            _oper = BackDeal;
            if (!_isPosExist) return;
            _serialHandler.WritePort(_dealDataHandler.BackDeal(voucherNo));
        }

        public void account()
        {
            _isTms = false;
            _oper = Account;
            if (!_isPosExist) return;
            _serialHandler.WritePort(_dealDataHandler.Account());
        }

        /// <summary>
        /// 打印
        /// </summary>
        public void Print(string voucherNo)
        {
            // Leaves _oper as it is, so the print reply is headed by the consume or cancel that
            // came before it.
            if (!_isPosExist) return;
            _serialHandler.WritePort(_dealDataHandler.Print(voucherNo));
        }

        /// <summary>
        /// 交易签到
        /// </summary>
        public void Tms()
        {
            _isTms = true;
            if (!_isPosExist) return;
            _serialHandler.WritePort(_dealDataHandler.Tms());
        }

        public void TcpResult(byte[] tcpBytes)
        {
            if (!_isPosExist) return;
            // Wraps raw host bytes, or the error text from ShortTcpHandler, into a command frame
            // for the terminal.
            _serialHandler.WritePort(_dealDataHandler.resultHandler(tcpBytes));
        }


        #endregion

        #region 处理方法

        /// <summary>
        /// Turns a field in minor units into a yuan amount: leading zeros are stripped, then a
        /// point is placed two digits from the right. "000000012345" gives "RMB:123.45元", "50"
        /// gives "0.50", and "5" gives "0.05".
        /// </summary>
        private string GetMoneyStr(string money)
        {
            var tmpLen = money.Length;
            for (var i = 0; i < tmpLen; i++)
            {
                if (money[0] == '0')
                {
                    money = money.Remove(0, 1);
                }
                else
                {
                    break;
                }
            }
            if (money.Length > 2)
            {
                money = money.Insert(money.Length - 2, ".");
            }
            else if (money.Length == 2)
            {
                money = money.Insert(money.Length - 2, "0.");
            }
            else
            {
                money = money.Insert(money.Length - 1, "0.0");
            }
            return "RMB:" + money + "元";
        }

        #endregion

        #region IDisposable 成员

        public void Close()
        {
            // Close and Dispose only close the serial port; the instance is not usable for further
            // commands afterwards.
            Dispose();
        }

        public void Dispose()
        {

            if (_serialHandler != null)
                _serialHandler.ClosePOrt();

        }

        #endregion

        /// <summary>
        /// Reports a finished operation: true with receipt text, or false with an error message.
        /// </summary>
        public delegate void DealResultHandler(bool result, string msg);

        /// <summary>
        /// Carries card or device numbers; an empty string means a card read failed.
        /// </summary>
        public delegate void RfidResultHandler(string rfidNo);
    }

    #region 使用本机跟服务端短链接交易方法

    /// <summary>
    /// Runs one request and reply per connection against the host used for forwarded terminal
    /// frames.
    /// </summary>
    internal class ShortTcpHandler
    {
        public byte[] GetData(string server, int port, byte[] message)
        {
            var result = string.Empty;
            var resultBytes = new byte[1];
            try
            {
                // The 60-second ReceiveTimeout makes a silent host end in an IOException rather
                // than waiting forever.
                var client = new System.Net.Sockets.TcpClient(server, port) { ReceiveTimeout = 60000 };
                var stream = client.GetStream();
                stream.Write(message, 0, message.Length);
                var r = new BinaryReader(stream);
                // The buffer is sized to the socket receive buffer, which caps how large a reply
                // can be gathered.
                message = new byte[client.ReceiveBufferSize];
                var readLen = stream.Read(message, 0, message.Length);
                // The first two bytes of the host reply are its big-endian length prefix, counted
                // like the request's (prefix included), and are dropped. Reads go on until that
                // length is in or the host closes; a host that stays silent for 60 s fails the read.
                // A reply shorter than two bytes makes the array size negative and throws.
                int more;
                while ((readLen < 2 || readLen < message[0] * 256 + message[1])
                       && (more = stream.Read(message, readLen, message.Length - readLen)) > 0)
                    readLen += more;
                resultBytes = new byte[readLen - 2];
                Array.Copy(message, 2, resultBytes, 0, readLen - 2);
                stream.Close();
                client.Close();
            }
            catch (ArgumentNullException e)
            {
                // These three failures return their text as bytes instead of throwing, so the
                // caller forwards them to the terminal like a host answer; any other exception
                // propagates to the serial receive handler.
                return Encoding.ASCII.GetBytes("ArgumentNullException: " + e.ToString());
            }
            catch (System.Net.Sockets.SocketException e)
            {
                return Encoding.ASCII.GetBytes("SocketException: " + e.ToString());
            }
            catch (IOException e)
            {
                return Encoding.ASCII.GetBytes("IOException: " + e.ToString());
            }

            return resultBytes;
        }
    }

    #endregion
}
