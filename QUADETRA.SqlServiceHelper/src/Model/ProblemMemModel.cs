/*
 * Holds one problem member record from a recharge, each property tied to a DataField key. The four
 * charge and replace properties store into private fields and then raise a change notification
 * through the NotifyObject base, so subscribers to that base see edits to them. The other
 * properties are plain auto-properties that notify nothing.
 */
using DtoMapDtoModel;
using LorveZo.DataTransportObject;
using LorveZo.Tool.Common;

namespace LorveZo.SqlServiceHelper.Model
{
    /// <summary>
    /// 问题会员对象
    /// </summary> 
    public class ProblemMemModel : NotifyObject
    {
        /// <summary>
        /// id
        /// </summary>
        [DataField("id")]
        public int Id { get; set; }

        /// <summary>
        /// 会员id
        /// </summary>
        [DataField("member_id")]
        public int MemberId { get; set; }

        /// <summary>
        /// 会员sid
        /// </summary>
        [DataField("member_sid")]
        public string MemberSid { get; set; }

        /// <summary>
        /// 异常时间
        /// </summary>
        [DataField("exception_time")]
        public string ExceptionTime { get; set; }

        /// <summary>
        /// 充值面额
        /// </summary>
        [DataField("recharge_amount")]
        public string RechargeAmount { get; set; }

        /// <summary>
        /// 收银员编号
        /// </summary>
        [DataField("cashier_id")]
        public int CashierId { get; set; }

        /// <summary>
        /// 收银员姓名
        /// </summary>
        [DataField("cashier_name")]
        public string CashierName { get; set; }

        /// <summary>
        /// 验证码
        /// </summary>
        [DataField("vcode")]
        public string Vcode { get; set; }

        /// <summary>
        /// 是否充值成功
        /// </summary>
        [DataField("charge_ok")]
        public int ChargeOk
        {
            // Returns the backing field, which is 0 until a value is assigned.
            get { return _chargeOk; }
            // Stores the value first and then raises, so a handler that reads ChargeOk already
            // sees the new value. There is no equality check, so assigning the same value again
            // still notifies.
            set
            {
                _chargeOk = value;
                // The literal must stay equal to the property name; renaming the property does not
                // update this string.
                RaisePropertyChangedEvent("ChargeOk");
            }
        }

        /// <summary>
        /// 是否充值补单
        /// </summary>
        [DataField("is_replace_charge")]
        public int IsReplaceCharge
        {
            get { return _isReplaceCharge; }
            // Uses the same store-then-notify order as ChargeOk and raises the name
            // IsReplaceCharge on every assignment.
            set
            {
                _isReplaceCharge = value;
                RaisePropertyChangedEvent("IsReplaceCharge");
            }
        }

        /// <summary>
        /// 补单类型
        /// </summary>
        [DataField("replace_type")]
        public string ReplaceType
        {
            // Returns null until a value is assigned, as with any string field.
            get { return _replaceType; }
            set
            {
                _replaceType = value;
                RaisePropertyChangedEvent("ReplaceType");
            }
        }

        /// <summary>
        /// 补单时间
        /// </summary>
        [DataField("replace_time")]
        public string ReplaceTime
        {
            get { return _replaceTime; }
            // Also notifies on every assignment, including null or an unchanged string.
            set
            {
                _replaceTime = value;
                RaisePropertyChangedEvent("ReplaceTime");
            }
        }

        /// <summary>
        /// 平台ID
        /// </summary>     
        [DataField("platfrom_id")]
        public int PlatformId { get; set; }

        /// <summary>
        /// Backing fields for the four notifying properties. Only their setters write them, so
        /// assigning these fields directly would skip the notification.
        /// </summary>
        private int _chargeOk;
        private int _isReplaceCharge;
        /// <summary>
        /// 补单类型
        /// </summary>
        private string _replaceType;
        private string _replaceTime;

       
    }
}
