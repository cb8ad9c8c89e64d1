/*
 * Maps GoodsComponentTransactionLogEntity for Entity Framework onto
 * c_goods_component_transaction_log. Its property list matches
 * GoodsComponentTransactionAuditLogEntityMap one for one.
 */
using System.Data.Entity.ModelConfiguration;
using LorveZo.Service.Core.Entity;

namespace LorveZo.Service.EntityMaps
{
    public class GoodsComponentTransactionLogEntityMap : EntityTypeConfiguration<GoodsComponentTransactionLogEntity>
    {
        public GoodsComponentTransactionLogEntityMap()
        {
            // These calls set no column names or types, so EF uses the property names and CLR
            // types by convention.
            this.Property(x => x.Id);
            this.Property(x => x.C_order_goods_id);
            this.Property(x => x.Order_id);
            this.Property(x => x.Dish_kitchen_status);
            this.Property(x => x.Is_chuancai);
            this.Property(x => x.Goods_id);
            this.Property(x => x.Is_choose);
            this.Property(x => x.Choose_id);
            this.Property(x => x.Goods_num);
            this.Property(x => x.Update_time);
            this.Property(x => x.Kinds_id);

            this.ToTable("c_goods_component_transaction_log");
        }
    }
}
