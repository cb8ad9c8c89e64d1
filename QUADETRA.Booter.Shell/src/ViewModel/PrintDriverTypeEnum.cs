namespace LorveZo.WpfClient.Booter.Shell.ViewModel
{
    /// <summary>
    /// 打印任务类型(TaskDTO.PrintType)
    /// </summary>
    public enum PrintDriverTypeEnum
    {
        /// <summary>
        /// 文本小票
        /// </summary>
        Content = 1,

        /// <summary>
        /// 打印机指令
        /// </summary>
        Instructions = 2,

        /// <summary>
        /// 图片小票，只由主机打印
        /// </summary>
        Picture = 3
    }
}
