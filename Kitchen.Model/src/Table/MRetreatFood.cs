namespace Kitchen.Model.Table
{
    /// <summary>
    /// 退菜单
    /// </summary>
    public class MRetreatFood
    {
        /// <summary>
        /// 条目ID
        /// </summary>
        public string id { get; set; }
        /// <summary>
        /// 类别ID
        /// </summary>
        public string num { get; set; }
    }
}
