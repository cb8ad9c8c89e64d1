/*
 * Maps GoodsComponentTransactionAuditLogEntity for Entity Framework onto
 * c_goods_component_transaction_audit_log. It registers the same eleven properties as
 * GoodsComponentTransactionLogEntityMap and differs only in entity type and table name.
 */
using System.Data.Entity.ModelConfiguration;
using LorveZo.Service.Core.Entity;

namespace LorveZo.Service.EntityMaps
{
    public class GoodsComponentTransactionAuditLogEntityMap : EntityTypeConfiguration<GoodsComponentTransactionAuditLogEntity>
    {
        public GoodsComponentTransactionAuditLogEntityMap()
        {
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

            // This is the only line that separates this mapping from the transaction log's table.
            this.ToTable("c_goods_component_transaction_audit_log");
        }
    }
}
