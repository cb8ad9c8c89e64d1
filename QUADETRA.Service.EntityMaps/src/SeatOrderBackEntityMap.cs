/*
 * Maps seat order back entities to table seat_order_back and marks the map with the IgnoreMap
 * attribute from the Core namespace.
 */
using LorveZo.Service.Core.Entity;
using System.Data.Entity.ModelConfiguration;
using LorveZo.Service.Core;

namespace LorveZo.Service.EntityMaps
{
    [IgnoreMap]
    public class SeatOrderBackEntityMap : EntityTypeConfiguration<SeatOrderBackEntity>
    {
        public SeatOrderBackEntityMap()
        {

            // Listed first, but the order of Property calls does not choose the key; the key comes
            // from the entity class or EF6's naming convention.
            this.Property(x => x.Client_id);
			this.Property(x => x.Order_id);
			this.Property(x => x.Id);
			this.Property(x => x.Seat_id);
			this.Property(x => x.Persons);
			this.Property(x => x.Earnest);
			this.Property(x => x.Cancel_reason);

            this.ToTable("seat_order_back");

        }
    }
}
