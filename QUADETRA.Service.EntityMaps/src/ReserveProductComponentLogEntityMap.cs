/*
 * Maps reserve product component log entities to table c_reserve_product_component_log,
 * registering eleven properties without renaming them.
 */
using LorveZo.Service.Core.Entity;
using System.Data.Entity.ModelConfiguration;
using LorveZo.Service.Core;

namespace LorveZo.Service.EntityMaps
{
    /// <summary>
    /// IgnoreMap comes from LorveZo.Service.Core, hence the extra using; an attribute changes
    /// nothing by itself, only code that looks for it on map classes.
    /// </summary>
    [IgnoreMap]
    public class ReserveProductComponentLogEntityMap : EntityTypeConfiguration<ReserveProductComponentLogEntity>
    {
        public ReserveProductComponentLogEntityMap()
        {

            this.Property(x => x.Id);
			this.Property(x => x.C_Reserve_product_id);
			this.Property(x => x.Goods_id);
			this.Property(x => x.Dish_kitchen_status);
			this.Property(x => x.Goods_num);
			this.Property(x => x.Is_choose);
			this.Property(x => x.Kinds_id);
			this.Property(x => x.Is_chuancai);
			this.Property(x => x.Update_time);
			this.Property(x => x.Is_huacai);
			this.Property(x => x.Choose_id);

            this.ToTable("c_reserve_product_component_log");

        }
    }
}
