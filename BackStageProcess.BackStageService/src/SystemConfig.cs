/*
 * Loads the platform settings from SystemConfig.xml in the working directory into the static
 * CurrentConfig. When the file or its domain is missing, it falls back to values in a per-user
 * registry key, and it saves back any values it fills in or corrects. ReadSettings drives the
 * flow. ReadRegister writes straight into CurrentConfig, so it must run only after ReadSettings
 * has assigned a fresh instance. The final domain is copied to SystemValue.DomainName even when an
 * exception escapes.
 */
using System;
using System.IO;
using System.Net;
using Microsoft.Win32;
using System.Xml.Serialization;
using LorveZo.Tool.Config;
using LorveZo.Tool.TraceManager;

namespace BackStageProcess.BackStageService
{
    public class SystemConfig
    {
        #region 属性
        /// <summary>
        /// The path is relative to HKEY_CURRENT_USER. ReadRegister opens it with CreateSubKey, so
        /// the key is created empty if absent.
        /// </summary>
        private const string DomainKeyPath = @"lorvezo\deviceid";
        /// <summary>
        /// 域名
        /// </summary>
        public string DomainName { get; set; }
        /// <summary>
        /// Logo路径
        /// </summary>
        public string LogoPath { get; set; }

        /// <summary>
        /// 产品名称
        /// </summary>
        public string ProductName { get; set; }

        private const string PRODUCT_NAME = "悦食智慧餐饮系统";

        /// <summary>
        /// 当前运行的配置信息
        /// </summary>
        public static SystemConfig CurrentConfig { get; set; }

        #endregion

        /// <summary>
        /// 加载统一管理平台配置信息
        /// </summary>
        public void ReadSettings()
        {
            try
            {
                CurrentConfig = new SystemConfig();
                string filename = this.GetConfigPath();
                if (!File.Exists(filename))
                {
                    // No file means first use: the tip popup is flagged, settings come from the
                    // registry, and they are saved at once so the next start takes the file
                    // branch.
                    SystemValue.IsShowTipPopup = true;
                    ReadRegister();
                    WriteSettings(CurrentConfig);
                    return;
                }

                SystemValue.IsShowTipPopup = false;
                XmlSerializer formatter = new XmlSerializer(typeof(SystemConfig));
                Stream stream = new FileStream(filename, FileMode.Open, FileAccess.Read, FileShare.ReadWrite);
                CurrentConfig = (SystemConfig)formatter.Deserialize(stream);
                stream.Close();

                // The cleared LogoPath is only saved if one of the later branches calls
                // WriteSettings; otherwise the file keeps the path and it is cleared again on
                // every load.
                if (File.Exists(CurrentConfig.LogoPath))
                {
                    var fileInfo = new FileInfo(CurrentConfig.LogoPath);
                    if (fileInfo.Length == 6384)
                    {
                        CurrentConfig.LogoPath = string.Empty;
                    }
                }
                //配置信息文件中域名为null则重新加载注册表，并重新保存
                if (string.IsNullOrEmpty(CurrentConfig.DomainName))
                {
                    ReadRegister();
                    this.WriteSettings(CurrentConfig);
                }

                // The stored product name is upgraded only when the domain contains the given
                // text, ignoring case through ToUpper, and the name matches the older value
                // exactly; the new name is then saved.
                if (CurrentConfig.DomainName.ToUpper().Contains("DINEHUB.EXAMPLE") && CurrentConfig.ProductName.Equals("智慧餐饮系统"))
                {
                    CurrentConfig.ProductName = PRODUCT_NAME;
                    this.WriteSettings(CurrentConfig);
                }

                //如果域名为测试域名，则替换系统为测试系统参数
                if (CurrentConfig.DomainName.Equals("test.sandbox.example", StringComparison.OrdinalIgnoreCase))
                {
                    // This flag is only ever set to true here; a non-test domain leaves
                    // SystemValue.IsTestEnvironment as it was.
                    SystemValue.IsTestEnvironment = true;
                }
            }
            finally
            {
                //共享域名
                SystemValue.DomainName = CurrentConfig.DomainName;
            }

        }

        private string GetConfigPath()
        {
            return Environment.CurrentDirectory + "\\SystemConfig.xml";
        }

        private void WriteSettings(SystemConfig config)
        {
            XmlSerializer formatter = new XmlSerializer(typeof(SystemConfig));
            // FileMode.Create replaces any existing file. XmlSerializer writes only public
            // instance properties, so neither the static CurrentConfig nor the constants are
            // stored.
            Stream stream = new FileStream(this.GetConfigPath(), FileMode.Create, FileAccess.Write, FileShare.ReadWrite);
            formatter.Serialize(stream, config);
            stream.Close();
        }

        private static void ReadRegister()
        {
            var key = Registry.CurrentUser.CreateSubKey(SystemConfig.DomainKeyPath);

            if (key == null)
                return;

            string logoPath = string.Empty;
            // An empty key is logged but not fatal, and the defaults below are still used.
            if (key.ValueCount == 0)
            {
                SysLog.AddLog(EnumLogType.Error, "注册表无信息，下载器写注册表失败");
            }
            var logoUrlObj = key.GetValue("logo");
            if (logoUrlObj != null)
            {
                string logoUrl = logoUrlObj.ToString();
                if (!string.IsNullOrEmpty(logoUrl))
                {
                    WebClient myWebClient = new WebClient();
                    // The saved file keeps the URL's extension from its last dot; for example, a
                    // URL ending in /img/shop.png is saved as Resources\logo.png in the working
                    // directory.
                    logoPath = Path.Combine(Environment.CurrentDirectory, "Resources", "logo" + logoUrl.Substring(logoUrl.LastIndexOf('.')));
                    try
                    {
                        myWebClient.DownloadFile(new Uri(logoUrl), logoPath);
                    }
                    catch (Exception)
                    {
                        // A failed download falls back to the bundled default image. With no logo
                        // value at all, LogoPath stays empty.
                        logoPath = Path.Combine(Environment.CurrentDirectory, "Resources", "default.png");
                    }
                }
            }
            CurrentConfig.DomainName = ConvertToString(key.GetValue("domain", "www.dinehub.example"));
            CurrentConfig.LogoPath = logoPath;
            CurrentConfig.ProductName = ConvertToString(key.GetValue("product_name", PRODUCT_NAME));

            key.Close();
        }

        private static string ConvertToString(object obj)
        {
            if (obj == null) return string.Empty;
            return obj.ToString().Trim();
        }
    }
}
