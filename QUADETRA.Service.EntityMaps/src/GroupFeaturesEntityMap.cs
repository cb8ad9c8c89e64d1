/*
 * Maps GroupFeaturesEntity for Entity Framework, registering five properties and binding the
 * entity to the c_group_features table.
 */
using System.Data.Entity.ModelConfiguration;
using LorveZo.Service.Core.Entity;

namespace LorveZo.Service.EntityMaps
{
    public class GroupFeaturesEntityMap : EntityTypeConfiguration<GroupFeaturesEntity>
    {
        public GroupFeaturesEntityMap()
        {
            this.Property(x => x.Id);
            this.Property(x => x.Feature_id);
            this.Property(x => x.Group_id);
            this.Property(x => x.Data);
            this.Property(x => x.Open);

            // Without this call EF would derive the table name from the entity class name.
            this.ToTable("c_group_features");
        }
    }
}
