namespace Kitchen.Model.Table
{
    /// <summary>
    /// 批量切菜
    /// </summary>
    public class MDish
    {
        /// <summary>
        /// ID
        /// </summary>
        public string[] id { get; set; }
        /// <summary>
        /// 厨待状态
        /// </summary>
        public string COrderGood_dish_kitchen_status { get; set; }
    }
}
