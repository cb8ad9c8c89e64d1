/*
 * Maps GoodsDisabledEntity for Entity Framework, registering six properties and binding the entity
 * to the c_goods_disabled table.
 */
using System.Data.Entity.ModelConfiguration;
using LorveZo.Service.Core.Entity;

namespace LorveZo.Service.EntityMaps
{
    public class GoodsDisabledEntityMap : EntityTypeConfiguration<GoodsDisabledEntity>
    {
        public GoodsDisabledEntityMap()
        {
            this.Property(x => x.Id);
            this.Property(x => x.User_id);
            this.Property(x => x.Goods_id);
            this.Property(x => x.Is_done);
            this.Property(x => x.Created);
            this.Property(x => x.Updated);

            // Naming the table here replaces EF's default naming, which derives the table name
            // from the class.
            this.ToTable("c_goods_disabled");
        }
    }
}
