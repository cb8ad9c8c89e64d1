namespace Kitchen.Model.Table
{
    /// <summary>
    /// 标签菜品：knf_refineddishes
    /// </summary>
    public class MRefinedDishes
    {
        /// <summary>
        /// id
        /// </summary>
        public string RD_ID { get; set; }
        /// <summary>
        /// 菜品分类ID
        /// </summary>
        public string DT_ID { get; set; }
        /// <summary>
        /// 是否是标签
        /// </summary>
        public int RD_IsRefinedDishes { get; set; }
        /// <summary>
        /// 分类名称（视图）
        /// </summary>
        public string DT_Name { get; set; }
    }
}
