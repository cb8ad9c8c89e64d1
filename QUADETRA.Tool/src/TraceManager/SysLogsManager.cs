/*
 * Provides one lazily created logging object that formats messages and exceptions for SysLog. For
 * errors it also builds a report with merchant, account, device, version, host mode, server
 * address, OS and administrator details, logs it at error level and hands it to SmtpHelper with a
 * mail subject. The OS description is read once, when the singleton is built, and Close ends the
 * Trace output.
 */
using System;
using System.Text;
using System.Diagnostics;
using LorveZo.Tool.Config;
using LorveZo.Tool.MefTool.EventDefine;
using LorveZo.Tool.MefTool;
using System.Windows.Threading;
using System.Windows;
using Microsoft.Win32;
using System.Security.Principal;
using log4net;
using LorveZo.Tool.Common;

namespace LorveZo.Tool.TraceManager
{
    public class SysLogsManager
    {
        #region 内存日志
        private static readonly object obj_Root = new object();
        private static SysLogsManager instance;
        /// <summary>
        /// Set by the private constructor, so it is filled once Instance has been read.
        /// </summary>
        private static string OSInfo;
        /// <summary>
        /// 构造对象时读取操作系统信息
        /// </summary>
        private SysLogsManager()
        {
            OSInfo = ReadOperatingSystem();
        }
        public static SysLogsManager Instance
        {
            get
            {
                // Double-checked locking: the outer test skips the lock once the instance exists,
                // and the inner test keeps a thread that waited on the lock from building a second
                // instance.
                if (instance == null)
                {
                    lock (obj_Root)
                    {
                        if (instance == null)
                            instance = new SysLogsManager();
                    }
                }
                return instance;
            }
        }

        public void AddLogs(string logs)
        {
                SysLog.AddLog(EnumLogType.LOGINFO, logs);
        }
        public void AddLogs(Exception ex, string title = "")
        {
                // Logged at info level; placeholder {3} puts the title first, then the message,
                // the inner exception's message (empty when none) and the stack trace.
                SysLog.AddLog(EnumLogType.LOGINFO, string.Format("{3}错误消息：[{0}]</br>内部异常{1}</br>堆栈：{2}", ex.Message, ex.InnerException == null ? "" : ex.InnerException.Message, ex.StackTrace, title));
        }
        public bool IsAdministrator()
        {
            WindowsIdentity identity = WindowsIdentity.GetCurrent();
            WindowsPrincipal principal = new WindowsPrincipal(identity);
            return principal.IsInRole(WindowsBuiltInRole.Administrator);
        }
        public void AddError(Exception ex, string title = "", string customError = "")
        {
            // Folds the custom text, exception message, inner message and stack trace into one
            // string and passes it to the string overload, so it gets the same report and mail.
            this.AddError(string.Format("错误消息：[{0}]</br>{1}</br>内部异常{2}</br>堆栈：{3}", customError, ex.Message, ex.InnerException == null ? "" : ex.InnerException.Message, ex.StackTrace), title);
        }
        /// <summary>
        /// 添加错误日志并发送邮件
        /// </summary>
        public void AddError(string error, string title = "")
        {
            // The whole report, log and mail hand-off sit in a try with an empty catch, so no
            // failure here reaches the caller.
            try
            {
                string str = "";
                StringBuilder sb = new StringBuilder();
                sb.AppendFormat("商户：{0}({1})</br>", SystemValue.MerchantName, SystemValue.MasterId);
                sb.AppendFormat("帐号：{0}({1})</br>", SystemValue.UserName, SystemValue.IsSnackUser ? "快餐" : "中餐");
                sb.AppendFormat("用户名：{0}</br>", SystemValue.RealName);
                sb.AppendFormat("域名：{0}</br>", SystemValue.DomainName);
                sb.AppendFormat("设备号：{0}</br>", ConfigManager.Instance.Config.GUID);
                sb.AppendFormat("版本：{0}(内核{1})</br>", SystemValue.AppVersion, SystemValue.PhpVersion);
                sb.AppendFormat("模式：{0}</br>", SystemValue.IsMainHost ? "主机" : "从机");
                sb.AppendFormat("连接地址:{0}</br>", ConfigManager.Instance.Config.Server.Address);
                sb.AppendFormat("报错时间：{0}</br>", DateTime.Now);
                sb.AppendFormat("操作系统：{0}</br>", OSInfo);
                sb.AppendFormat("是否管理员：{0}</br>", IsAdministrator() ? "是" : "否");
                sb.AppendFormat("报错时间：{0}</br>", DateTime.Now);
                sb.AppendFormat("{0}</br>", error);
                // The subject names the merchant, falling back to the user name when MerchantName
                // is null or empty: title X for user u1 with no merchant name gives a subject
                // starting with X and ending in 商户:u1.
                str = string.IsNullOrEmpty(SystemValue.MerchantName) ? SystemValue.UserName : SystemValue.MerchantName;
                string mailTitle = string.Format("{0} 版本:{1} 商户:{2}", title, SystemValue.AppVersion, str);
                SysLog.AddLog(EnumLogType.LOGERROR, string.Format("{0}：{1}", DateTime.Now.ToLongTimeString(), sb));             
                #region 发送邮件
                SmtpHelper.SendMessageByThead(mailTitle, sb.ToString(), "");
                #endregion
            }
            catch
            { 
            }
        }
        /// <summary>
        /// 读取操作系统相关信息
        /// </summary>
        /// <returns></returns>
        private string ReadOperatingSystem()
        {
            string productName = string.Empty;
            // If the key cannot be opened the method returns an empty string, without the bitness
            // suffix; a missing ProductName value makes ToString throw, which the catch turns into
            // an empty name.
            RegistryKey subKey = Registry.LocalMachine.OpenSubKey(@"Software\Microsoft\Windows NT\CurrentVersion");
            if (subKey == null)
            {
                return string.Empty;
            }
            try
            {
                productName = subKey.GetValue("ProductName").ToString();
            }
            catch (Exception )
            {
                // Cannot get the information so leave the name field blank.
            }
            finally
            {
                subKey.Close();
            }
            if (string.IsNullOrEmpty(productName))
            {
                // Fallback when the registry gives no name: known kernel versions map to names,
                // e.g. 6.1 gives Win 7, and any other version becomes 未知.
                Version osVersion = Environment.OSVersion.Version;
                if (osVersion.Major == 5 && osVersion.Minor == 1)
                {
                    productName = "Win XP";
                }
                else if (osVersion.Major == 6 && osVersion.Minor == 0)
                {
                    productName = "Win Vista";
                }
                else if (osVersion.Major == 6 && osVersion.Minor == 1)
                {
                    productName = "Win 7";
                }
                else if (osVersion.Major == 5 && osVersion.Minor == 0)
                {
                    productName = "Win 2000";
                }
                else
                {
                    productName = "未知";
                }
            }
            // The bitness text follows the name directly, with no separator.
            return string.Format("{0}{1}", productName, Environment.Is64BitOperatingSystem ? "64位" : "32位");
        }


        public void Close()
        {
            string TraceEnd = @"----------------------程序结束时间【{0}】----------------------------------";
            string strEndTime = string.Format(TraceEnd, DateTime.Now.ToLongTimeString());
            // Writes the end marker through System.Diagnostics.Trace, separately from the log4net
            // output, then closes the Trace listeners.
            Trace.Write(strEndTime);
            Trace.Close();
        }

        #endregion
    }
}
