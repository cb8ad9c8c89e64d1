namespace WpfClient.Modules.Baidu.Model
{
    /// <summary>
    /// 订单中的一个菜品或一项费用
    /// </summary>
    public class BaiduFood
    {
        /// <summary>
        /// 名称
        /// </summary>
        public string FoodName { get; set; }

        /// <summary>
        /// 原价
        /// </summary>
        public double OriginFoodPrice { get; set; }

        /// <summary>
        /// 实价
        /// </summary>
        public double FoodPrice { get; set; }

        /// <summary>
        /// 数量
        /// </summary>
        public int Count { get; set; }
    }
}
