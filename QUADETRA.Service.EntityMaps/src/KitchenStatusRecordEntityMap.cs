/*
 * Maps the kitchen status record entity onto table c_kitchen_status_record. The column rules are
 * identical to the back table's, so the two maps must be kept in step.
 */
using LorveZo.Service.Core;
using LorveZo.Service.Core.Entity;
using System.Data.Entity.ModelConfiguration;
using System.ComponentModel.DataAnnotations;

namespace LorveZo.Service.EntityMaps
{
    /// <summary>
    /// 数据表c_kitchen_status_record映射
    /// </summary>
    [IgnoreMap]
    public class KitchenStatusRecordEntityMap : EntityTypeConfiguration<KitchenStatusRecordEntity>
    {
        public KitchenStatusRecordEntityMap()
        {
            this.Property(x => x.Id).IsRequired();
            this.Property(x => x.Dish_kitchen_status).IsRequired();
            this.Property(x => x.Order_id).IsRequired();
            this.Property(x => x.Has_component).IsRequired();
            this.Property(x => x.Is_component).IsRequired();
            this.Property(x => x.Goods_id).IsRequired();
            this.Property(x => x.Kinds_id).IsRequired();
            this.Property(x => x.Remark).IsOptional().HasMaxLength(255);
            this.Property(x => x.C_order_goods_id).IsOptional().HasMaxLength(255);
            // Update_time is required, so each saved record needs a value for it.
            this.Property(x => x.Update_time).IsRequired();
            this.ToTable("c_kitchen_status_record");
        }
    }
}
