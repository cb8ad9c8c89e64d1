/*
 * Maps SnacksEntity to the c_snacks table for Entity Framework. The ten listed members take
 * default column mapping, and Seat_id is the one member this map has beyond the c_snacks_back map.
 */
using System.Data.Entity.ModelConfiguration;
using LorveZo.Service.Core.Entity;

namespace LorveZo.Service.EntityMaps
{
    public class SnacksEntityMap : EntityTypeConfiguration<SnacksEntity>
    {
        public SnacksEntityMap()
        {
            Property(x => x.Id);
            Property(x => x.Server_id);
            Property(x => x.Order_id);
            Property(x => x.Created);
            Property(x => x.Mark);
            Property(x => x.Is_pay);
            Property(x => x.Serial);
            Property(x => x.Serial_code);
            Property(x => x.From);
            Property(x => x.Seat_id);

            ToTable("c_snacks");
        }
    }
}
