/*
 * Maps SnacksBackEntity to the c_snacks_back table with the same property list as the c_snacks
 * map, except that it has no Seat_id.
 */
using System.Data.Entity.ModelConfiguration;
using LorveZo.Service.Core;
using LorveZo.Service.Core.Entity;

namespace LorveZo.Service.EntityMaps
{
    /// <summary>
    /// IgnoreMap comes from the core namespace; what it changes depends on the code that reads it.
    /// </summary>
    [IgnoreMap]
    public class SnacksBackEntityMap : EntityTypeConfiguration<SnacksBackEntity>
    {
        public SnacksBackEntityMap()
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

            ToTable("c_snacks_back");
        }
    }
}
