namespace Kitchen.Model.Table
{
    /// <summary>
    /// 称菜
    /// </summary>
    public class MDishWeight
    {
        /// <summary>
        /// ID
        /// </summary>
        public string id { get; set; }
        /// <summary>
        /// 重量
        /// </summary>
        public string weight { get; set; }
    }
}
