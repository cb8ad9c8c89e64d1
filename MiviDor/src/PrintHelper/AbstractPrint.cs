namespace MiviDor.PrintHelper
{
    /// <summary>
    /// 字体枚举
    /// </summary>
    public enum PrintFontEnum
    {
        /// <summary>
        /// Members keep their declared order, so reordering changes their underlying values.
        /// </summary>
        Normal,
        Bold,
        Underline
    }

    /// <summary>
    /// 对齐枚举
    /// </summary>
    public enum PrintAlignEnum
    {
        /// <summary>
        /// Same rule as PrintFontEnum: declared order fixes the values.
        /// </summary>
        Left,
        Right,
        Center
    }
}
