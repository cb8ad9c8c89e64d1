/*
 * Static helpers with no shared state. They cover hex and check-value conversion for byte data,
 * code page conversion and byte-width counting for text, key-press checks for numeric input,
 * number formatting and the screen count. They also start, find and kill processes, and make one
 * registry change. The process launchers differ in whether they wait and whether they read output:
 * RunCmd only starts cmd, RunApp reads output without waiting for exit, and RunBat and the Wait
 * methods block until exit.
 */
using System;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Runtime.InteropServices;
using System.Security.AccessControl;
using System.Security.Principal;
using System.Text;
using System.Threading;
using System.Windows.Forms;
using Microsoft.Win32;
using LorveZo.Tool.Config;

namespace MiviDor.Common
{
    /// <summary>
    /// 基本转换工具
    /// </summary>
    public class YnUtilities
    {
        /// <summary>
        /// 应用程序已经运行则激活窗口
        /// </summary>
        [DllImport("User32.dll")]
        static extern bool ShowWindowAsync(IntPtr hWnd, int cmdShow);

        [DllImport("User32.dll")]
        static extern bool SetForegroundWindow(IntPtr hWnd);

        /// <summary>
        /// 二进制数组转换为十六进制字符串
        /// </summary>
        /// <param name="bytes"></param>
        /// <returns></returns>
        public static string ByteToHexStr(byte[] bytes)
        {
            var returnStr = "";
            if (bytes != null)
            {
                // Gives two uppercase hex digits per byte: {0x0A, 0xFF} gives "0AFF", and null
                // gives "".
                returnStr = bytes.Aggregate(returnStr, (current, t) => current + t.ToString("X2"));
            }

            return returnStr;
        }

        public static bool IsNumber(String message)
        {
            var count = 0;
            if (message == null || message.Trim().Length == 0) return false;
            // Null or whitespace-only text is false. One '.' is allowed anywhere and a second
            // gives false, as does any character for which InputIsNumber(char) returns true. So
            // "12.5" is true, and so is "." alone.
            foreach (var ch in message)
            {
                if (ch == '.')
                {
                    if (count > 0) return false;
                    count++;
                    continue;
                }

                // InputIsNumber(char) returns true for characters it rejects, so true here means
                // the text is not a number.
                if (InputIsNumber(ch)) return false;
            }

            return true;
        }

        /// <summary>
        /// Spaces are removed before the length check, and the space added for an odd length is
        /// stripped again, so the last digit is dropped: "ABC" gives {0xAB}. A bad hex pair writes
        /// its stack trace to the console and throws to the caller.
        /// </summary>
        public static byte[] StrToToHexByte(string hexString)
        {
            hexString = hexString.Replace(" ", "");
            if (hexString.Length % 2 != 0)
                hexString += " ";

            var tmp = hexString.Replace(" ", "");

            var returnBytes = new byte[tmp.Length / 2];
            try
            {
                for (int i = 0; i < returnBytes.Length; i++)
                {
                    returnBytes[i] =
                        Convert.ToByte(tmp.Substring(i * 2, 2), 16);
                }
            }
            catch (Exception ex)
            {
                Console.WriteLine("Logs {0}", ex.StackTrace);
                throw;
            }

            return returnBytes;
        }

        /// <summary>
        /// 计算校验值
        /// </summary>
        /// <param name="bytes"></param>
        /// <returns></returns>
        public static String GetLrc(Byte[] bytes)
        {
            // XORs all the bytes together; an empty array throws at bytes[0].
            var result = bytes[0];
            for (var i = 1; i < bytes.Length; i += 1)
                result ^= (bytes[i]);
            // Gives lowercase hex: {0x01, 0x03} XORs to 0x02, which gives "2" and is padded below
            // to "02".
            var crc = Convert.ToString(result, 16);

            //让校验值为两位字符
            if (crc.Length == 1) crc = "0" + crc;
            return crc;
        }

        public static String Utf8ToGb2312(String utf8String)
        {
            var utf8 = Encoding.UTF8;
            var gb2312 = Encoding.GetEncoding("gb2312");
            // The text is converted to gb2312 bytes and decoded again, so characters gb2312 cannot
            // encode come back replaced.
            return EncodingConvert(utf8String, utf8, gb2312);
        }

        private static string EncodingConvert(string fromString, Encoding fromEncoding, Encoding toEncoding)
        {
            var utf = fromEncoding.GetBytes(fromString);
            var g = Encoding.Convert(fromEncoding, toEncoding, utf);
            return toEncoding.GetString(g);
        }

