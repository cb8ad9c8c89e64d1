/*
 * Maps AdminersEntity onto the adminers table and registers each property with no length, type or
 * required setting.
 */
using LorveZo.Service.Core;
using LorveZo.Service.Core.Entity;
using System.Data.Entity.ModelConfiguration;

namespace LorveZo.Service.EntityMaps
{
    public class AdminersEntityMap : EntityTypeConfiguration<AdminersEntity>
    {
        public AdminersEntityMap()
        {
            // No HasKey call appears, so Id becomes the primary key through the default Code First
            // key convention.
            Property(x => x.Id);
            Property(x => x.Password);
            Property(x => x.Name);
            Property(x => x.Email);
            Property(x => x.Created);
            Property(x => x.Is_root);
            Property(x => x.Staff_id);
            ToTable("adminers");
        }
    }
}
