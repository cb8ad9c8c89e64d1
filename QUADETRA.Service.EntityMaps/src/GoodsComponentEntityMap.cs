/*
 * Maps GoodsComponentEntity for Entity Framework, registering six properties and binding the
 * entity to the c_goods_component table.
 */
using System.Data.Entity.ModelConfiguration;
using LorveZo.Service.Core.Entity;

namespace LorveZo.Service.EntityMaps
{
    public class GoodsComponentEntityMap : EntityTypeConfiguration<GoodsComponentEntity>
    {
        public GoodsComponentEntityMap()
        {
            this.Property(x => x.Id);
            this.Property(x => x.Goods_id);
            this.Property(x => x.Component_goods_id);
            this.Property(x => x.Num);
            this.Property(x => x.Group_id);
            this.Property(x => x.Kinds_id);

            // Without this call EF would derive the table name from the entity class name.
            this.ToTable("c_goods_component");
        }
    }
}
