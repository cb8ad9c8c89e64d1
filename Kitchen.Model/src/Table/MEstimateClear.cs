namespace Kitchen.Model.Table
{
    /// <summary>
    /// 估清信息
    /// </summary>
    public class MEstimateClear
    {
        /// <summary>
        /// 餐馆主菜ID
        /// </summary>
        public string CGood_id { get; set; }
        /// <summary>
        /// 名称
        /// </summary>
        public string CGood_name { get; set; }
        /// <summary>
        /// 菜品编号
        /// </summary>
        public string CGood_good_sn { get; set; }
        /// <summary>
        /// 估清是否完成
        /// </summary>
        public string CGoodsDisabled_is_done
        {
            // This returns "0" only when stock tracking is on (CGood_is_sale == 1) and a remaining
            // count exists below 1, for example a count of 0. A null count, or tracking off, gives
            // "1".
            get
            {
                // Checking HasValue first keeps a missing count from reading as sold out.
                if (CGood_is_sale == 1 && CGoodsDisabled_remain_number.HasValue && CGoodsDisabled_remain_number.Value < 1)
                {
                    return "0";
                }
                return "1";
            }
        }
        /// <summary>
        /// 是否开启库存管理
        /// </summary>
        public int CGood_is_sale { get; set; }
        /// <summary>
        /// 估清数量
        /// </summary>
        public int? CGoodsDisabled_remain_number { get; set; }
    }
}
