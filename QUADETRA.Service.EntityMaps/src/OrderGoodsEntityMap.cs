/*
 * Maps the order-goods entity onto c_order_goods with the Entity Framework fluent API. Each
 * property is registered without facets, and the table name is set at the end. It shares its first
 * block of properties with the audit and back maps and adds Reminder_times and the Operate_ fields
 * that follow.
 */
using System.Data.Entity.ModelConfiguration;
using LorveZo.Service.Core.Entity;


namespace LorveZo.Service.EntityMaps
{
    public class OrderGoodsEntityMap : EntityTypeConfiguration<OrderGoodsEntity>
    {
        public OrderGoodsEntityMap()
        {
            Property(x => x.Id);
            Property(x => x.Order_id);
            Property(x => x.Goods_id);
            Property(x => x.Goods_num);
            Property(x => x.Price);
            Property(x => x.Kinds_id);
            Property(x => x.Is_huacai);
            Property(x => x.Is_delete);
            Property(x => x.Remark);
            Property(x => x.Is_give);
            Property(x => x.Event_id);
            Property(x => x.Huacai_state);
            Property(x => x.Window_id);
            Property(x => x.Seat_id);
            Property(x => x.Update_time);
            Property(x => x.Retail_number);
            Property(x => x.Retail_price);
            Property(x => x.Is_passed);
            Property(x => x.PassedTime);
            Property(x => x.Is_temp_change_price);
            Property(x => x.Reminder_status);
            Property(x => x.Update_number);
            Property(x => x.Weight);
            Property(x => x.Goods_type);
            Property(x => x.Is_print_kitchen);
            Property(x => x.Dish_kitchen_status);
            Property(x => x.Is_chuancai);
            // Because each column name comes from the property name, renaming one of these
            // properties in the entity also renames the column EF expects, unless HasColumnName
            // pins it.
            Property(x => x.Reminder_times);
            Property(x => x.Operate_from);
            Property(x => x.Operate_staff_id);
            Property(x => x.Operate_user_id);
            Property(x => x.Operate_remark);
            ToTable("c_order_goods");
        }
    }
}
