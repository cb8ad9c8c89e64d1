/*
 * Maps the order entity onto the c_order table using the Entity Framework fluent API. The
 * constructor registers each scalar property by name and then fixes the table name; none of it
 * takes effect until a model builder is given an instance of this class while the model is being
 * built. No key, relationship or column facet is set here, so every column follows EF's
 * conventions.
 */
using System.Data.Entity.ModelConfiguration;
using LorveZo.Service.Core.Entity;


namespace LorveZo.Service.EntityMaps
{
    public class OrderEntityMap : EntityTypeConfiguration<OrderEntity>
    {
        public OrderEntityMap()
        {
            // With no explicit HasKey call, EF's convention picks the property named Id as the
            // primary key, and an integer key is also treated as store-generated by default.
            Property(x => x.Id);
            // A bare Property call adds no facet. Each column keeps the property's name (Server_id
            // maps to a column named Server_id), the default store type for its CLR type, and
            // nullability that follows whether that type is nullable. Renaming a property in the
            // entity therefore also renames the column EF expects.
            Property(x => x.Server_id);
            Property(x => x.Member_id);
            Property(x => x.Rebate);
            Property(x => x.Coupon);
            Property(x => x.Created);
            Property(x => x.Updated);
            Property(x => x.Total_price);
            Property(x => x.Discount);
            Property(x => x.Real_price);
            Property(x => x.Final_price);
            Property(x => x.Is_done);
            Property(x => x.Is_cancel);
            Property(x => x.Check_time);
            Property(x => x.Check_name);
            Property(x => x.Vcode);
            Property(x => x.Is_syn);
            Property(x => x.Cash_coupon);
            Property(x => x.Member_discount);
            Property(x => x.Give_discount);
            Property(x => x.Recharge_discount);
            Property(x => x.Point_discount);
            Property(x => x.Voucher_discount);
            Property(x => x.Other_discount);
            Property(x => x.Staff_id);
            Property(x => x.Anti_action);
            Property(x => x.Remark);
            Property(x => x.Check_type);
            Property(x => x.Feature_discount);
            Property(x => x.Privilege_beans);
            Property(x => x.Sn);
            Property(x => x.Main_order);
            Property(x => x.Is_refund);
            Property(x => x.Persons);
            Property(x => x.Action_discount);
            Property(x => x.Bank);
            Property(x => x.Card);
            Property(x => x.Cash);
            Property(x => x.Invoice);
            Property(x => x.Upload_time);
            Property(x => x.History_id);
            Property(x => x.Round_price);
            Property(x => x.Cashier_id);
            Property(x => x.Exchange_id);
            Property(x => x.Spec_type);
            Property(x => x.Order_type);
            Property(x => x.Mark);
            Property(x => x.Reservation_id);
            Property(x => x.Order_lock);
            Property(x => x.Custom_pay_id);
            Property(x => x.Server_change_times);
            Property(x => x.Auto_fix);
            Property(x => x.Order_from);
            Property(x => x.Search_member_keyword);
            Property(x => x.Fuck_price);
            Property(x => x.Pre_price);
            Property(x => x.Queue_item_id);
            Property(x => x.Change_price);
            Property(x => x.Receivable_price);
            Property(x => x.Service_charge);
            Property(x => x.Order_audit);
            Property(x => x.Activity_recharge_id);
            Property(x => x.Use_point);
            Property(x => x.Use_point_num);
            // Without this call EF would derive the table name from the entity class name through
            // its pluralizing convention. Here the table is c_order regardless of the class name.
            ToTable("c_order");
        }
    }
}
