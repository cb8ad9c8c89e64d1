/*
 * Maps reservation seat entities to table c_reservation_seat; each row holds Reservation_id,
 * Seat_id and Order_id as plain columns, with no declared relationships.
 */
using LorveZo.Service.Core.Entity;
using System.Data.Entity.ModelConfiguration;

namespace LorveZo.Service.EntityMaps
{
    public class ReservationSeatEntityMap : EntityTypeConfiguration<ReservationSeatEntity>
    {
        public ReservationSeatEntityMap()
        {

            this.Property(x => x.Id);
			this.Property(x => x.Reservation_id);
			this.Property(x => x.Seat_id);
			this.Property(x => x.Order_id);

            this.ToTable("c_reservation_seat");

        }
    }
}
