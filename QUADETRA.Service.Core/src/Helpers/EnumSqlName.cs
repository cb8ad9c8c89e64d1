namespace LorveZo.Service.Core.Helpers
{
    /// <summary>
    /// 配置文件中的数据库连接字符名称
    /// </summary>
    public static class EnumSqlName
    {
        /// <summary>
        /// 默认连接（主机数据库）
        /// </summary>
        public const string defaultConnectDB = "defaultConnectDB";
    }
}
