/*
 * Maps reservation entities to table c_reservation, registering thirty-one properties without
 * renaming them; id-suffixed properties such as Seat_id and Order_id stay plain columns, since no
 * relationship is declared.
 */
using LorveZo.Service.Core.Entity;
using System.Data.Entity.ModelConfiguration;

namespace LorveZo.Service.EntityMaps
{
    public class ReservationEntityMap : EntityTypeConfiguration<ReservationEntity>
    {
        public ReservationEntityMap()
        {

            this.Property(x => x.Id);
			this.Property(x => x.Server_id);
			this.Property(x => x.Name);
			this.Property(x => x.Mobile);
			this.Property(x => x.Ontime);
			this.Property(x => x.Created);
			this.Property(x => x.Expired);
			this.Property(x => x.Earnest);
			this.Property(x => x.Is_pay);
			this.Property(x => x.Active);
			this.Property(x => x.Error_code);
			this.Property(x => x.User_id);
			this.Property(x => x.Number);
			this.Property(x => x.Pre_lock_time);
			// c_reservation_seat, mapped separately, also pairs reservations with seats; EF6
			// enforces no link between that table and this Seat_id column.
			this.Property(x => x.Seat_id);
			// With no renaming here, the columns are called From and Use, which are SQL keywords,
			// so hand-written SQL against this table must quote them.
			this.Property(x => x.From);
			this.Property(x => x.Order_id);
			this.Property(x => x.Mark);
			this.Property(x => x.Is_syn);
			this.Property(x => x.Cancel_reason);
			this.Property(x => x.Refund_money);
			this.Property(x => x.Roomtype);
			this.Property(x => x.Is_print);
			this.Property(x => x.Pay_type);
			this.Property(x => x.Use);
			this.Property(x => x.Cancel_time);
			this.Property(x => x.Operator);
			this.Property(x => x.Member_id);
			this.Property(x => x.Cashier_id);
			this.Property(x => x.Staff_id);
			this.Property(x => x.Seat_name);

            this.ToTable("c_reservation");

        }
    }
}
