/*
 * Maps GoodsRemarkSetingEntity for Entity Framework, registering four properties and binding the
 * entity to the c_goods_remark_seting table.
 */
using System.Data.Entity.ModelConfiguration;
using LorveZo.Service.Core.Entity;

namespace LorveZo.Service.EntityMaps
{
    public class GoodsRemarkSetingEntityMap : EntityTypeConfiguration<GoodsRemarkSetingEntity>
    {
        public GoodsRemarkSetingEntityMap()
        {
            this.Property(x => x.Id);
            this.Property(x => x.Name);
            this.Property(x => x.Mark);
            this.Property(x => x.Created);

            // The table name keeps the "seting" spelling of the class name.
            this.ToTable("c_goods_remark_seting");
        }
    }
}
