/*
 * Maps the entity for table c_kitchen_out_soft with the same nullability and lengths as the
 * send-message log map, except that this table has no Created column.
 */
using LorveZo.Service.Core;
using LorveZo.Service.Core.Entity;
using System.Data.Entity.ModelConfiguration;
using System.ComponentModel.DataAnnotations;

namespace LorveZo.Service.EntityMaps
{
    /// <summary>
    /// 数据表c_kitchen_out_soft映射
    /// </summary>
    [IgnoreMap]
    public class KitchenOutSoftEntityMap : EntityTypeConfiguration<KitchenOutSoftEntity>
    {
        public KitchenOutSoftEntityMap()
        {
            this.Property(x => x.Id).IsRequired();
            this.Property(x => x.Device_sid).IsOptional().HasMaxLength(50);
            // Ip and Port must be non-null and at most 50 long, and EF rejects a null or longer
            // value on save.
            this.Property(x => x.Ip).IsRequired().HasMaxLength(50);
            this.Property(x => x.Is_suc).IsRequired();
            this.Property(x => x.Msgs).IsOptional().HasMaxLength(500);
            this.Property(x => x.Port).IsRequired().HasMaxLength(50);
            this.Property(x => x.Error_info).IsOptional().HasMaxLength(2000);
            this.Property(x => x.Soft_type).IsRequired();
            this.ToTable("c_kitchen_out_soft");
        }
    }
}
