/*
 * Maps the order-goods audit entity onto c_order_goods_audit with the Entity Framework fluent API,
 * registering each property with default conventions and naming the table last. Its property list
 * repeats the one in the order-goods back map and adds Batch_id, Active and Js_data.
 */
using System.Data.Entity.ModelConfiguration;
using LorveZo.Service.Core.Entity;


namespace LorveZo.Service.EntityMaps
{
    public class OrderGoodsAuditEntityMap : EntityTypeConfiguration<OrderGoodsAuditEntity>
    {
        public OrderGoodsAuditEntityMap()
        {
            // Id is left to EF's key convention, since no HasKey call is made. Order_id is only a
            // plain column here, because no relationship to the order entity is configured.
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
            Property(x => x.Batch_id);
            Property(x => x.Active);
            Property(x => x.Js_data);
            ToTable("c_order_goods_audit");
        }
    }
}
