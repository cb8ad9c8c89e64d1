/*
 * Holds one hand-over record as a flat set of figures: business amounts by channel, member
 * recharges, deposits and Deposit_unsubscribe_gold amounts, debt repayments, refunds, and
 * non-operating income and spending, plus cashier, device and time span. Every property reads and
 * writes its own private field, so no total is computed from its parts. Each *_total agrees with
 * its cash, bank, card and other fields only if the caller sets it that way. Counts are ints,
 * amounts decimal and times DateTime, and nothing checks signs, ranges or ordering.
 */
using System;

namespace LorveZo.Service.Core.Entity
{
    public class NewHandOverEntity
    {
        private int _id;

        public int Id
        {
            get { return _id; }
            set { _id = value; }
        }
        /// <summary>
        /// Server_id here is a plain int, so unlike the nullable one on the cash coupon record it
        /// cannot hold null and reads 0 when unset.
        /// </summary>
        private int _server_id;

        public int Server_id
        {
            get { return _server_id; }
            set { _server_id = value; }
        }
        /// <summary>
        /// All_balance, All_down_cash, All_up_cash and All_invoice are independent decimals.
        /// Setting All_up_cash to 100 and All_down_cash to 30 leaves All_balance at 0 until it is
        /// assigned.
        /// </summary>
        private decimal _all_balance;

        public decimal All_balance
        {
            get { return _all_balance; }
            set { _all_balance = value; }
        }
        private decimal _all_down_cash;

        public decimal All_down_cash
        {
            get { return _all_down_cash; }
            set { _all_down_cash = value; }
        }
        private decimal _all_up_cash;

        public decimal All_up_cash
        {
            get { return _all_up_cash; }
            set { _all_up_cash = value; }
        }
        private decimal _all_invoice;

        public decimal All_invoice
        {
            get { return _all_invoice; }
            set { _all_invoice = value; }
        }
        /// <summary>
        /// Font_business_checked_order_sum is an int count, while the Font_business_ amounts after
        /// it are decimal. Any per-order figure derived from them needs a guard for a count of 0,
        /// because decimal division by zero throws DivideByZeroException.
        /// </summary>
        private int _font_business_checked_order_sum;

        public int Font_business_checked_order_sum
        {
            get { return _font_business_checked_order_sum; }
            set { _font_business_checked_order_sum = value; }
        }
        /// <summary>
        /// Font_business_total_consumption and Font_business_total_realprice are stored side by
        /// side. Their difference is not kept as a field and is not checked against the discount
        /// fields below.
        /// </summary>
        private decimal _font_business_total_consumption;

        public decimal Font_business_total_consumption
        {
            get { return _font_business_total_consumption; }
            set { _font_business_total_consumption = value; }
        }
        private decimal _font_business_total_realprice;

        public decimal Font_business_total_realprice
        {
            get { return _font_business_total_realprice; }
            set { _font_business_total_realprice = value; }
        }
        private decimal _font_business_deposit;

        public decimal Font_business_deposit
        {
            get { return _font_business_deposit; }
            set { _font_business_deposit = value; }
        }
        private decimal _font_business_total_debt;

        public decimal Font_business_total_debt
        {
            get { return _font_business_total_debt; }
            set { _font_business_total_debt = value; }
        }
        private decimal _font_business_total_free;

        public decimal Font_business_total_free
        {
            get { return _font_business_total_free; }
            set { _font_business_total_free = value; }
        }
        /// <summary>
        /// Font_business_total_discount is not the sum of the wipe, member, privilege and action
        /// discounts below. With those at 5, 10, 0 and 2 it still reads 0 unless it is set to 17.
        /// </summary>
        private decimal _font_business_total_discount;

        public decimal Font_business_total_discount
        {
            get { return _font_business_total_discount; }
            set { _font_business_total_discount = value; }
        }
        private decimal _font_business_wipe_discount;

        public decimal Font_business_wipe_discount
        {
            get { return _font_business_wipe_discount; }
            set { _font_business_wipe_discount = value; }
        }
        private decimal _font_business_member_discount;

