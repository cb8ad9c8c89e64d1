/*
 * Maps room service price entities to table c_room_service_prices; C_room_type_id is a plain
 * column, and no relationship to any room type entity is declared.
 */
using LorveZo.Service.Core.Entity;
using System.Data.Entity.ModelConfiguration;

namespace LorveZo.Service.EntityMaps
{
    public class RoomServicePricesEntityMap : EntityTypeConfiguration<RoomServicePricesEntity>
    {
        public RoomServicePricesEntityMap()
        {

            this.Property(x => x.Id);
			this.Property(x => x.C_room_type_id);
			this.Property(x => x.Service_type);
			this.Property(x => x.Value);

            this.ToTable("c_room_service_prices");

        }
    }
}
