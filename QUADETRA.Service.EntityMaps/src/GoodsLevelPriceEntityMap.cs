/*
 * Maps GoodsLevelPriceEntity for Entity Framework, registering five properties and binding the
 * entity to the c_goods_level_price table.
 */
using System.Data.Entity.ModelConfiguration;
using LorveZo.Service.Core.Entity;

namespace LorveZo.Service.EntityMaps
{
    public class GoodsLevelPriceEntityMap : EntityTypeConfiguration<GoodsLevelPriceEntity>
    {
        public GoodsLevelPriceEntityMap()
        {
            this.Property(x => x.Id);
            this.Property(x => x.Goods_id);
            this.Property(x => x.Kind_id);
            this.Property(x => x.Level_id);
            this.Property(x => x.Price);

            // The explicit table name replaces EF's class-derived default.
            this.ToTable("c_goods_level_price");
        }
    }
}
