namespace WpfClient.Modules.Member.Model
{
    /// <summary>
    /// 性别选项：DisplayName 为界面显示，Name 为提交的值（male / female）
    /// </summary>
    public class SexModel
    {
        /// <summary>
        /// 显示名称
        /// </summary>
        public string DisplayName { get; set; }

        /// <summary>
        /// 提交的值
        /// </summary>
        public string Name { get; set; }
    }
}
