using System;
using System.Runtime.Serialization;

namespace LorveZo.Service.Core.Dto
{
    // 交接班dto
    [DataContract]
    public class NewHandOverDto
    {
        #region 获取指定头字段

        /// <summary>
        /// Members carry no Name or Order, so the property name is the wire name and
        /// DataContractSerializer writes them alphabetically. Renaming any property here changes
        /// the contract every peer depends on.
        /// </summary>
        [DataMember]
        public int Id { get; set; }

        /// <summary>
        /// Kept apart from Id, so one handover can hold a local key and a server key at the same
        /// time. A value of 0 is what arrives when the sender leaves the member out.
        /// </summary>
        [DataMember]
        public int Server_id { get; set; }

        /// <summary>
        /// The totals in this header region are plain decimals, not nullable. A missing element
        /// reads as 0, not null, so "not sent" and "zero" look the same to the receiver.
        /// </summary>
        [DataMember]
        public decimal All_balance { get; set; }

        /// <summary>
        /// Cash-in and cash-out are separate members rather than one signed net figure. A consumer
        /// that wants the net must subtract them itself.
        /// </summary>
        [DataMember]
        public decimal All_down_cash { get; set; }

        /// <summary>
        /// Like All_down_cash, this is a non-nullable decimal that defaults to 0 when absent.
        /// </summary>
        [DataMember]
        public decimal All_up_cash { get; set; }

        /// <summary>
        /// Invoice also exists on the order contracts. Matching it by name does not make the two
        /// values add up unless the sender computes them that way.
        /// </summary>
        [DataMember]
        public decimal All_invoice { get; set; }

        #endregion

        #region 获取指定收营统计

        /// <summary>
        /// 前台营业订单数
        /// </summary>
        [DataMember]
        public int Font_business_checked_order_sum { get; set; }

        /// <summary>
        /// 应收账款（台位费）
        /// </summary>
        [DataMember]
        public decimal Font_business_total_consumption { get; set; }

        /// <summary>
        /// 实收金额（台位费）
        /// </summary>
        [DataMember]
        public decimal Font_business_total_realprice { get; set; }

        /// <summary>
        /// 订金（台位费）
        /// </summary>
        [DataMember]
        public decimal Font_business_deposit { get; set; }

        /// <summary>
        /// 抹零金额（台位费）
        /// </summary>
        [DataMember]
        public decimal Font_business_total_debt { get; set; }

        /// <summary>
        /// 免单金额（台位费）
        /// </summary>
        [DataMember]
        public decimal Font_business_total_free { get; set; }

        /// <summary>
        /// 赠送金额（台位费）
        /// </summary>
        [DataMember]
        public decimal Font_business_total_discount { get; set; }

        /// <summary>
        /// 抹零金额（台位费）
        /// </summary>
        [DataMember]
        public decimal Font_business_wipe_discount { get; set; }

        /// <summary>
        /// 会员折扣（台位费）
        /// </summary>
        [DataMember]
        public decimal Font_business_member_discount { get; set; }

        /// <summary>
        /// 整单特权立减优惠（台位费）
        /// </summary>
        [DataMember]
        public decimal Font_business_privilege_discount { get; set; }

        /// <summary>
        /// 活动折扣（台位费）
        /// </summary>
        [DataMember]
        public decimal Font_business_action_discount { get; set; }

        /// <summary>
        /// 以菜抵费（台位费）
        /// </summary>
        [DataMember]
        public decimal Font_business_trade_off { get; set; }

        /// <summary>
        /// 现金（台位费）
        /// </summary>
        [DataMember]
        public decimal Font_business_cash { get; set; }

        /// <summary>
        /// 银行转账（台位费）
        /// </summary>
        [DataMember]
        public decimal Font_business_bank { get; set; }

        /// <summary>
        /// 刷卡金额（台位费）
        /// </summary>
        [DataMember]
        public decimal Font_business_card { get; set; }

        /// <summary>
        /// 微信/支付宝/POS（台位费）
        /// </summary>
        [DataMember]
        public decimal Font_business_online { get; set; }

        /// <summary>
        /// 充值总额
        /// </summary>
        [DataMember]
        public decimal Member_recharge_total { get; set; }

        /// <summary>
        /// 实收充值
        /// </summary>
        [DataMember]
        public decimal Member_recharge_real { get; set; }

        /// <summary>
        /// 现金余额充值
        /// </summary>
        [DataMember]
        public decimal Member_recharge_cash { get; set; }

        /// <summary>
        /// 银行转账余额充值
        /// </summary>
        [DataMember]
        public decimal Member_recharge_bank { get; set; }

        /// <summary>
        /// 微信/支付宝/POS余额充值
        /// </summary>
        [DataMember]
        public decimal Member_recharge_online { get; set; }

        /// <summary>
        /// 赠送金额
        /// </summary>
        [DataMember]
        public decimal Member_recharge_gift { get; set; }

        /// <summary>
        /// 返点金额
        /// </summary>
        [DataMember]
        public decimal Member_recharge_rebates_gift { get; set; }

        /// <summary>
        /// 退押包厢总额
        /// </summary>
        [DataMember]
        public decimal Deposit_unsubscribe_gold_total { get; set; }

        /// <summary>
        /// 现金退押包厢
        /// </summary>
        [DataMember]
        public decimal Deposit_unsubscribe_gold_cash { get; set; }

