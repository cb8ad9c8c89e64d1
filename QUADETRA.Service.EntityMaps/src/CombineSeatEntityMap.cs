/*
 * Maps CombineSeatEntity onto c_combine_seat, where each row holds a Combine_id and Seat_id pair,
 * and no relationships are declared here.
 */
using LorveZo.Service.Core.Entity;
using System.Data.Entity.ModelConfiguration;

namespace LorveZo.Service.EntityMaps
{
    public class CombineSeatEntityMap : EntityTypeConfiguration<CombineSeatEntity>
    {
        public CombineSeatEntityMap()
        {
            Property(x => x.Id);
            Property(x => x.Combine_id);
            Property(x => x.Seat_id);
            ToTable("c_combine_seat");
        }
    }
}
