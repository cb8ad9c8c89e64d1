/*
 * Maps the kitchen package entity onto table c_kitchen_package, with the same columns, optional
 * fields and length limits as c_kitchen_package_back. The one difference is that COrderGood_id may
 * be null here. A change to either map has to be copied to the other by hand, or the two tables
 * drift apart.
 */
using LorveZo.Service.Core;
using LorveZo.Service.Core.Entity;
using System.Data.Entity.ModelConfiguration;
using System.ComponentModel.DataAnnotations;

namespace LorveZo.Service.EntityMaps
{
    /// <summary>
    /// 数据表c_kitchen_package映射
    /// </summary>
    [IgnoreMap]
    public class KitchenPackageEntityMap : EntityTypeConfiguration<KitchenPackageEntity>
    {
        public KitchenPackageEntityMap()
        {
            this.Property(x => x.Id).IsRequired();
            this.Property(x => x.CGood_id).IsRequired();
            this.Property(x => x.CGoodsComponent_goods_id).IsRequired();
            this.Property(x => x.COrderGood_dish_kitchen_status).IsOptional();
            // Optional here but required in the back table, so a row with a null COrderGood_id
            // fits c_kitchen_package but not c_kitchen_package_back.
            this.Property(x => x.COrderGood_id).IsOptional();
            this.Property(x => x.Created).IsRequired();
            this.Property(x => x.COrderGood_weight).IsOptional();
            this.Property(x => x.COrderGood_update_time).IsOptional();
            this.Property(x => x.COrderGood_remark).IsOptional().HasMaxLength(50);
            this.Property(x => x.COrderGood_goods_num).IsOptional();
            // Goods type allows at most 10, while the name, sn and unit allow 50.
            this.Property(x => x.CGood_goods_type).IsOptional().HasMaxLength(10);
            this.Property(x => x.CGood_good_sn).IsOptional().HasMaxLength(50);
            this.Property(x => x.CGood_name).IsOptional().HasMaxLength(50);
            this.Property(x => x.CGood_unit).IsOptional().HasMaxLength(50);
            this.Property(x => x.CGood_category_id).IsOptional();
            this.Property(x => x.COrderGood_reminder_status).IsOptional().HasMaxLength(255);
            this.Property(x => x.CGood_has_component).IsOptional();
            this.Property(x => x.CGoodsKind_attr_name).IsOptional().HasMaxLength(50);
            this.Property(x => x.Is_delete).IsRequired();
            this.Property(x => x.COrder_id).IsRequired();
            this.Property(x => x.Num).IsRequired();
            this.Property(x => x.Is_chuancai).IsOptional();
            // Pynumber is optional and may hold up to 255.
            this.Property(x => x.Pynumber).IsOptional().HasMaxLength(255);
            this.ToTable("c_kitchen_package");
        }
    }
}
