/*
 * Maps GoodsComponentChooseDetailEntity for Entity Framework: the constructor registers four
 * properties and binds the entity to the c_goods_component_choose_detail table.
 */
using System.Data.Entity.ModelConfiguration;
using LorveZo.Service.Core.Entity;

namespace LorveZo.Service.EntityMaps
{
    public class GoodsComponentChooseDetailEntityMap : EntityTypeConfiguration<GoodsComponentChooseDetailEntity>
    {
        public GoodsComponentChooseDetailEntityMap()
        {
            this.Property(x => x.Id);
            this.Property(x => x.Choose_id);
            this.Property(x => x.Good_id);
            this.Property(x => x.Kind_id);

            // Naming the table explicitly keeps EF from deriving the table name from the entity
            // class name.
            this.ToTable("c_goods_component_choose_detail");
        }
    }
}