        public decimal Font_business_member_discount
        {
            get { return _font_business_member_discount; }
            set { _font_business_member_discount = value; }
        }
        private decimal _font_business_privilege_discount;

        public decimal Font_business_privilege_discount
        {
            get { return _font_business_privilege_discount; }
            set { _font_business_privilege_discount = value; }
        }
        private decimal _font_business_action_discount;

        public decimal Font_business_action_discount
        {
            get { return _font_business_action_discount; }
            set { _font_business_action_discount = value; }
        }
        /// <summary>
        /// Font_business_trade_off has no sign check, so a negative value is kept as assigned.
        /// </summary>
        private decimal _font_business_trade_off;

        public decimal Font_business_trade_off
        {
            get { return _font_business_trade_off; }
            set { _font_business_trade_off = value; }
        }
        /// <summary>
        /// Font_business_cash, bank, card and online are four separate decimals. No field holds
        /// their sum, and nothing here checks them against Font_business_total_realprice.
        /// </summary>
        private decimal _font_business_cash;

        public decimal Font_business_cash
        {
            get { return _font_business_cash; }
            set { _font_business_cash = value; }
        }
        private decimal _font_business_bank;

        public decimal Font_business_bank
        {
            get { return _font_business_bank; }
            set { _font_business_bank = value; }
        }
        private decimal _font_business_card;

        public decimal Font_business_card
        {
            get { return _font_business_card; }
            set { _font_business_card = value; }
        }
        private decimal _font_business_online;

        public decimal Font_business_online
        {
            get { return _font_business_online; }
            set { _font_business_online = value; }
        }
        /// <summary>
        /// No Member_recharge_ field is computed from the others, and each reads 0 until assigned.
        /// </summary>
        private decimal _member_recharge_total;

        public decimal Member_recharge_total
        {
            get { return _member_recharge_total; }
            set { _member_recharge_total = value; }
        }
        private decimal _member_recharge_real;

        public decimal Member_recharge_real
        {
            get { return _member_recharge_real; }
            set { _member_recharge_real = value; }
        }
        private decimal _member_recharge_cash;

        public decimal Member_recharge_cash
        {
            get { return _member_recharge_cash; }
            set { _member_recharge_cash = value; }
        }
        private decimal _member_recharge_bank;

        public decimal Member_recharge_bank
        {
            get { return _member_recharge_bank; }
            set { _member_recharge_bank = value; }
        }
        private decimal _member_recharge_online;

        public decimal Member_recharge_online
        {
            get { return _member_recharge_online; }
            set { _member_recharge_online = value; }
        }
        /// <summary>
        /// Member_recharge_gift and Member_recharge_rebates_gift are separate fields, so a caller
        /// that wants one combined figure adds them itself.
        /// </summary>
        private decimal _member_recharge_gift;

        public decimal Member_recharge_gift
        {
            get { return _member_recharge_gift; }
            set { _member_recharge_gift = value; }
        }
        private decimal _member_recharge_rebates_gift;

        public decimal Member_recharge_rebates_gift
        {
            get { return _member_recharge_rebates_gift; }
            set { _member_recharge_rebates_gift = value; }
        }
        /// <summary>
        /// Deposit_unsubscribe_gold_total is stored apart from its cash, bank, card and other
        /// fields. Setting Deposit_unsubscribe_gold_cash to 50 leaves the total at 0 until it is
        /// assigned too.
        /// </summary>
        private decimal _deposit_unsubscribe_gold_total;

        public decimal Deposit_unsubscribe_gold_total
        {
            get { return _deposit_unsubscribe_gold_total; }
            set { _deposit_unsubscribe_gold_total = value; }
        }
        private decimal _deposit_unsubscribe_gold_cash;

        public decimal Deposit_unsubscribe_gold_cash
        {
            get { return _deposit_unsubscribe_gold_cash; }
            set { _deposit_unsubscribe_gold_cash = value; }
        }
        private decimal _deposit_unsubscribe_gold_bank;

