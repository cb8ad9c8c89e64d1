/*
 * Holds one pending recharge entry for a member: the member ids, the amount, the cashier and code,
 * the platform, whether the charge succeeded, and whether and how it was later replaced. All
 * properties are independent get/set pairs over private fields, with no checks or conversions.
 */
using System.ComponentModel.DataAnnotations;


namespace LorveZo.Service.Core.Entity
{
    /// <summary>
    /// 预充值记录表(用于支付宝、微信支付) 成功完成支付 后不会保存此异常记录,可称 为异常支付记录表 

    /// </summary>
    public class PaymentAliwxRechargeEntity
    {
        private int _id;
        private int _member_id;
        private string _member_sid;
        /// <summary>
        /// Exception_time and Replace_time are strings, so no date parsing or format check happens
        /// here, and writers and readers must agree on the format.
        /// </summary>
        private string _exception_time;
        /// <summary>
        /// Recharge_amount is decimal, and zero or negative amounts are accepted unchanged.
        /// </summary>
        private decimal _recharge_amount;
        private int _cashier_id;
        private string _vcode;
        /// <summary>
        /// Charge_ok starts at 0, which the documented codes read as failure, so a record counts as
        /// failed until it is set to 1.
        /// </summary>
        private int _charge_ok;
        /// <summary>
        /// Is_replace_charge, Replace_type and Replace_time are set separately, so setting the flag
        /// does not fill in the type or the time.
        /// </summary>
        private int _is_replace_charge;
        private string _replace_type;
        private string _replace_time;
        /// <summary>
        /// Platform_id accepts any int, so codes beyond the two documented ones are stored
        /// unchanged.
        /// </summary>
        private int _platform_id;

        public int Id
        {
            set { _id = value; }
            get { return _id; }
        }
        public int Member_id
        {
            set { _member_id = value; }
            get { return _member_id; }
        }
        public string Member_sid
        {
            set { _member_sid = value; }
            get { return _member_sid; }
        }
        /// <summary>
        /// 超时时间
        /// </summary>
        public string Exception_time
        {
            set { _exception_time = value; }
            get { return _exception_time; }
        }
        public decimal Recharge_amount
        {
            set { _recharge_amount = value; }
            get { return _recharge_amount; }
        }
        public int Cashier_id
        {
            set { _cashier_id = value; }
            get { return _cashier_id; }
        }
        public string Vcode
        {
            set { _vcode = value; }
            get { return _vcode; }
        }


        /// <summary>
        /// 是否充值成功 0 : 充值失败 1 : 充值成功 
        /// </summary>
        public int Charge_ok
        {
            set { _charge_ok = value; }
            get { return _charge_ok; }
        }
        public int Is_replace_charge
        {
            set { _is_replace_charge = value; }
            get { return _is_replace_charge; }
        }
        public string Replace_type
        {
            set { _replace_type = value; }
            get { return _replace_type; }
        }
        public string Replace_time
        {
            set { _replace_time = value; }
            get { return _replace_time; }
        }
        /// <summary>
        /// 交易平台类型 1 : 支付宝 2 : 微 信
        /// </summary>
        public int Platform_id
        {
            set { _platform_id = value; }
            get { return _platform_id; }
        }
    }
}
