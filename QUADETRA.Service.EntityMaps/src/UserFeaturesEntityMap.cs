/*
 * Maps UserFeaturesEntity to the user_features table. It registers six properties, including
 * User_id and Features_pid, with Entity Framework's default conventions and no relationship
 * configuration.
 */
using System.Data.Entity.ModelConfiguration;
using LorveZo.Service.Core.Entity;

namespace LorveZo.Service.EntityMaps
{
    public class UserFeaturesEntityMap : EntityTypeConfiguration<UserFeaturesEntity>
    {
        public UserFeaturesEntityMap()
        {
            Property(x => x.Id);
            Property(x => x.Feature_id);
            Property(x => x.Alias);
            Property(x => x.User_id);
            Property(x => x.Data);
            Property(x => x.Features_pid);

            ToTable("user_features");
        }
    }
}
