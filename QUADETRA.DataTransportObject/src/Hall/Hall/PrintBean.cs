namespace LorveZo.DataTransportObject.Hall.Hall
{
    /// <summary>
    /// 打印实体类
    /// </summary>
    public class PrintBean
    {
        /// <summary>
        /// 打印文字
        /// </summary>
        public string PrintText { get; set; }

        /// <summary>
        /// 文字大小（2中类型根据打印机而模式）
        /// </summary>
        public int Font { get; set; }

        /// <summary>
        /// 字体高度
        /// </summary>
        public int Height { get; set; }

        /// <summary>
        /// 是否是二维码
        /// </summary>
        public bool IsQr { get; set; }

        /// <summary>
        /// 是否加粗
        /// </summary>
        public bool JiacuFlag { get; set; }

        /// <summary>
        /// 字体宽度
        /// </summary>
        public int Width { get; set; }

        /// <summary>
        /// 间隔距离特殊用于打印时靠左开始打印
        /// </summary>
        public int X { get; set; }
    }
}
