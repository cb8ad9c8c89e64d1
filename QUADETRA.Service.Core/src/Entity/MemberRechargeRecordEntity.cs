/*
 * Holds one member top-up record: member, staff and customer ids, the pay type, a done flag, the
 * amount, the time, the balance and a remark. Each member is a plain get/set pair over its field
 * with no checks, so nothing here changes a member's balance.
 */
namespace LorveZo.Service.Core.Entity
{
    /// <summary>
    /// 会员充值流水
    /// </summary>
    public class MemberRechargeRecordEntity
    {
        private int _id;

        public int Id
        {
            get { return _id; }
            set { _id = value; }
        }
        private int _member_id;

        /// <summary>
        /// 会员ID
        /// </summary>
        public int Member_id
        {
            get { return _member_id; }
            set { _member_id = value; }
        }
        /// <summary>
        /// Because an unset int reads 0, a record built without Staff_id already matches the 0 that
        /// the comment below uses for no staff.
        /// </summary>
        private int _staff_id;

        /// <summary>
        /// 员工ID(没有则填0)
        /// </summary>
        public int Staff_id
        {
            get { return _staff_id; }
            set { _staff_id = value; }
        }
        /// <summary>
        /// Pay_type is free text, so a value outside the four listed types is kept as given.
        /// </summary>
        private string _pay_type;

        /// <summary>
        /// 充值类型:pos,cash,alipay,wechat
        /// </summary>
        public string Pay_type
        {
            get { return _pay_type; }
            set { _pay_type = value; }
        }
        private int _is_done;

        /// <summary>
        /// 是否微单生成(否：0，是：1)
        /// </summary>
        public int Is_done
        {
            get { return _is_done; }
            set { _is_done = value; }
        }
        private int _custom_id;

        /// <summary>
        /// 商家顾客id
        /// </summary>
        public int Custom_id
        {
            get { return _custom_id; }
            set { _custom_id = value; }
        }
        private decimal _value;

        /// <summary>
        /// 充值金额
        /// </summary>
        public decimal Value
        {
            get { return _value; }
            set { _value = value; }
        }
        private int _created;

        /// <summary>
        /// 充值时间
        /// </summary>
        public int Created
        {
            get { return _created; }
            set { _created = value; }
        }
        /// <summary>
        /// The balance after the top-up is not stored. It equals Balance + Value, for example 100 +
        /// 50 = 150.
        /// </summary>
        private decimal _balance;

        /// <summary>
        /// 充值前账户余额
        /// </summary>
        public decimal Balance
        {
            get { return _balance; }
            set { _balance = value; }
        }
        private string _mark;

        /// <summary>
        /// 备注
        /// </summary>
        public string Mark
        {
            get { return _mark; }
            set { _mark = value; }
        }
    }
}
