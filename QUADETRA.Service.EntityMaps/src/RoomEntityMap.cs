/*
 * Maps room entities to table c_room with five listed properties; with no key set here, the key
 * comes from the entity class or EF6's Id convention.
 */
using LorveZo.Service.Core.Entity;
using System.Data.Entity.ModelConfiguration;

namespace LorveZo.Service.EntityMaps
{
    public class RoomEntityMap : EntityTypeConfiguration<RoomEntity>
    {
        public RoomEntityMap()
        {

            this.Property(x => x.Id);
			this.Property(x => x.Name);
			this.Property(x => x.User_id);
			this.Property(x => x.Minimum);
			this.Property(x => x.Is_billing);

            this.ToTable("c_room");

        }
    }
}
