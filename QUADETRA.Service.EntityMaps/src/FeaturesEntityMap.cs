/*
 * Maps FeaturesEntity onto c_features and registers Pid as a plain scalar column, with no
 * self-referencing relationship configured in this map.
 */
using LorveZo.Service.Core.Entity;
using System.Data.Entity.ModelConfiguration;

namespace LorveZo.Service.EntityMaps
{
    public class FeaturesEntityMap : EntityTypeConfiguration<FeaturesEntity>
    {
        public FeaturesEntityMap()
        {
            Property(x => x.Id);
            Property(x => x.Pid);
            Property(x => x.Name);
            Property(x => x.Alias);
            ToTable("c_features");
        }
    }
}