        /// <summary>
        /// 输入验证
        /// </summary>
        /// <param name="keyChar"></param>
        /// <returns></returns>
        public static bool InputIsNumber(char keyChar)
        {
            bool flag;
            // True means the key is rejected, which happens for any character other than a digit,
            // code 8, '.' or 22.
            if (!char.IsNumber(keyChar) && keyChar != 8 && keyChar != '.' && keyChar != 22) return true; //22是Cltr+V
            flag = false;
            return flag;
        }

        /// <summary>
        /// 输入验证
        /// </summary>
        /// <param name="keyChar"></param>
        /// <param name="text"></param>
        /// <returns></returns>
        public static bool InputIsNumber(char keyChar, string text)
        {
            bool flag;
            // Here true means the key is accepted: a digit, code 8 or 22, or a '.' while the text
            // has none. So '5' gives true, and '.' with text "1.2" gives false.
            if (!(!char.IsNumber(keyChar) && keyChar != 8 && keyChar != 22)
                || (keyChar == '.' && !text.Contains(".")))
                return true; //22是Cltr+V
            flag = false;
            return flag;
        }


        /// <summary>
        /// 输入验证  不允许有小数点
        /// </summary>
        /// <param name="keyChar"></param>
        /// <returns></returns>
        public static Boolean InputIsNumberNoDot(char keyChar)
        {
            Boolean flag;
            // Works like InputIsNumber(char), except that '.' is also rejected and gives true.
            if (!char.IsNumber(keyChar) && keyChar != 8 && keyChar != 22) return true; //22是Cltr+V
            flag = false;
            return flag;
        }



        /// <summary>
        /// 如果已经存在则激活窗口
        /// </summary>
        /// <param name="mainWindowHandle"></param>
        public static void HandleRunningInstance(IntPtr mainWindowHandle)
        {
            // The bool result of ShowWindowAsync is not passed back to the caller.
            ShowWindowAsync(mainWindowHandle, 1); //1为激活
        }

        public static int Text_Length(string text)
        {
            var tempLen = 0;
            for (var i = 0; i < text.Length; i++)
            {
                // Each character is encoded alone in the default code page and counts 2 if that
                // takes more than one byte, else 1. Under a double-byte code page, "a" plus one
                // CJK character gives 3.
                var s = Encoding.Default.GetBytes(text.Substring(i, 1));
                if (s.Length > 1)
                    tempLen += 2;
                else
                    tempLen += 1;
            }

            return tempLen;
        }

        /// <summary>
        /// 以字符串形式返回数字，只保留两位小数
        /// </summary>
        /// <param name="obj"></param>
        /// <returns></returns>
        public static string Format(object obj)
        {
            // Always gives two decimals, rounded, in the current culture: 3.146 gives "3.15" and 2
            // gives "2.00"; a string argument is printed unchanged.
            return string.Format("{0:0.00}", obj);
        }

        /// <summary>
        /// 保持字符串为一行
        /// </summary>
        /// <param name="newStr"></param>
        /// <returns></returns>
        public static string CleanString(string newStr)
        {
            var tempStr = newStr.Replace('\r', ' ');
            // CR and LF each become one space, so "a\r\nb" gives "a  b" with two spaces.
            return tempStr.Replace('\n', ' ');
        }

        public static int GetScreenNum()
        {
            var tempScreens = Screen.AllScreens;
            return tempScreens.Length;
        }

        /// <summary>
        /// Blocks until the batch file exits. Its output and error streams are redirected and
        /// drained in the background, so a batch that writes a lot does not block on the pipe.
        /// </summary>
        public static void RunBat(string batPath)
        {
            var p = new Process();
            var fileInfo = new FileInfo(batPath);
            // The batch runs in its own folder, so relative paths inside it resolve there.
            p.StartInfo.WorkingDirectory = fileInfo.Directory.FullName;
            p.StartInfo.FileName = batPath;
            p.StartInfo.UseShellExecute = false;
            p.StartInfo.RedirectStandardInput = true;
            p.StartInfo.RedirectStandardOutput = true;
            p.StartInfo.RedirectStandardError = true;
            p.StartInfo.CreateNoWindow = true;
            p.Start();
            p.BeginOutputReadLine();
            p.BeginErrorReadLine();
            p.WaitForExit();
        }

