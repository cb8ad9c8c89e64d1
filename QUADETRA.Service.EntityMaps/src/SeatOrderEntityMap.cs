/*
 * Maps SeatOrderEntity onto the seat_order table for Entity Framework. It lists seven properties
 * with no extra configuration, so column names, types and nullability follow the default
 * conventions.
 */
using System.Data.Entity.ModelConfiguration;
using LorveZo.Service.Core.Entity;

namespace LorveZo.Service.EntityMaps
{
    public class SeatOrderEntityMap : EntityTypeConfiguration<SeatOrderEntity>
    {
        public SeatOrderEntityMap()
        {
            Property(x => x.Client_id);
            Property(x => x.Order_id);
            Property(x => x.Id);
            Property(x => x.Seat_id);
            Property(x => x.Persons);
            Property(x => x.Earnest);
            Property(x => x.Cancel_reason);

            ToTable("seat_order");
        }
    }
}
