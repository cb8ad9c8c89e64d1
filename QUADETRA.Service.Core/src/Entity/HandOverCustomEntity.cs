using System;

namespace LorveZo.Service.Core.Entity
{
    /// <summary>
    /// 交班顾客
    /// </summary>
    public class HandOverCustomEntity
    {
        /// <summary>
        /// One per-customer amount row tied to a shift handover through C_hand_over_id.
        /// </summary>
        private int _id;

        public int Id
        {
            get { return _id; }
            set { _id = value; }
        }
        private int _custom_id;

        /// <summary>
        /// 顾客id
        /// </summary>
        public int Custom_id
        {
            get { return _custom_id; }
            set { _custom_id = value; }
        }
        private int _c_hand_over_id;

        /// <summary>
        /// 交班id
        /// </summary>
        public int C_hand_over_id
        {
            get { return _c_hand_over_id; }
            set { _c_hand_over_id = value; }
        }
        /// <summary>
        /// Decimal, so money amounts keep exact cents, while point values share the same column.
        /// </summary>
        private decimal _value;

        /// <summary>
        /// 值数量
        /// </summary>
        public decimal Value
        {
            get { return _value; }
            set { _value = value; }
        }
        /// <summary>
        /// Free text that should match one of the codes listed below. No check is made here.
        /// </summary>
        private string _type;

        /// <summary>
        /// add member_consume 会员消费 member_balance_transfer 会员余额转赠 member_recharge会员充值 member_integral 会员积分 member_account  会员款项
        /// </summary>
        public string Type
        {
            get { return _type; }
            set { _type = value; }
        }
    }
}
