using System.Collections.Generic;

namespace WpfClient.Modules.SettingsModule.ViewModel.Logs
{
    /// <summary>
    /// 日志类型及其操作类型
    /// </summary>
    public class LogType
    {
        /// <summary>
        /// 日志类型名称
        /// </summary>
        public string LogTypeName { get; set; }
        /// <summary>
        /// 操作类型集合
        /// </summary>
        public List<LogOperType> LogOperTypes { get; set; }
    }

    /// <summary>
    /// 操作类型
    /// </summary>
    public class LogOperType
    {
        /// <summary>
        /// 查询用别名，all 为全部
        /// </summary>
        public string Alias { get; set; }
        /// <summary>
        /// 显示名称
        /// </summary>
        public string TypeName { get; set; }
    }
}
