/*
 * Maps UserRootFeatureEntity to the user_root_feature table, registering Id, Alias, Name and
 * Feature_id with default conventions and no further constraints.
 */
using System.Data.Entity.ModelConfiguration;
using LorveZo.Service.Core.Entity;

namespace LorveZo.Service.EntityMaps
{
    public class UserRootFeatureEntityMap : EntityTypeConfiguration<UserRootFeatureEntity>
    {
        public UserRootFeatureEntityMap()
        {
            Property(x => x.Id);
            Property(x => x.Alias);
            Property(x => x.Name);
            Property(x => x.Feature_id);

            ToTable("user_root_feature");
        }
    }
}
