/*
 * Maps GoodsWeimodCodeEntity for Entity Framework, registering three properties and binding the
 * entity to the c_goods_weimod_code table.
 */
using System.Data.Entity.ModelConfiguration;
using LorveZo.Service.Core.Entity;

namespace LorveZo.Service.EntityMaps
{
    public class GoodsWeimodCodeEntityMap : EntityTypeConfiguration<GoodsWeimodCodeEntity>
    {
        public GoodsWeimodCodeEntityMap()
        {
            this.Property(x => x.Id);
            this.Property(x => x.Order_id);
            this.Property(x => x.Code);

            // The explicit table name replaces EF's class-derived default.
            this.ToTable("c_goods_weimod_code");
        }
    }
}
