/*
 * Wraps one static SerialPort that every SerialHandler instance shares, so each constructor
 * replaces the port the others use. The two-argument constructor sets the name, baud rate and 8
 * data bits, opens the port at once and stores the outcome in IsPortOpen. WritePort opens the port
 * on demand before each write. Failures in opening or writing close the port instead of throwing.
 * ValidateComPort probes whether a port can be opened.
 */
using System;
using System.IO.Ports;

namespace MiviDor.Common
{
    //串口操作类
    public class SerialHandler
    {
        private static SerialPort _sPort;

        /// <summary>
        /// 判断端口是否打开
        /// </summary>
        public bool IsPortOpen { get; set; }

        /// <summary>
        /// 构造函数
        /// </summary>
        public SerialHandler()
        {
            _sPort = new SerialPort();
        }

        public SerialHandler(string ortName, int baud)
        {
            try
            {
                _sPort = new SerialPort
                {
                    BaudRate = baud,
                    PortName = ortName,
                    DataBits = 8
                };

                //初始化。设置波特率、串口端口号、数据校验
                IsPortOpen = OpenPort();
            }
            catch (Exception)
            {
                // Reached only when a property setter throws, since OpenPort handles its own
                // errors; IsPortOpen then stays false.
                ClosePOrt();
            }
        }

        /// <summary>
        /// 获得当前传递信息的对象
        /// </summary>
        /// <returns></returns>
        public SerialPort GetSerialPort()
        {
            return _sPort;
        }

        /// <summary>
        /// 设置端口接收事件
        /// </summary>
        /// <param name="sPortEventHandler"></param>
        public void SetPortRecevied(SerialDataReceivedEventHandler sPortEventHandler)
        {
            // Each call adds another handler; SerialPort raises this event on a secondary thread.
            _sPort.DataReceived += sPortEventHandler;
        }

        /// <summary>
        ///写数据到端口
        /// </summary>
        /// <param name="bytes"></param>
        public void WritePort(byte[] bytes)
        {
            try
            {
                if (_sPort != null)
                {
                    // If opening fails, Write throws on the closed port and the catch below closes
                    // it, so the bytes are dropped without an error reaching the caller.
                    OpenPort();
                    _sPort.Write(bytes, 0, bytes.Length);
                    // Any received bytes not yet read are discarded after every write.
                    _sPort.DiscardInBuffer();
                }
            }
            catch (Exception)
            {
                ClosePOrt();
            }
        }

        public void WriteLine(string str)
        {
            // There is no open check or catch here, so a closed port throws to the caller.
            _sPort.WriteLine(str);
        }


        /// <summary>
        /// 打开端口
        /// </summary>
        /// <returns></returns>
        private bool OpenPort()
        {
            try
            {
                if (_sPort.IsOpen) return true;
                _sPort.Open();
                return true;
            }
            catch (Exception ms)
            {
                ClosePOrt();
                Console.WriteLine(ms.ToString());
                return false;
            }
        }

        /// <summary>
        /// 验证PC是否限制端口已用
        /// </summary>
        /// <param name="portName"></param>
        /// <returns></returns>
        public bool ValidateComPort(string portName)
        {
            // A port that is already open returns true at once, keeping its settings and staying
            // open.
            if (_sPort.IsOpen)
            {
                return true;
            }
            try
            {
                _sPort.BaudRate = 115200; //115200   38400 Set your board BAUD rate
                _sPort.PortName = portName;
                _sPort.DataBits = 8;
                if (!_sPort.IsOpen)
                {
                    // The finally still runs after this return, so the port is closed again and
                    // the result only says whether opening worked.
                    return OpenPort();
                }
                return true;

            }
            catch
            {
                ClosePOrt();
                return false;
            }
            finally
            {
                ClosePOrt();
            }
        }

        /// <summary>
        /// 关闭端口
        /// </summary>
        public void ClosePOrt()
        {
            if (_sPort == null || !_sPort.IsOpen) return;
            try
            {
                _sPort.Close();
            }
            catch (Exception ex)
            {
                Console.WriteLine(ex.ToString());
            }
        }
    }
}
