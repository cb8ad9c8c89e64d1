/*
 * Maps seat call record entities to table c_seat_call_records, registering eleven properties with
 * no renaming and no declared relationships.
 */
using System;
using LorveZo.Service.Core.Entity;
using System.Data.Entity.ModelConfiguration;

namespace LorveZo.Service.EntityMaps
{
    public class SeatCallRecordsEntityMap : EntityTypeConfiguration<SeatCallRecordsEntity>
    {
        public SeatCallRecordsEntityMap()
        {

            this.Property(x => x.Id);
			this.Property(x => x.Role);
			this.Property(x => x.Staff_id);
			this.Property(x => x.Staff_name);
			this.Property(x => x.Action);
			this.Property(x => x.Content);
			this.Property(x => x.Seat_id);
			this.Property(x => x.Is_done);
			// As in c_reservation, the From property yields a column named From, a SQL keyword
			// that hand-written queries must quote.
			this.Property(x => x.From);
			this.Property(x => x.Created);
			this.Property(x => x.Updated);

            this.ToTable("c_seat_call_records");

        }
    }
}
