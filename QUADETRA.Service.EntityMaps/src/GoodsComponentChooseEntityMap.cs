/*
 * Maps GoodsComponentChooseEntity for Entity Framework by registering four properties and binding
 * the entity to c_goods_component_choose.
 */
using System.Data.Entity.ModelConfiguration;
using LorveZo.Service.Core.Entity;

namespace LorveZo.Service.EntityMaps
{
    public class GoodsComponentChooseEntityMap : EntityTypeConfiguration<GoodsComponentChooseEntity>
    {
        public GoodsComponentChooseEntityMap()
        {
            this.Property(x => x.Choose_id);
            this.Property(x => x.Good_id);
            this.Property(x => x.Choose_name);
            // None of these Property calls chain further settings, so column names and types come
            // from EF conventions.
            this.Property(x => x.Total);

            this.ToTable("c_goods_component_choose");
        }
    }
}