        /// <summary>
        /// 执行cmd命令
        /// </summary>
        /// <param name="command">命令语句</param>
        /// <returns>空字符串</returns>
        public static string RunCmd(string command)
        {
            var p = new Process();
            p.StartInfo.FileName = "cmd.exe";
            p.StartInfo.Arguments = "/c " + command;
            p.StartInfo.UseShellExecute = false;
            p.StartInfo.RedirectStandardInput = true;
            p.StartInfo.RedirectStandardOutput = true;
            p.StartInfo.RedirectStandardError = true;
            p.StartInfo.CreateNoWindow = true;
            // Returns "" at once, without waiting for the command to finish.
            p.Start();
            return "";
        }

        public static string RunCmdWait(string command)
        {
            var p = new Process();
            p.StartInfo.FileName = "cmd.exe";
            p.StartInfo.Arguments = "/c " + command;
            p.StartInfo.UseShellExecute = false;
            p.StartInfo.RedirectStandardInput = true;
            p.StartInfo.RedirectStandardOutput = true;
            p.StartInfo.RedirectStandardError = true;
            p.StartInfo.CreateNoWindow = true;
            p.Start();
            // Reading all the output before WaitForExit keeps a full stdout pipe from blocking the
            // child. Stderr is drained in the background.
            p.BeginErrorReadLine();
            var output = p.StandardOutput.ReadToEnd();
            p.WaitForExit();
            return output;
        }


        public static string RunAppWait(string appName, string command)
        {
            // Follows the same steps as RunCmdWait but runs appName directly, with command as its
            // argument string.
            var p = new Process();
            p.StartInfo.FileName = appName;
            p.StartInfo.Arguments = command;
            p.StartInfo.UseShellExecute = false;
            p.StartInfo.RedirectStandardInput = true;
            p.StartInfo.RedirectStandardOutput = true;
            p.StartInfo.RedirectStandardError = true;
            p.StartInfo.CreateNoWindow = true;
            p.Start();
            p.BeginErrorReadLine();
            var output = p.StandardOutput.ReadToEnd();
            p.WaitForExit();
            return output;
        }

        public static string RunApp(string appName, string command)
        {
            var p = new Process();
            p.StartInfo.FileName = appName;
            p.StartInfo.Arguments = command;
            p.StartInfo.UseShellExecute = false;
            p.StartInfo.RedirectStandardInput = true;
            p.StartInfo.RedirectStandardOutput = true;
            p.StartInfo.RedirectStandardError = true;
            p.StartInfo.CreateNoWindow = true;
            p.Start();
            p.BeginErrorReadLine();
            // ReadToEnd blocks until the child closes its standard output; WaitForExit is not
            // called.
            return p.StandardOutput.ReadToEnd();
        }

        public static string KillProgram(string programName)
        {
            try
            {
                var tempProcess = Process.GetProcesses();
                foreach (var t in tempProcess)
                {
                    // ProcessName carries no extension, so programName must be given without
                    // ".exe" and in exact case.
                    if (t.ProcessName == programName)
                    {
                        // Every matching process is killed. An exception ends the loop and is
                        // swallowed, and the 500 ms pause below still runs before "" is returned.
                        t.Kill();
                    }
                }
            }
            catch (Exception)
            {
            }

            Thread.Sleep(500);
            return "";
        }

        public static bool ExsitProgram(string programName)
        {
            try
            {
                var tempProcess = Process.GetProcesses();
                foreach (var t in tempProcess)
                {
                    if (t.ProcessName == programName)
                    {
                        // Returns true at the first process whose name matches exactly; on an
                        // exception the error is logged and false is returned.
                        return true;
                    }
                }
            }
            catch (Exception ex)
            {
                SystemValue.RecordAlertInfoLog(ex.StackTrace, ex.Message);
            }

            return false;
        }



        /// <summary>
        /// Opens the FipsAlgorithmPolicy key and sets its "Enabled" value to 0.
        /// Failures, including missing rights, are only logged.
        /// </summary>
        public static void SetFIPSRegedit()
        {

            try
            {
                const string registryKeyPath = @"SYSTEM\CurrentControlSet\Control\Lsa\FipsAlgorithmPolicy";
                // OpenSubKey gives null when the key is missing, and then nothing is written.
                using (var registryKey = Registry.LocalMachine.OpenSubKey(registryKeyPath, RegistryKeyPermissionCheck.ReadWriteSubTree, RegistryRights.FullControl))
                {
                    if (registryKey != null)
                    {
                        registryKey.SetValue("Enabled", 0);
                        registryKey.Flush();
                    }
                }
            }
            catch (Exception ex)
            {
                SystemValue.RecordAlertInfoLog(ex.StackTrace, ex.Message);
            }
        }
    }
}
