/*
 * Prepares runtime prerequisites as one start-up stage. It removes my.ini and php.ini from the
 * Windows folder, and installs packages from the MiroVelSysPlugins folder when their uninstall
 * registry keys are absent. On a first run, as reported by YnSoftwareRegistryManager, it creates
 * the web app's install.lock, checks the .NET runtime, runs an update package chosen by OS bitness
 * and installs the voice driver. Installers run quietly through StartProgram.ExecuteProcess, or
 * through a hidden cmd.exe for a package whose name contains 2008. After success or a caught
 * error, MoveNext is sent at the end.
 */
using System;
using System.Diagnostics;
using LorveZo.Tool;
using LorveZo.Tool.Common;
using LorveZo.Tool.Config;
using LorveZo.Tool.TraceManager;
using Microsoft.Win32;
using System.IO;
using BackStageProcess.BackStageService.BackStageProcessBase;

namespace BackStageProcess.BackStageService
{
    public class SetupMiroVelSysPluginsManager : BackStageBase, IBackStageProcessRuning
    {
        /// <summary>
        /// Installer folder name and its full path. Both are fixed at construction, so a later
        /// change of the current directory does not move them.
        /// </summary>
        private readonly string DirectoryName;
        private readonly string FullDirectoryName;

        public SetupMiroVelSysPluginsManager()
        {
            DirectoryName = "MiroVelSysPlugins";
            FullDirectoryName = string.Format("{0}\\{1}", Environment.CurrentDirectory, DirectoryName);
        }

        /// <summary>
        /// Picks the install route by fileName. A name containing 2008 goes through SteupPlus with
        /// /qn and output capture; anything else, including the empty default, goes through
        /// ExecuteProcess with /quiet and a 180000 argument.
        /// </summary>
        private void SetupPlugins(string filePath, string fileName = "")
        {
            var msg = string.Format("系统初始化，安装插件{0}...", fileName);
            SysLogsManager.Instance.AddLogs(msg);
            ShowBackStateMessage(BackStageProcessRuningState.Runing, msg);
            if (fileName.Contains("2008"))
            {
                SteupPlus(filePath, "vc++2008");
            }
            else
            {
                StartProgram.ExecuteProcess("安装插件" + fileName, filePath + " /quiet", true, 180000);
            }
        }

        /// <summary>
        /// 静默安装插件
        /// </summary>
        /// <param name="strFile">安装路径</param>
        /// <param name="name">引用msg</param>
        private void SteupPlus(string strFile, string name)
        {
            try
            {

                // cmd.exe is driven through redirected stdin, first the installer line and then
                // exit, so ReadToEnd returns once the shell closes.
                var p = new Process();
                //设置要启动的应用程序
                p.StartInfo.FileName = "cmd.exe";

                p.StartInfo.UseShellExecute = false;
                p.StartInfo.RedirectStandardInput = true;
                p.StartInfo.RedirectStandardOutput = true;
                p.StartInfo.RedirectStandardError = true;
                p.StartInfo.CreateNoWindow = true;
                p.Start();

                // The path is quoted so a working directory with spaces stays one argument.
                p.StandardInput.WriteLine("\"" + strFile + "\" /qn");
                p.StandardInput.WriteLine("exit");
                // Standard error is read asynchronously and no handler is attached, so that pipe
                // is drained while stdout is read to its end.
                p.BeginErrorReadLine();
                var result = p.StandardOutput.ReadToEnd();
                p.Close();
                SysLogsManager.Instance.AddLogs("插件安装结果:" + result);
                // Only the word failed in the output counts as an error; any other output is
                // logged as success.
                if (result.ToLower().Contains("failed"))
                {
                    ShowBackStateMessage(BackStageProcessRuningState.Error, "请检查系统日志或者联系客服");
                }
                else
                {
                    SysLogsManager.Instance.AddLogs("插件安装成功");
                }
            }
            catch (Exception ex)
            {
                SysLogsManager.Instance.AddLogs(ex.Message);
            }
        }

