/*
 * Keeps a plugin-setup flag and a machine id in a key under HKEY_LOCAL_MACHINE and mirrors the id
 * into ConfigManager's config GUID. The singleton's constructor makes sure the key exists,
 * ChangeState rewrites the flag, and IsFirstRuning reads it back while creating a missing id. All
 * three open the key in the default registry view, so within one process they address the same
 * location.
 */
using System;
using Microsoft.Win32;
using LorveZo.Tool.Config;
using LorveZo.Tool.TraceManager;

namespace BackStageProcess.BackStageService
{
    public class YnSoftwareRegistryManager
    {
        private static readonly object objRoot = new object();
        private static YnSoftwareRegistryManager instance = null;
        //首次运行标记
        private const string str_KeyValueName = "IsSetupSysPlugins";
        //机器编号标记
        private const string str_DeviceId = "DeviceId";
        //注册表值
        private const string str_SubKeyName = @"SOFTWARE\AlreTo\PluginsSetupState";

        private YnSoftwareRegistryManager()
        {
            // This runs once per process, on the first access to Instance.
            this.InitKey();
        }

        /// <summary>
        /// 初始化注册表
        /// </summary>
        private void InitKey()
        {
            var local = RegistryKey.OpenBaseKey(RegistryHive.LocalMachine, RegistryView.Default);
            var regKey = local.OpenSubKey(str_SubKeyName);
            // Values are seeded only when the key is new. An existing key is left as it is, and a
            // missing id in it is filled later by IsFirstRuning.
            if (regKey == null)
            {
                regKey = local.CreateSubKey(str_SubKeyName);
                // RegistryKey.SetValue stores a bool as the string True or False, which is why
                // IsFirstRuning reads it back with bool.TryParse.
                regKey.SetValue(str_KeyValueName, true);

                // The id is a GUID with its dashes removed, which leaves 32 hex digits.
                var strTmpGuid = Guid.NewGuid().ToString().Replace("-", "");
                regKey.SetValue(str_DeviceId, strTmpGuid);
                ConfigManager.Instance.Config.GUID = strTmpGuid;
                
                regKey.Flush();
                regKey.Close();
            }
        }

        public static YnSoftwareRegistryManager Instance
        {
            get
            {
                if (instance == null)
                {
                    lock (objRoot)
                    {
                        if (instance == null)
                        {
                            instance = new YnSoftwareRegistryManager();
                        }
                    }
                }
                return instance;
            }
        }

        /// <summary>
        /// CreateSubKey opens the key for writing and recreates it if it was removed since
        /// start-up. Write errors are logged rather than thrown.
        /// </summary>
        public void ChangeState(bool isFirstRuning = false)
        {
            using (
                var key = RegistryKey.OpenBaseKey(RegistryHive.LocalMachine, RegistryView.Default).CreateSubKey(str_SubKeyName)
                )
            {
                if (key != null)
                {
                    try
                    {
                        key.SetValue(str_KeyValueName, isFirstRuning);
                        key.Flush();
                    }
                    catch (Exception ex)
                    {
                        string errorMsg = string.Format("写入注册表失败：{0}", ex.ToString());
                        SysLog.AddLog(EnumLogType.Exception, errorMsg);
                    }
                }
            }
        }

        public bool IsFirstRuning()
        {
            bool state = false;
            using (
                var regKey =
                    RegistryKey.OpenBaseKey(RegistryHive.LocalMachine, RegistryView.Default).OpenSubKey(str_SubKeyName,
                        true)
                )
            {
                if (regKey != null)
                {
                    var result = regKey.GetValue(str_KeyValueName);
                    // A stored value that does not parse as a bool leaves state false, and so does
                    // an absent key.
                    bool.TryParse(result.ToString(), out state);

                    var guid = regKey.GetValue(str_DeviceId);
                    if (guid == null)
                    {
                        guid = Guid.NewGuid().ToString().Replace("-", "");
                        regKey.SetValue(str_DeviceId, guid);
                    }
                    // The config GUID is only filled when empty, so a value already in the config
                    // wins over the registry id.
                    if (string.IsNullOrEmpty(ConfigManager.Instance.Config.GUID))
                    {
                        ConfigManager.Instance.Config.GUID = regKey.GetValue(str_DeviceId).ToString();
                    }
                }

                return state;
            }
        }
    }
}
