using System;
namespace LorveZo.Service.Core.Entity
{
    /// <summary>
    /// c_merchant_event_cash_coupon表：商家活动代金券
    /// </summary>
    public class MerchantEventCashCouponEntity
    {
        private int _id;
        /// <summary>
        /// Status is a string, not an enum, so the type places no limit on its values.
        /// </summary>
        private string _status;
        /// <summary>
        /// Start and End are not checked against each other, so End may be set earlier than Start.
        /// </summary>
        private DateTime _start;
        private DateTime _end;
        /// <summary>
        /// Sell_price and Par are float, which stores binary fractions, so an amount such as 0.1 is
        /// not exact and two amounts are best compared with a tolerance rather than ==.
        /// </summary>
        private float _sell_price;
        private float _par;
        private string _name;
        private string _mark;
        private string _cate_no;

        /// <summary>
        /// ID
        /// </summary>
        public int Id
        {
            get { return _id; }
            set { _id = value; }
        }

        /// <summary>
        /// 状态
        /// </summary>
        public string Status
        {
            get { return _status; }
            set { _status = value; }
        }

        /// <summary>
        /// 开始时间
        /// </summary>
        public DateTime Start
        {
            get { return _start; }
            set { _start = value; }
        }

        /// <summary>
        /// 结束时间
        /// </summary>
        public DateTime End
        {
            get { return _end; }
            set { _end = value; }
        }

        /// <summary>
        /// 售价
        /// </summary>
        public float Sell_price
        {
            get { return _sell_price; }
            set { _sell_price = value; }
        }

        /// <summary>
        /// 面值
        /// </summary>
        public float Par
        {
            get { return _par; }
            set { _par = value; }
        }

        /// <summary>
        /// 名称
        /// </summary>
        public string Name
        {
            get { return _name; }
            set { _name = value; }
        }

        /// <summary>
        /// 备注
        /// </summary>
        public string Mark
        {
            get { return _mark; }
            set { _mark = value; }
        }

        /// <summary>
        /// 分类编号
        /// </summary>
        public string Cate_no
        {
            get { return _cate_no; }
            set { _cate_no = value; }
        }
    }
}
