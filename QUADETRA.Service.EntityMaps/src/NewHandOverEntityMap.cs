/*
 * Maps NewHandOverEntity onto the new_hand_over table with Entity Framework 6 by listing its
 * properties in the constructor and then naming the table. None of the Property calls chains any
 * further setting, so EF conventions and the CLR property types decide column names, types,
 * lengths and nullability. A public property left out of this list is still mapped by convention.
 * The mapping takes effect only once this configuration is added to a model builder's
 * configurations.
 */
using System.Data.Entity.ModelConfiguration;
using LorveZo.Service.Core.Entity;

namespace LorveZo.Service.EntityMaps
{
    public class NewHandOverEntityMap : EntityTypeConfiguration<NewHandOverEntity>
    {
        public NewHandOverEntityMap()
        {
            // No key is configured explicitly. EF convention takes a property named Id as the
            // primary key, so renaming it without declaring another key leaves the entity keyless
            // and model building throws.
            this.Property(x => x.Id);
            this.Property(x => x.Server_id );
            this.Property(x => x.All_balance);
            this.Property(x => x.All_down_cash);
            this.Property(x => x.All_up_cash);
            this.Property(x => x.All_invoice);
            // No IsRequired or IsOptional is set, so each column's nullability follows its
            // property type. Non-nullable value types become NOT NULL columns, while strings and
            // nullable value types may hold null.
            this.Property(x => x.Font_business_checked_order_sum);
            this.Property(x => x.Font_business_total_consumption);
            this.Property(x => x.Font_business_total_realprice);
            this.Property(x => x.Font_business_deposit);
            this.Property(x => x.Font_business_total_debt);
            this.Property(x => x.Font_business_total_free);
            this.Property(x => x.Font_business_total_discount);
            this.Property(x => x.Font_business_wipe_discount);
            this.Property(x => x.Font_business_member_discount);
            this.Property(x => x.Font_business_privilege_discount);
            this.Property(x => x.Font_business_action_discount);
            this.Property(x => x.Font_business_trade_off);
            this.Property(x => x.Font_business_cash);
            this.Property(x => x.Font_business_bank);
            this.Property(x => x.Font_business_card);
            this.Property(x => x.Font_business_online);
            // Column names default to property names, so Member_recharge_total maps to a column of
            // that same name. Renaming a property here or on the entity changes the column EF
            // reads and writes, and the new_hand_over table must change to match.
            this.Property(x => x.Member_recharge_total);
            this.Property(x => x.Member_recharge_real);
            this.Property(x => x.Member_recharge_cash);
            this.Property(x => x.Member_recharge_bank);
            this.Property(x => x.Member_recharge_online);
            this.Property(x => x.Member_recharge_gift);
            this.Property(x => x.Member_recharge_rebates_gift);
            this.Property(x => x.Deposit_unsubscribe_gold_total);
            this.Property(x => x.Deposit_unsubscribe_gold_cash);
            this.Property(x => x.Deposit_unsubscribe_gold_bank);
            this.Property(x => x.Deposit_unsubscribe_gold_card);
            this.Property(x => x.Deposit_unsubscribe_gold_other);
            this.Property(x => x.Deposit_total);
            this.Property(x => x.Deposit_cash);
            this.Property(x => x.Deposit_bank);
            this.Property(x => x.Deposit_card);
            this.Property(x => x.Deposit_other);
            this.Property(x => x.Debt_repayment_order_sum);
            this.Property(x => x.Debt_repayment_cash);
            this.Property(x => x.Debt_repayment_bank);
            this.Property(x => x.Debt_repayment_card);
            this.Property(x => x.Refund_total);
            this.Property(x => x.Refund_order_total);
            this.Property(x => x.Refund_order_cash);
            this.Property(x => x.Refund_order_bank);
            this.Property(x => x.Refund_order_card);
            this.Property(x => x.Refund_order_other);
            this.Property(x => x.Refund_member_cash);
            this.Property(x => x.Nonoperating_income_total);
            this.Property(x => x.Nonoperating_income_cash);
            this.Property(x => x.Nonoperating_income_bank);
            this.Property(x => x.Nonoperating_income_other);
            this.Property(x => x.Nonoperating_expend_total);
            this.Property(x => x.Nonoperating_expend_cash);
            this.Property(x => x.Nonoperating_expend_bank);
            this.Property(x => x.Nonoperating_expend_other);
            this.Property(x => x.Is_syn);
            this.Property(x => x.Vcode);
            this.Property(x => x.Cashier);
            this.Property(x => x.Start_date_time);
            this.Property(x => x.End_date_time);
            this.Property(x => x.Cashier_name);
            this.Property(x => x.Device_id);
            this.Property(x => x.Is_hand_over);
            // The table name is given verbatim. Without this call EF would derive the name from
            // the entity class, which would not match new_hand_over.
            ToTable("new_hand_over");
        }
    }
}
