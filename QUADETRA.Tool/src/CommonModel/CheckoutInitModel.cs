/*
 * Plain data holders for the checkout screen. A summary object carries totals and fees as strings
 * and holds a bindable list of orders, each with its goods lines and per-dish consumption items.
 * The constructors create every collection, so fresh instances never have null lists.
 */
using System.Collections.Generic;
using System.Collections.ObjectModel;

namespace LorveZo.Tool.CommonModel
{
    public class CheckoutInitModel
    {
        public CheckoutInitModel()
        {
            // ObservableCollection raises change notifications, so a bound grid updates when
            // orders are added or removed.
            CheckoutOrderModel = new ObservableCollection<CheckoutOrderModel>();
        }

        /// <summary>
        /// 总价
        /// </summary>
        public string TotalAmount { get; set; }

        /// <summary>
        /// 已收金额
        /// </summary>
        public string YiShouMoney {get;set;}

        /// <summary>
        /// 打包费
        /// </summary>
        public string TakeawayPrice {get;set;}

        /// <summary>
        /// 配送费
        /// </summary>
        public string DeliverPrice {get;set;}

        /// <summary>
        /// 餐盒费
        /// </summary>
        public string BoxPrice {get;set;}

        /// <summary>
        /// 打包费
        /// </summary>
        public double PackingCharges { get; set; }

        /// <summary>
        /// 服务费
        /// </summary>
        public string ServicePrice {get;set;}

        /// <summary>
        /// 赠送金额
        /// </summary>
        public string GiveMoney { get; set; }

        /// <summary>
        /// DataGrid的DataSource
        /// </summary>
        public ObservableCollection<CheckoutOrderModel> CheckoutOrderModel { get; set; }
    }

    public class CheckoutOrderModel
    {
        public CheckoutOrderModel()
        {
            GoodsInfo = new List<CheckoutOrderGoods>();
            ConsumeList = new List<CheckoutConsumeItem>();
        }
        /// <summary>
        /// Amounts on an order are kept as display strings, so any arithmetic needs them parsed
        /// first.
        /// </summary>
        public string SeatCode {get;set;}

        public string OrderCode { get; set; }

        public string OrderTime { get; set; }

        public string OrderMoney { get; set; }

        public string DeliverPrice {get;set;}

        public string BoxPrice {get;set;}

        public string CheckoutGiveMoney {get;set;}

        public string CheckoutServicePrice {get;set;}

        public bool IsTakeawayOrder { get; set; }

        public List<CheckoutOrderGoods> GoodsInfo { get; set; }
        /// <summary>
        /// 消费明细（每道菜一项，含赠送标记），供代金券的消费额检查
        /// </summary>
        public List<CheckoutConsumeItem> ConsumeList { get; set; }
    }

    public class CheckoutOrderGoods
    {
        public string GoodsName { get; set; }

        public string GoodsQty { get; set; }

        public string GoodsPrice { get; set; }

        public string GoodsUnit { get; set; }
    }
    /// <summary>
    /// 一道菜的消费：IsGift 为 1 表示赠送
    /// </summary>
    public class CheckoutConsumeItem
    {
        public int IsGift { get; set; }
        /// <summary>
        /// ItemPrice and ItemCount are decimal, unlike the string amounts elsewhere in this file,
        /// so they can be summed without binary rounding error.
        /// </summary>
        public decimal ItemPrice { get; set; }
        public decimal ItemCount { get; set; }
    }
}
