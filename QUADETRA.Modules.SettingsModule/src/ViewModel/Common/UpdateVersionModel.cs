using System.Runtime.Serialization;

namespace WpfClient.Modules.SettingsModule.ViewModel.Common
{
    /// <summary>
    /// 云端最新版本(wpfPhpUpdate 返回的 data)
    /// </summary>
    [DataContract]
    public class UpdateVersionModel
    {
        /// <summary>
        /// PHP 本地服务版本
        /// </summary>
        [DataMember(Name = "php")]
        public VersionInfo PhpInfo { get; set; }
        /// <summary>
        /// C# 客户端版本
        /// </summary>
        [DataMember(Name = "wpf")]
        public VersionInfo WpfInfo { get; set; }
    }

    /// <summary>
    /// 版本信息
    /// </summary>
    [DataContract]
    public class VersionInfo
    {
        /// <summary>
        /// 版本号，如 1.2.10
        /// </summary>
        [DataMember(Name = "version")]
        public string Version { get; set; }
    }
}
