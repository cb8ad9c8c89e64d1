/*
 * Maps the kitchen status record back entity onto table c_kitchen_status_record_back. It uses the
 * same columns and rules as the c_kitchen_status_record map, where every field except Remark and
 * C_order_goods_id must be non-null.
 */
using LorveZo.Service.Core;
using LorveZo.Service.Core.Entity;
using System.Data.Entity.ModelConfiguration;
using System.ComponentModel.DataAnnotations;

namespace LorveZo.Service.EntityMaps
{
    /// <summary>
    /// 数据表c_kitchen_status_record_back映射
    /// </summary>
    [IgnoreMap]
    public class KitchenStatusRecordBackEntityMap : EntityTypeConfiguration<KitchenStatusRecordBackEntity>
    {
        public KitchenStatusRecordBackEntityMap()
        {
            this.Property(x => x.Id).IsRequired();
            this.Property(x => x.Dish_kitchen_status).IsRequired();
            this.Property(x => x.Order_id).IsRequired();
            this.Property(x => x.Has_component).IsRequired();
            this.Property(x => x.Is_component).IsRequired();
            this.Property(x => x.Goods_id).IsRequired();
            this.Property(x => x.Kinds_id).IsRequired();
            this.Property(x => x.Remark).IsOptional().HasMaxLength(255);
            // C_order_goods_id is optional and length-limited to 255, unlike the required Goods_id
            // and Kinds_id, so it is configured differently from them.
            this.Property(x => x.C_order_goods_id).IsOptional().HasMaxLength(255);
            this.Property(x => x.Update_time).IsRequired();
            this.ToTable("c_kitchen_status_record_back");
        }
    }
}
