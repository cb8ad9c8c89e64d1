/*
 * Maps GoodsRemarkEntity for Entity Framework, registering seven properties and binding the entity
 * to the c_goods_remark table.
 */
using System.Data.Entity.ModelConfiguration;
using LorveZo.Service.Core.Entity;

namespace LorveZo.Service.EntityMaps
{
    public class GoodsRemarkEntityMap : EntityTypeConfiguration<GoodsRemarkEntity>
    {
        public GoodsRemarkEntityMap()
        {
            this.Property(x => x.Id);
            this.Property(x => x.Goods_id);
            this.Property(x => x.Name);
            this.Property(x => x.Mark);
            this.Property(x => x.Group_id);
            this.Property(x => x.Group_name);
            this.Property(x => x.Remark_id);

            // The table name is set explicitly; otherwise EF would derive it from the entity class
            // name.
            this.ToTable("c_goods_remark");
        }
    }
}