        public void BeginLoad(EventHandler<LoadStateEventArgs> loadCallback)
        {
            try
            {
                ShowMsgEvent += loadCallback;
                var systemRootPath = Environment.GetEnvironmentVariable("SystemRoot");
                if (System.IO.File.Exists(systemRootPath + "\\my.ini"))
                {
                    System.IO.File.Delete(systemRootPath + "\\my.ini");
                    SysLogsManager.Instance.AddLogs("my.ini文件删除完成");
                }
                if (System.IO.File.Exists(systemRootPath + "\\php.ini"))
                {
                    System.IO.File.Delete(systemRootPath + "\\php.ini");
                    SysLogsManager.Instance.AddLogs("php.ini文件删除完成");
                }

                // When neither uninstall key exists, vcredist_x86.exe is installed under the label
                // vc++2012.
                if (!CheckPlus("{33d1fd90-4274-48a1-9bc1-97e33d9c2d6f}") &&
                    !CheckPlus("{46f42e59-8bc8-4144-9c41-869ad2fdb65d}"))
                {
                    var strFile = string.Format("{0}\\vcredist_x86.exe", FullDirectoryName);
                    SetupPlugins(strFile, "vc++2012");
                    SysLogsManager.Instance.AddLogs("安装vc++2012完成");
                }
                var strFile2008 = string.Format("{0}\\vcredist_x86_2008.exe", FullDirectoryName);
                // Unlike the package above, this one is skipped when its installer file is absent.
                if (File.Exists(strFile2008))
                {
                    if (!CheckPlus("{9BE518E6-ECC6-35A9-88E4-87755C07200F}") &&
                        !CheckPlus("{86CE1746-9EFF-3C9C-8755-81EA8903AC34}"))
                    {
                        SetupPlugins(strFile2008, "Microsoft Visual C++ 2008 Redistributable Package (x86)");
                    }
                }
                if (YnSoftwareRegistryManager.Instance.IsFirstRuning())
                {

                    
                        // install.lock is created only if it does not exist yet.
                        if (!File.Exists(Environment.CurrentDirectory + "\\MiroVelServiceTemp\\csharpphp\\webapp\\tmp\\install.lock"))
                        {
                            File.Create(Environment.CurrentDirectory + "\\MiroVelServiceTemp\\csharpphp\\webapp\\tmp\\install.lock");
                            SysLogsManager.Instance.AddLogs("创建install.lock成功");
                        }
                        InstallDotnetFramework();
                       
                        var pluginsFileByVista = string.Format("{0}\\vcredist_x86.exe", FullDirectoryName);
                         // On 64-bit Windows the x64 update package is used, otherwise the x86
                         // one; each runs only if its file exists.
                         if (Environment.Is64BitOperatingSystem)
                         {
                             pluginsFileByVista = string.Format("{0}\\vcredist_x64.exe", FullDirectoryName);
                             pluginsFileByVista = string.Format("{0}\\NDP40-KB2468871-v2-x64.exe", FullDirectoryName);
                             if (File.Exists(pluginsFileByVista))
                             {
                                 SetupPlugins(pluginsFileByVista, "NDP40-KB2468871-v2-x64.exe");
                             }
                         }
                         else
                         {
                             pluginsFileByVista = string.Format("{0}\\NDP40-KB2468871-v2-x86.exe", FullDirectoryName);
                             if (File.Exists(pluginsFileByVista))
                             {
                                 SetupPlugins(pluginsFileByVista, "NDP40-KB2468871-v2-x86.exe");
                             }
                         }
                         InstallVoiceDrive();//安装语音驱动

                    ShowBackStateMessage(BackStageProcessRuningState.Runing, "插件安装成功");
                    // Called only when every first-run step finished without an exception; after
                    // an exception this call is skipped.
                    YnSoftwareRegistryManager.Instance.ChangeState(false);
                }
            }
            catch (Exception ex)
            {
                SysLogsManager.Instance.AddLogs(ex.Message + ":" + ex.StackTrace + ":" + ex.Source);
                // Any exception in the block, whether from file deletion, the registry or an
                // installer, lands here and skips the remaining steps.
                ShowBackStateMessage(BackStageProcessRuningState.Error, "插件安装失败,请检查是否有管理员权限");
            }
            ShowBackStateMessage(BackStageProcessRuningState.MoveNext, "");
        }