        public decimal Deposit_unsubscribe_gold_bank
        {
            get { return _deposit_unsubscribe_gold_bank; }
            set { _deposit_unsubscribe_gold_bank = value; }
        }
        private decimal _deposit_unsubscribe_gold_card;

        public decimal Deposit_unsubscribe_gold_card
        {
            get { return _deposit_unsubscribe_gold_card; }
            set { _deposit_unsubscribe_gold_card = value; }
        }
        private decimal _deposit_unsubscribe_gold_other;

        public decimal Deposit_unsubscribe_gold_other
        {
            get { return _deposit_unsubscribe_gold_other; }
            set { _deposit_unsubscribe_gold_other = value; }
        }
        /// <summary>
        /// Deposit_total follows the same pattern: its cash, bank, card and other parts are set one
        /// by one, and nothing keeps them equal to the total.
        /// </summary>
        private decimal _deposit_total;

        public decimal Deposit_total
        {
            get { return _deposit_total; }
            set { _deposit_total = value; }
        }
        private decimal _deposit_cash;

        public decimal Deposit_cash
        {
            get { return _deposit_cash; }
            set { _deposit_cash = value; }
        }
        private decimal _deposit_bank;

        public decimal Deposit_bank
        {
            get { return _deposit_bank; }
            set { _deposit_bank = value; }
        }
        private decimal _deposit_card;

        public decimal Deposit_card
        {
            get { return _deposit_card; }
            set { _deposit_card = value; }
        }
        private decimal _deposit_other;

        public decimal Deposit_other
        {
            get { return _deposit_other; }
            set { _deposit_other = value; }
        }
        /// <summary>
        /// Debt_repayment_order_sum is an int count followed by cash, bank and card amounts; this
        /// group has no other-channel field and no total, unlike the deposit groups.
        /// </summary>
        private int _debt_repayment_order_sum;

        public int Debt_repayment_order_sum
        {
            get { return _debt_repayment_order_sum; }
            set { _debt_repayment_order_sum = value; }
        }
        /// <summary>
        /// Debt_repayment_cash, bank and card are not checked against Debt_repayment_order_sum, so
        /// a count of 0 with nonzero amounts is stored as given.
        /// </summary>
        private decimal _debt_repayment_cash;

        public decimal Debt_repayment_cash
        {
            get { return _debt_repayment_cash; }
            set { _debt_repayment_cash = value; }
        }
        private decimal _debt_repayment_bank;

        public decimal Debt_repayment_bank
        {
            get { return _debt_repayment_bank; }
            set { _debt_repayment_bank = value; }
        }
        private decimal _debt_repayment_card;

        public decimal Debt_repayment_card
        {
            get { return _debt_repayment_card; }
            set { _debt_repayment_card = value; }
        }
        /// <summary>
        /// Refund_total is not computed from Refund_order_total or Refund_member_cash; all three
        /// are assigned separately.
        /// </summary>
        private decimal _refund_total;

        public decimal Refund_total
        {
            get { return _refund_total; }
            set { _refund_total = value; }
        }
        /// <summary>
        /// Refund_order_total and its cash, bank, card and other parts are likewise stored
        /// independently of one another.
        /// </summary>
        private decimal _refund_order_total;

        public decimal Refund_order_total
        {
            get { return _refund_order_total; }
            set { _refund_order_total = value; }
        }
        private decimal _refund_order_cash;

        public decimal Refund_order_cash
        {
            get { return _refund_order_cash; }
            set { _refund_order_cash = value; }
        }
        private decimal _refund_order_bank;

        public decimal Refund_order_bank
        {
            get { return _refund_order_bank; }
            set { _refund_order_bank = value; }
        }
        private decimal _refund_order_card;

        public decimal Refund_order_card
        {
            get { return _refund_order_card; }
            set { _refund_order_card = value; }
        }
        private decimal _refund_order_other;

