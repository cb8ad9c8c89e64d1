/*
 * Adjusts Windows Firewall for the application's executables through the COM firewall objects and
 * netsh. AddFirewall replaces the inbound TCP rule for port 6307 by deleting and re-adding it,
 * then lets each listed executable through with NetFwAddApps. FixSpareRules scans the advanced
 * firewall rules and removes blocking rules whose program path matches one of the same
 * executables. Paths are built from the current working directory, and COM failures are logged
 * rather than thrown.
 */
using System;
using System.Collections.Generic;
using System.IO;
using NetFwTypeLib;
using LorveZo.Tool;
using LorveZo.Tool.Common;
using LorveZo.Tool.Config;
using LorveZo.Tool.TraceManager;

namespace BackStageProcess.BackStageService
{
    /// <summary>
    /// 防火墙设置
    /// </summary>
    public partial class SysFirewallManager
    {
        /// <summary>
        /// A missing file is only logged. Otherwise it looks up the current profile's
        /// authorized-application entry for the path and enables it for all scopes; when the lookup
        /// throws, a new enabled entry with the given name is added instead.
        /// </summary>
        private static void NetFwAddApps(string name, string executablePath)
        {
            if (File.Exists(executablePath) == false)
            {
                var msg=string.Format("要添加防火墙的文件【{0}】不存在", executablePath);
                SysLog.AddLog(EnumLogType.Just, msg);
                return;
            }
            try
            {
                var fwMgr = (INetFwMgr)Activator.CreateInstance(Type.GetTypeFromProgID("HNetCfg.FwMgr"));
                try
                {
                    var currentApps = fwMgr.LocalPolicy.CurrentProfile.AuthorizedApplications.Item(executablePath);
                    currentApps.Scope = NET_FW_SCOPE_.NET_FW_SCOPE_ALL;
                    currentApps.Enabled = true;
                }
                catch (Exception ex)
                {
                    LorveZo.Tool.Config.SystemValue.RecordAlertInfoLog(ex.StackTrace, ex.Message, false);

                    var authApp = (INetFwAuthorizedApplication)
                        Activator.CreateInstance(Type.GetTypeFromProgID("HNetCfg.FwAuthorizedApplication"));
                    authApp.Name = name;
                    authApp.ProcessImageFileName = executablePath;
                    authApp.Enabled = true;
                    authApp.Scope = NET_FW_SCOPE_.NET_FW_SCOPE_ALL;
                    fwMgr.LocalPolicy.CurrentProfile.AuthorizedApplications.Add(authApp);
                }
            }
            catch (Exception ex)
            {
                var msg = string.Format("添加防火墙入站规则失败, Name:{0}, 异常：{1}",
                    name, ex);
                SysLogsManager.Instance.AddLogs(msg);
            }
        }
        /// <summary>
        /// 添加防火墙出/入站规则
        /// </summary>
        public static void AddFirewall()
        {
            // Deleting first stops repeated runs from piling up rules with the same name, since
            // netsh add rule does not replace an existing rule.
            StartProgram.ExcuteCmd("netsh advfirewall firewall delete rule name=\"MySql Port 6307\" protocol=TCP localport=6307");
            StartProgram.ExcuteCmd("netsh advfirewall firewall add rule name=\"MySql Port 6307\" dir=in action=allow protocol=TCP localport=6307");

            NetFwAddApps("QUADETRA.Booter.Shell", string.Format("{0}\\QUADETRA.Booter.Shell.exe", Environment.CurrentDirectory));
            NetFwAddApps("YnMysql", string.Format("{0}\\MiroVelServiceTemp\\MySQL\\bin\\mysqld.exe", Environment.CurrentDirectory));
            NetFwAddApps("YnHttpd", string.Format("{0}\\MiroVelServiceTemp\\websever\\apache\\bin\\httpd.exe", Environment.CurrentDirectory));
            NetFwAddApps("WX633", string.Format("{0}\\WX633.exe", Environment.CurrentDirectory));
            NetFwAddApps("WX630", string.Format("{0}\\WX630.exe", Environment.CurrentDirectory));
            NetFwAddApps("WX705", string.Format("{0}\\WX705.exe", Environment.CurrentDirectory));
        }

        /// <summary>
        ///     去掉阻止本程序的防火墙规则
        /// </summary>
        public static void FixSpareRules()
        {
            try
            {
                var firewallPolicy = (INetFwPolicy2)Activator.CreateInstance(Type.GetTypeFromProgID("HNetCfg.FwPolicy2"));
                var targetName = new List<string>
            {
                string.Format("{0}\\QUADETRA.Booter.Shell.exe", Environment.CurrentDirectory).ToLower(),
                string.Format("{0}\\MiroVelServiceTemp\\websever\\apache\\bin\\httpd.exe", Environment.CurrentDirectory).ToLower(),
                string.Format("{0}\\MiroVelServiceTemp\\MySQL\\bin\\mysqld.exe", Environment.CurrentDirectory).ToLower(),
                string.Format("{0}\\WX633.exe", Environment.CurrentDirectory).ToLower(),
                string.Format("{0}\\WX630.exe", Environment.CurrentDirectory).ToLower(),
                string.Format("{0}\\WX705.exe", Environment.CurrentDirectory).ToLower()
            };
                var needRemoves = new List<string>();
                // Rule names are collected first and removed after the loop, so the Rules
                // collection is not changed while it is being enumerated.
                foreach (INetFwRule rule in firewallPolicy.Rules)
                {
                    if (rule.Action != NET_FW_ACTION_.NET_FW_ACTION_BLOCK) continue;
                    // Rules without a program path are skipped. The match is an exact, lower-cased
                    // comparison of the full path against the target list.
                    if (rule.ApplicationName == null) continue;
                    var name = rule.ApplicationName.ToLower();
                    if (targetName.Contains(name))
                    {
                        needRemoves.Add(rule.Name);
                    }
                }
                needRemoves.ForEach(it => firewallPolicy.Rules.Remove(it));
            }
            catch (Exception ex)
            {
                SysLogsManager.Instance.AddLogs("FixSpareRules: " + ex.Message);
            }
        }
    }
}
