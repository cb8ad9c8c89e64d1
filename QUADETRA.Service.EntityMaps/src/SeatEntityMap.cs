/*
 * Maps seat entities to table c_seat, registering fourteen properties without renaming them or
 * adding constraints.
 */
using LorveZo.Service.Core.Entity;
using System.Data.Entity.ModelConfiguration;

namespace LorveZo.Service.EntityMaps
{
    public class SeatEntityMap : EntityTypeConfiguration<SeatEntity>
    {
        public SeatEntityMap()
        {

            this.Property(x => x.Id);
			this.Property(x => x.User_id);
			this.Property(x => x.No);
			this.Property(x => x.Qrcode_random);
			this.Property(x => x.Maximum);
			this.Property(x => x.C_room_type_id);
			this.Property(x => x.Active);
			// Reservation_id here and Seat_id in c_reservation are both plain columns; with no
			// relationship configured, EF6 never updates one when the other changes.
			this.Property(x => x.Reservation_id);
			this.Property(x => x.Seat_url);
			this.Property(x => x.Combine_id);
			this.Property(x => x.Code);
			this.Property(x => x.Pre_check_flg);
			this.Property(x => x.Is_del);
			this.Property(x => x.Updated);

            this.ToTable("c_seat");

        }
    }
}
