/*
 * Reads weights from a serial scale and reports them in kilograms through WeightFun. One shared
 * instance loads the port name and brand from ConfigManager when it is first built, but the port
 * opens only when OpenDzc is called; InitDzc reloads the settings and reopens the port only if it
 * was open. Incoming text is kept in a buffer and cut into frames at carriage return, line feed or
 * '='. The newest frame holding a number is parsed and raised on the secondary thread that
 * SerialPort uses for DataReceived, not on the caller's thread.
 */
using System;
using System.Globalization;
using System.IO.Ports;
using System.Text;
using System.Text.RegularExpressions;
using LorveZo.Tool.Config;
using LorveZo.Tool.TraceManager;

namespace MiviDor.DZC
{
    /// <summary>
    /// 电子秤品牌
    /// </summary>
    public class DzcBrand
    {
        public int Id { get; set; }
        public string BrandName { get; set; }
    }

    /// <summary>
    /// 电子秤：按配置的串口和品牌打开秤，读到的重量(千克)通过 WeightFun 通知
    /// </summary>
    public class DZCHandler
    {
        private static readonly object ObjRoot = new object();
        private static DZCHandler _instance;
        /// <summary>
        /// Takes the first signed whole or decimal number in a frame, so status letters and units
        /// around it are ignored: "ST,+001.250kg" gives "+001.250".
        /// </summary>
        private static readonly Regex WeightRegex = new Regex(@"[-+]?\d+(\.\d+)?");

        private SerialPort _port;
        private string _portName;
        private int _dzcType;
        /// <summary>
        /// Holds text received after the last delimiter, which is an unfinished frame, until a
        /// later chunk completes it; Close empties it.
        /// </summary>
        private readonly StringBuilder _buffer = new StringBuilder();

        /// <summary>
        /// 重量回调，参数为以千克计的重量
        /// </summary>
        public event Action<string> WeightFun;

        private DZCHandler()
        {
            // Only loads the settings here: _port is still null, so InitDzc does not open the
            // scale.
            InitDzc();
        }

        public static DZCHandler Instance
        {
            get
            {
                if (_instance == null)
                {
                    lock (ObjRoot)
                    {
                        if (_instance == null)
                        {
                            _instance = new DZCHandler();
                        }
                    }
                }
                return _instance;
            }
        }

        /// <summary>
        /// 读取电子秤串口和品牌设置，已打开的秤按新设置重新打开
        /// </summary>
        public void InitDzc()
        {
            // Records whether the scale was open before Close drops the port, so the new settings
            // reopen it only in that case.
            var isOpen = _port != null;
            Close();
            _portName = ConfigManager.Instance.Config.HardwarePort.DZCPort;
            _dzcType = ConfigManager.Instance.Config.DZCType;
            if (isOpen) OpenDzc();
        }

        /// <summary>
        /// 打开电子秤，未设置串口或品牌时不打开
        /// </summary>
        public void OpenDzc()
        {
            // A second call while the scale is open does nothing; an empty port name or a brand id
            // of zero or less leaves the scale closed without a log entry.
            if (_port != null || string.IsNullOrEmpty(_portName) || _dzcType <= 0) return;
            try
            {
                _port = new SerialPort(_portName, 9600, Parity.None, 8, StopBits.One);
                _port.DataReceived += OnDataReceived;
                _port.Open();
            }
            catch (Exception ex)
            {
                SysLogsManager.Instance.AddLogs("电子秤打开失败：" + ex.Message);
                // Close releases the half-built port and sets _port back to null, so a later
                // OpenDzc can try again.
                Close();
            }
        }

        /// <summary>
        /// 关闭电子秤
        /// </summary>
        public void Close()
        {
            // The field is cleared first, so the scale counts as closed even if closing the port
            // below fails; the next OpenDzc then builds a fresh port.
            var port = _port;
            _port = null;
            _buffer.Clear();
            if (port == null) return;
            // Unhooked before closing, so no further chunk from this port reaches OnData.
            port.DataReceived -= OnDataReceived;
            try
            {
                if (port.IsOpen) port.Close();
            }
            catch (Exception ex)
            {
                SysLogsManager.Instance.AddLogs("电子秤关闭失败：" + ex.Message);
            }
        }

        private void OnDataReceived(object sender, SerialDataReceivedEventArgs e)
        {
            var port = sender as SerialPort;
            if (port == null || !port.IsOpen) return;
            try
            {
                // ReadExisting returns whatever is buffered, which may be part of a frame or
                // several frames; read and parse errors are logged here instead of leaving the
                // event handler.
                OnData(port.ReadExisting());
            }
            catch (Exception ex)
            {
                SysLogsManager.Instance.AddLogs("电子秤读数失败：" + ex.Message);
            }
        }

        /// <summary>
        /// 秤连续发送以回车、换行或'='分隔的重量帧；每收完一帧取其中的数值
        /// </summary>
        private void OnData(string data)
        {
            _buffer.Append(data);
            var text = _buffer.ToString();
            // The last delimiter marks the end of the last complete frame; with none yet, all text
            // stays buffered.
            int end = text.LastIndexOfAny(new[] { '\r', '\n', '=' });
            if (end < 0) return;
            // Only the text after that delimiter is kept. Example: a buffer of "1250g\r\n1.2"
            // keeps "1.2" and parses "1250g".
            _buffer.Remove(0, end + 1);
            var frames = text.Substring(0, end).Split(new[] { '\r', '\n', '=' }, StringSplitOptions.RemoveEmptyEntries);
            // Walks from the newest frame backwards and reports only the first usable weight, so a
            // burst of readings gives one event with the latest value.
            for (int i = frames.Length - 1; i >= 0; i--)
            {
                var match = WeightRegex.Match(frames[i]);
                if (!match.Success) continue;
                decimal weight;
                // A number too large for decimal is skipped, like a frame with no number.
                if (!decimal.TryParse(match.Value, NumberStyles.Float, CultureInfo.InvariantCulture, out weight)) continue;
                // 帧中带 g 单位(非 kg)时换算为千克
                if (frames[i].IndexOf("kg", StringComparison.OrdinalIgnoreCase) < 0 && frames[i].IndexOf('g') >= 0)
                {
                    // Example: "1250g" becomes 1.25. The 'g' test is case-sensitive, while "kg" is
                    // matched in any case.
                    weight = weight / 1000;
                }
                var handler = WeightFun;
                // Up to three decimals with trailing zeros dropped, in invariant culture: 1.250
                // becomes "1.25" and 2 becomes "2".
                if (handler != null) handler(weight.ToString("0.###", CultureInfo.InvariantCulture));
                // Older frames in the same chunk are discarded once one weight has been sent.
                return;
            }
        }
    }
}
