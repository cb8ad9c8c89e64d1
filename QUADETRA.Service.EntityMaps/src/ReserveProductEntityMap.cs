/*
 * Maps reserve product entities to table c_reserve_product with sixteen listed properties;
 * reservation, goods and order ids are plain values, not configured relationships.
 */
using LorveZo.Service.Core.Entity;
using System.Data.Entity.ModelConfiguration;

namespace LorveZo.Service.EntityMaps
{
    public class ReserveProductEntityMap : EntityTypeConfiguration<ReserveProductEntity>
    {
        public ReserveProductEntityMap()
        {

            // c_reserve_product_component_log has a C_Reserve_product_id column, but neither map
            // declares a relationship between the two tables.
            this.Property(x => x.Id);
			this.Property(x => x.Reservation_id);
			this.Property(x => x.Goods_id);
			this.Property(x => x.Price);
			this.Property(x => x.Number);
			this.Property(x => x.Mark);
			this.Property(x => x.Kinds_id);
			this.Property(x => x.Event_id);
			this.Property(x => x.Order_id);
			this.Property(x => x.Is_huacai);
			this.Property(x => x.Is_give);
			this.Property(x => x.Is_delete);
			this.Property(x => x.Retail_number);
			this.Property(x => x.Retail_price);
			this.Property(x => x.Weight);
			this.Property(x => x.Goods_type);

            this.ToTable("c_reserve_product");

        }
    }
}