        public decimal Refund_order_other
        {
            get { return _refund_order_other; }
            set { _refund_order_other = value; }
        }
        private decimal _refund_member_cash;

        public decimal Refund_member_cash
        {
            get { return _refund_member_cash; }
            set { _refund_member_cash = value; }
        }
        /// <summary>
        /// Nonoperating_income_total and Nonoperating_expend_total each sit beside cash, bank and
        /// other parts with no card field, and the class does not net income against expend.
        /// </summary>
        private decimal _nonoperating_income_total;

        public decimal Nonoperating_income_total
        {
            get { return _nonoperating_income_total; }
            set { _nonoperating_income_total = value; }
        }
        private decimal _nonoperating_income_cash;

        public decimal Nonoperating_income_cash
        {
            get { return _nonoperating_income_cash; }
            set { _nonoperating_income_cash = value; }
        }
        private decimal _nonoperating_income_bank;

        public decimal Nonoperating_income_bank
        {
            get { return _nonoperating_income_bank; }
            set { _nonoperating_income_bank = value; }
        }
        private decimal _nonoperating_income_other;

        public decimal Nonoperating_income_other
        {
            get { return _nonoperating_income_other; }
            set { _nonoperating_income_other = value; }
        }
        private decimal _nonoperating_expend_total;

        public decimal Nonoperating_expend_total
        {
            get { return _nonoperating_expend_total; }
            set { _nonoperating_expend_total = value; }
        }
        private decimal _nonoperating_expend_cash;

        public decimal Nonoperating_expend_cash
        {
            get { return _nonoperating_expend_cash; }
            set { _nonoperating_expend_cash = value; }
        }
        private decimal _nonoperating_expend_bank;

        public decimal Nonoperating_expend_bank
        {
            get { return _nonoperating_expend_bank; }
            set { _nonoperating_expend_bank = value; }
        }
        private decimal _nonoperating_expend_other;

        public decimal Nonoperating_expend_other
        {
            get { return _nonoperating_expend_other; }
            set { _nonoperating_expend_other = value; }
        }
        /// <summary>
        /// Is_syn is an int flag, so it accepts any int and reads 0 on a new object.
        /// </summary>
        private int _is_syn;

        public int Is_syn
        {
            get { return _is_syn; }
            set { _is_syn = value; }
        }
        /// <summary>
        /// Vcode is a long here and a string on the cash coupon record, so copying between them
        /// needs long.Parse or ToString; the range here ends at long.MaxValue.
        /// </summary>
        private long _vcode;

        public long Vcode
        {
          get { return _vcode; }
            set { _vcode = value; }
        }
        /// <summary>
        /// Cashier and Cashier_name are separate strings, so setting one does not fill the other.
        /// </summary>
        private string _cashier;

        public string Cashier
        {
            get { return _cashier; }
            set { _cashier = value; }
        }
        /// <summary>
        /// Start_date_time and End_date_time default to DateTime.MinValue with Kind Unspecified. No
        /// check keeps End after Start, so a reversed span is stored as given.
        /// </summary>
        private DateTime _start_date_time;

        public DateTime Start_date_time
        {
            get { return _start_date_time; }
            set { _start_date_time = value; }
        }
        private DateTime _end_date_time;

        public DateTime End_date_time
        {
            get { return _end_date_time; }
            set { _end_date_time = value; }
        }
        private string _cashier_name;

        public string Cashier_name
        {
            get { return _cashier_name; }
            set { _cashier_name = value; }
        }
        /// <summary>
        /// Device_id is free text that stays null until set.
        /// </summary>
        private string _device_id;

        public string Device_id
        {
            get { return _device_id; }
            set { _device_id = value; }
        }
        /// <summary>
        /// Is_hand_over is independent of the two DateTime fields, so setting End_date_time does
        /// not change it.
        /// </summary>
        private int _is_hand_over;

        public int Is_hand_over
        {
            get { return _is_hand_over; }
            set { _is_hand_over = value; }
        }
    }
}