        /// <summary>
        /// 银行转账退押包厢
        /// </summary>
        [DataMember]
        public decimal Deposit_unsubscribe_gold_bank { get; set; }

        /// <summary>
        /// 刷卡退押包厢
        /// </summary>
        [DataMember]
        public decimal Deposit_unsubscribe_gold_card { get; set; }

        /// <summary>
        /// 微信/支付宝/POS退押包厢
        /// </summary>
        [DataMember]
        public decimal Deposit_unsubscribe_gold_other { get; set; }

        /// <summary>
        /// 押包厢总额
        /// </summary>
        [DataMember]
        public decimal Deposit_total { get; set; }

        /// <summary>
        /// 现金押包厢
        /// </summary>
        [DataMember]
        public decimal Deposit_cash { get; set; }

        /// <summary>
        /// 银行转账押包厢
        /// </summary>
        [DataMember]
        public decimal Deposit_bank { get; set; }

        /// <summary>
        /// 刷卡押包厢
        /// </summary>
        [DataMember]
        public decimal Deposit_card { get; set; }

        /// <summary>
        /// 微信/支付宝/POS押包厢
        /// </summary>
        [DataMember]
        public decimal Deposit_other { get; set; }

        /// <summary>
        /// 还账单数
        /// </summary>
        [DataMember]
        public int Debt_repayment_order_sum { get; set; }

        /// <summary>
        /// 现金还账
        /// </summary>
        [DataMember]
        public decimal Debt_repayment_cash { get; set; }

        /// <summary>
        /// 银行转账还账
        /// </summary>
        [DataMember]
        public decimal Debt_repayment_bank { get; set; }

        /// <summary>
        /// 刷卡还账
        /// </summary>
        [DataMember]
        public decimal Debt_repayment_card { get; set; }

        /// <summary>
        /// 退款总额
        /// </summary>
        [DataMember]
        public decimal Refund_total { get; set; }

        /// <summary>
        /// 点菜退款金额
        /// </summary>
        [DataMember]
        public decimal Refund_order_total { get; set; }

        /// <summary>
        /// 现金点菜退款金额
        /// </summary>
        [DataMember]
        public decimal Refund_order_cash { get; set; }

        /// <summary>
        /// 银行转账点菜退款金额
        /// </summary>
        [DataMember]
        public decimal Refund_order_bank { get; set; }

        /// <summary>
        /// 刷卡退款点菜退款金额
        /// </summary>
        [DataMember]
        public decimal Refund_order_card { get; set; }

        /// <summary>
        /// 微信/支付宝/POS点菜退款金额
        /// </summary>
        [DataMember]
        public decimal Refund_order_other { get; set; }

        /// <summary>
        /// 会员退款金额
        /// </summary>
        [DataMember]
        public decimal Refund_member_cash { get; set; }

        /// <summary>
        /// 非营业费用收入
        /// </summary>
        [DataMember]
        public decimal Nonoperating_income_total { get; set; }

        /// <summary>
        /// 现金非营业费用收入
        /// </summary>
        [DataMember]
        public decimal Nonoperating_income_cash { get; set; }

        /// <summary>
        /// 银行转账非营业费用收入
        /// </summary>
        [DataMember]
        public decimal Nonoperating_income_bank { get; set; }

        /// <summary>
        /// 微信/支付宝/POS非营业费用收入
        /// </summary>
        [DataMember]
        public decimal Nonoperating_income_other { get; set; }

        /// <summary>
        /// 非营业费用支出
        /// </summary>
        [DataMember]
        public decimal Nonoperating_expend_total { get; set; }

        /// <summary>
        /// 现金非营业费用支出
        /// </summary>
        [DataMember]
        public decimal Nonoperating_expend_cash { get; set; }

        /// <summary>
        /// 银行转账非营业费用支出
        /// </summary>
        [DataMember]
        public decimal Nonoperating_expend_bank { get; set; }

        /// <summary>
        /// 微信/支付宝/POS非营业费用支出
        /// </summary>
        [DataMember]
        public decimal Nonoperating_expend_other { get; set; }

        #endregion

        /// <summary>
        /// This is an int flag, not a bool. Any integer passes serialization, so the receiver must
        /// tolerate values outside the ones it expects.
        /// </summary>
        [DataMember]
        public int Is_syn { get; set; }

        /// <summary>
        /// This is a long here and in OrderDto, but a string in OrderBackDto. Values copied between
        /// those types need an explicit conversion.
        /// </summary>
        [DataMember]
        public long Vcode { get; set; }

        /// <summary>
        /// Both Cashier and Cashier_name exist as separate strings. Either may be null, because
        /// reference members are never required by this contract.
        /// </summary>
        [DataMember]
        public string Cashier { get; set; }

        /// <summary>
        /// 开始时间
        /// </summary>
        [DataMember]
        public DateTime Start_date_time { get; set; }
        /// <summary>
        /// 结束时间
        /// </summary>
        [DataMember]
        public DateTime End_date_time { get; set; }
        /// <summary>
        /// 交接班收银名称
        /// </summary>
        [DataMember]
        public string Cashier_name { get; set; }

        /// <summary>
        /// 本地设备编号
        /// </summary>
        [DataMember]
        public string Device_id { get; set; }

        /// <summary>
        /// 是否交班（0：未交班，1：已交班）
        /// </summary>
        [DataMember]
        public int Is_hand_over { get; set; }
    }
}
