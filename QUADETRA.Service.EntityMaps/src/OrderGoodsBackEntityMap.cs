/*
 * Maps the order-goods back entity onto c_order_goods_back through the Entity Framework fluent
 * API. Its registered properties match the first block of the order-goods map exactly but land in
 * a separate table. No relationship links the two, so this model treats their rows as independent
 * records.
 */
using System.Data.Entity.ModelConfiguration;
using LorveZo.Service.Core.Entity;


namespace LorveZo.Service.EntityMaps
{
    public class OrderGoodsBackEntityMap : EntityTypeConfiguration<OrderGoodsBackEntity>
    {
        public OrderGoodsBackEntityMap()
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
            // The explicit table name overrides the pluralized name EF would otherwise build from
            // the entity class.
            ToTable("c_order_goods_back");
        }
    }
}
