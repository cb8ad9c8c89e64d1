/*
 * Maps the order-goods reason entity onto c_order_goods_reason. Order_id and Order_goods_id are
 * registered as plain columns, since no relationship to the order or order-goods entities is
 * configured here.
 */
using System.Data.Entity.ModelConfiguration;
using LorveZo.Service.Core.Entity;


namespace LorveZo.Service.EntityMaps
{
    public class OrderGoodsReasonEntityMap : EntityTypeConfiguration<OrderGoodsReasonEntity>
    {
        public OrderGoodsReasonEntityMap()
        {
            Property(x => x.Id);
            Property(x => x.Order_id);
            Property(x => x.Order_goods_id);
            Property(x => x.Type_id);
            Property(x => x.Staff_id);
            Property(x => x.Type_reason_id);
            Property(x => x.Reason);
            ToTable("c_order_goods_reason");
        }
    }
}
