/*
 * Maps GoodsKindsEntity for Entity Framework, registering eight properties and binding the entity
 * to the c_goods_kinds table.
 */
using System.Data.Entity.ModelConfiguration;
using LorveZo.Service.Core.Entity;

namespace LorveZo.Service.EntityMaps
{
    public class GoodsKindsEntityMap : EntityTypeConfiguration<GoodsKindsEntity>
    {
        public GoodsKindsEntityMap()
        {
            this.Property(x => x.Id);
            this.Property(x => x.Goods_id);
            this.Property(x => x.Sub_code);
            this.Property(x => x.Price);
            this.Property(x => x.Number);
            this.Property(x => x.Attr_name);
            this.Property(x => x.Modified);
            // None of the calls above chain settings such as length or required, so each column
            // follows EF conventions.
            this.Property(x => x.Member_price_type);

            this.ToTable("c_goods_kinds");
        }
    }
}
