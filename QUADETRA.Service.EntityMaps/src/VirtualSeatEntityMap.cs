/*
 * Maps VirtualSeatEntity to the c_virtual_seat table. Is_del and Updated are registered like the
 * other three properties, with no default values set here.
 */
using System.Data.Entity.ModelConfiguration;
using LorveZo.Service.Core.Entity;

namespace LorveZo.Service.EntityMaps
{
    public class VirtualSeatEntityMap : EntityTypeConfiguration<VirtualSeatEntity>
    {
        public VirtualSeatEntityMap()
        {
            Property(x => x.Id);
            Property(x => x.User_id);
            Property(x => x.No);
            Property(x => x.Is_del);
            Property(x => x.Updated);

            ToTable("c_virtual_seat");
        }
    }
}
