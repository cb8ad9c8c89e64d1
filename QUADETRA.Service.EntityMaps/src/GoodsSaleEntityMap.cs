/*
 * Maps GoodsSaleEntity for Entity Framework, registering eleven properties and binding the entity
 * to a table.
 */
using System.Data.Entity.ModelConfiguration;
using LorveZo.Service.Core.Entity;

namespace LorveZo.Service.EntityMaps
{
    public class GoodsSaleEntityMap : EntityTypeConfiguration<GoodsSaleEntity>
    {
        public GoodsSaleEntityMap()
        {
            this.Property(x => x.Id);
            this.Property(x => x.Goods_id);
            this.Property(x => x.Sale_type);
            this.Property(x => x.Number);
            this.Property(x => x.Remain_number);
            this.Property(x => x.Updated);
            this.Property(x => x.Back_num);
            this.Property(x => x.Is_serve);
            this.Property(x => x.Server_id);
            this.Property(x => x.Syn_data);
            this.Property(x => x.Syn_time);

            // This table name starts with "f_c_" instead of the "c_" prefix the other maps here
            // use, so queries against this entity go to f_c_goods_sale.
            this.ToTable("f_c_goods_sale");
        }
    }
}