        /// <summary>
        /// 检查是否安装
        /// </summary>
        private bool CheckPlus(string strGuid)
        {
            // A key named by the GUID under HKLM Uninstall counts as installed; a missing key or
            // any exception counts as not installed.
            string subKey = @"SOFTWARE\Microsoft\Windows\CurrentVersion\Uninstall\" + strGuid;
            bool flag = true;
            try
            {
                RegistryKey key = Registry.LocalMachine.OpenSubKey(subKey);
                if (key == null)
                {
                    flag = false;
                }
            }
            catch (Exception ex)
            {
                LorveZo.Tool.Config.SystemValue.RecordAlertInfoLog(ex.StackTrace, ex.Message, false);
                flag = false;
            }
            return flag;
        }

        private void InstallDotnetFramework()
        {
            // Environment.Version is the version of the runtime running this code, so on a 4.x
            // runtime nothing is installed.
            var vr = Environment.Version;
            if (vr.Major >= 4) return;
            var filePath = string.Format("{0}\\dotNetFx40_Client_x86_x64.exe", FullDirectoryName);
            if (File.Exists(filePath))
            {
                SetupPlugins(filePath, "Microsoft .NET Framework 4");
            }
            else
            {
                SysLogsManager.Instance.AddLogs("未找到.net Framework安装程序");
                ShowBackStateMessage(BackStageProcessRuningState.Error, "未找到.net Framework安装程序");
            }
        }

        private bool CheckSetupVc()
        {
            // Looks through the subkeys of the VC 9.0 servicing key for one whose SPName is SP1. A
            // missing subkey or value throws and is swallowed, leaving false unless an earlier
            // subkey already matched.
            var key = Registry.LocalMachine.OpenSubKey(@"SOFTWARE\Microsoft\DevDiv\VC\Servicing\9.0\RED");
            if (key == null) return false;
            var flag = false;
            try
            {
                var keyCount = key.SubKeyCount;
                var subKeys = key.GetSubKeyNames();
                for (var i = 0; i < keyCount; i++)
                {
                    if (key.OpenSubKey(subKeys[i]).GetValue("SPName").ToString() != "SP1") continue;
                    flag = true;
                    break;
                }
            }
            catch
            {
                // ignored
            }
            finally { key.Close(); }

            return flag;
        }

        private bool CheckSetupNetUpdateNDP40()
        {
            // True only when the key exists and its PackageName contains KB2468871; a missing
            // value throws, is logged and gives false.
            var key = Registry.LocalMachine.OpenSubKey(@"Software\Microsoft\Updates\Microsoft .NET Framework 4 Client Profile\KB2468871");
            if (key == null) return false;
            var flag = false;
            try
            {
                var name = key.GetValue("PackageName").ToString();
                if (name.Contains("KB2468871"))
                    flag = true;
            }
            catch (Exception ex)
            {
                LorveZo.Tool.Config.SystemValue.RecordAlertInfoLog(ex.StackTrace, ex.Message, false);
            }
            finally { key.Close(); }

            return flag;
        }

        private void InstallVoiceDrive()
        {
            // Installation is skipped when either the Wow6432Node key or the native key under
            // SOFTWARE has at least one subkey. Only the key found with subkeys is closed.
            RegistryKey key = Registry.LocalMachine.OpenSubKey(@"SOFTWARE\Wow6432Node\SinoVoice\");
            if (key != null && key.SubKeyCount > 0)
            {
                key.Close();
            }
            else
            {
                RegistryKey key1 = Registry.LocalMachine.OpenSubKey(@"SOFTWARE\SinoVoice\");
                if (key1 != null && key1.SubKeyCount > 0)
                {
                    key1.Close();
                }
                else//安装驱动
                {
                    var setupFile = Environment.CurrentDirectory + "\\Resources\\JTTS\\setup.exe";
                    ShowBackStateMessage(BackStageProcessRuningState.Runing, "系统初始化，安装语音播报驱动...");
                    StartProgram.ExecuteProcess("安装语音播报驱动", setupFile + " /s", true, 120000);
                }
            }
        }
    }
}
