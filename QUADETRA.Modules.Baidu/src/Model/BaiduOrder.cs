using System.Collections.Generic;

namespace WpfClient.Modules.Baidu.Model
{
    /// <summary>
    /// 从百度历史订单页面解析出的订单
    /// </summary>
    public class BaiduOrder
    {
        /// <summary>
        /// 第几单
        /// </summary>
        public int Num { get; set; }

        /// <summary>
        /// 订单号
        /// </summary>
        public string Id { get; set; }

        /// <summary>
        /// 下单时间
        /// </summary>
        public string OrderTimeFmt { get; set; }

        /// <summary>
        /// 订单金额
        /// </summary>
        public double TotalAfter { get; set; }

        /// <summary>
        /// 订单状态
        /// </summary>
        public int Status { get; set; }

        /// <summary>
        /// 顾客ID
        /// </summary>
        public string RecipientID { get; set; }

        /// <summary>
        /// 顾客姓名
        /// </summary>
        public string RecipientName { get; set; }

        /// <summary>
        /// 顾客电话
        /// </summary>
        public string RecipientPhone { get; set; }

        /// <summary>
        /// 顾客地址
        /// </summary>
        public string RecipientAddress { get; set; }

        /// <summary>
        /// 提供餐具
        /// </summary>
        public string Dinnerware { get; set; }

        /// <summary>
        /// 备注
        /// </summary>
        public string Remark { get; set; }

        /// <summary>
        /// 菜品及费用表
        /// </summary>
        public IList<BaiduCart> CartDetailVos { get; set; }

        /// <summary>
        /// 表的个数
        /// </summary>
        public int CartCount { get; set; }
    }
}
