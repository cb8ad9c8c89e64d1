/*
 * Maps SettingsEntity to the settings table, registering only its Name and Value properties under
 * Entity Framework's default conventions.
 */
using System.Data.Entity.ModelConfiguration;
using LorveZo.Service.Core.Entity;

namespace LorveZo.Service.EntityMaps
{
    public class SettingsEntityMap : EntityTypeConfiguration<SettingsEntity>
    {
        public SettingsEntityMap()
        {
            Property(x => x.Name);
            Property(x => x.Value);

            ToTable("settings");
        }
    }
}
