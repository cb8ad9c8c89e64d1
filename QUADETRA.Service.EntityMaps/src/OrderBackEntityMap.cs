/*
 * Maps OrderBackEntity onto the c_order_back table with Entity Framework 6, listing each property
 * in the constructor with no further settings. Names, column types and nullability therefore all
 * fall back to EF conventions. Unlike the other maps here, the class carries the IgnoreMap
 * attribute from the core namespace. Whether the mapping applies depends on its being added to a
 * model builder.
 */
using System.Data.Entity.ModelConfiguration;
using LorveZo.Service.Core;
using LorveZo.Service.Core.Entity;

namespace LorveZo.Service.EntityMaps
{
    [IgnoreMap]
    public class OrderBackEntityMap 
        : EntityTypeConfiguration<OrderBackEntity>
    {
        public OrderBackEntityMap()
        {
            // Id becomes the key by naming convention, and none of the calls below adds a
            // constraint, length or default.
            this.Property(x => x.Id);
            this.Property (x => x.Server_id);
            this.Property (x => x.Member_id);
            this.Property (x => x.Rebate);
            this.Property (x => x.Coupon);
            this.Property (x => x.Created);
            this.Property (x => x.Updated);
            this.Property (x => x.Total_price);
            this.Property (x => x.Discount);
            this.Property (x => x.Real_price);
            this.Property (x => x.Final_price);
            this.Property (x => x.Is_done);
            this.Property (x => x.Is_cancel);
            this.Property (x => x.Check_time);
            this.Property (x => x.Check_name);
            this.Property (x => x.Vcode);
            this.Property (x => x.Is_syn);
            this.Property (x => x.Cash_coupon);
            this.Property (x => x.Member_discount);
            this.Property (x => x.Voucher_discount);
            this.Property (x => x.Other_discount);
            this.Property (x => x.Staff_id);
            this.Property (x => x.Anti_action);
            this.Property (x => x.Remark);
            this.Property (x => x.Check_type);
            this.Property (x => x.Feature_discount);
            this.Property (x => x.Privilege_beans);
            this.Property (x => x.Sn);
            this.Property (x => x.Main_order);
            // Flags such as Is_refund, Is_done and Is_cancel get no default values here, so
            // whatever the entity holds at save time is written as is.
            this.Property (x => x.Is_refund);
            this.Property (x => x.Persons);
            this.Property (x => x.Action_discount);
            this.Property (x => x.Bank);
            this.Property (x => x.Card);
            this.Property (x => x.Cash);
            this.Property (x => x.Invoice);
            this.Property (x => x.Upload_time);
            this.Property (x => x.History_id);
            this.Property (x => x.Round_price);
            this.Property (x => x.Cashier_id);
            this.Property (x => x.Exchange_id);
            this.Property (x => x.Spec_type);
            this.Property (x => x.Order_type);
            this.Property (x => x.Mark);
            this.Property (x => x.Reservation_id);
            this.Property (x => x.Order_lock);
            this.Property (x => x.Custom_pay_id);
            this.Property (x => x.Server_change_times);
            this.Property (x => x.Auto_fix);
            this.Property (x => x.Order_from);
            this.Property (x => x.Search_member_keyword);
            // Each name below maps to a column of the same spelling, so renaming any property
            // requires the matching change in c_order_back.
            this.Property (x => x.Fuck_price);
            this.Property (x => x.Pre_price);
            this.Property (x => x.Queue_item_id);
            this.Property (x => x.Change_price);
            this.Property (x => x.Receivable_price);
            this.Property (x => x.Service_charge);
            // The explicit table name overrides the name EF would derive from the class. It must
            // name an existing table, or every query through this entity fails.
            ToTable("c_order_back");
            
        }
    }
}
