/*
 * Maps the kitchen package back entity onto table c_kitchen_package_back. Its columns are named
 * with CGood, COrderGood, CGoodsComponent and CGoodsKind prefixes, plus its own Id, Created,
 * Is_delete, COrder_id, Num, Is_chuancai and Pynumber. The mapping matches KitchenPackageEntityMap
 * column for column except for COrderGood_id.
 */
using LorveZo.Service.Core;
using LorveZo.Service.Core.Entity;
using System.Data.Entity.ModelConfiguration;
using System.ComponentModel.DataAnnotations;

namespace LorveZo.Service.EntityMaps
{
    /// <summary>
    /// 数据表c_kitchen_package_back映射
    /// </summary>
    [IgnoreMap]
    public class KitchenPackageBackEntityMap : EntityTypeConfiguration<KitchenPackageBackEntity>
    {
        public KitchenPackageBackEntityMap()
        {
            this.Property(x => x.Id).IsRequired();
            this.Property(x => x.CGood_id).IsRequired();
            this.Property(x => x.CGoodsComponent_goods_id).IsRequired();
            this.Property(x => x.COrderGood_dish_kitchen_status).IsOptional();
            // COrderGood_id is NOT NULL here, so an entity without a COrderGood_id value cannot be
            // saved to this table, while c_kitchen_package accepts one.
            this.Property(x => x.COrderGood_id).IsRequired();
            this.Property(x => x.Created).IsRequired();
            this.Property(x => x.COrderGood_weight).IsOptional();
            this.Property(x => x.COrderGood_update_time).IsOptional();
            // The remark allows at most 50, while reminder status and Pynumber further down allow
            // 255.
            this.Property(x => x.COrderGood_remark).IsOptional().HasMaxLength(50);
            this.Property(x => x.COrderGood_goods_num).IsOptional();
            // Goods type is capped at 10, the tightest limit in this table, so an 11-long value
            // fails validation.
            this.Property(x => x.CGood_goods_type).IsOptional().HasMaxLength(10);
            this.Property(x => x.CGood_good_sn).IsOptional().HasMaxLength(50);
            this.Property(x => x.CGood_name).IsOptional().HasMaxLength(50);
            this.Property(x => x.CGood_unit).IsOptional().HasMaxLength(50);
            this.Property(x => x.CGood_category_id).IsOptional();
            this.Property(x => x.COrderGood_reminder_status).IsOptional().HasMaxLength(255);
            this.Property(x => x.CGood_has_component).IsOptional();
            this.Property(x => x.CGoodsKind_attr_name).IsOptional().HasMaxLength(50);
            // Is_delete, COrder_id and Num must always be set, whereas Is_chuancai may be null.
            this.Property(x => x.Is_delete).IsRequired();
            this.Property(x => x.COrder_id).IsRequired();
            this.Property(x => x.Num).IsRequired();
            this.Property(x => x.Is_chuancai).IsOptional();
            this.Property(x => x.Pynumber).IsOptional().HasMaxLength(255);
            this.ToTable("c_kitchen_package_back");
        }
    }
}
