using System.Collections.Generic;

namespace WpfClient.Modules.Baidu.Model
{
    /// <summary>
    /// 订单中的一张表（菜品或其他费用）
    /// </summary>
    public class BaiduCart
    {
        /// <summary>
        /// 表名
        /// </summary>
        public string CartName { get; set; }

        /// <summary>
        /// 小计金额
        /// </summary>
        public double CartAmount { get; set; }

        /// <summary>
        /// 菜品或费用
        /// </summary>
        public IList<BaiduFood> Details { get; set; }
    }
}
