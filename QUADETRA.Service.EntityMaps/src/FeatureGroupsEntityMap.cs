/*
 * Maps FeatureGroupsEntity onto c_feature_groups, and this map adds no filter on Is_del, so
 * queries through it return rows whatever their Is_del value.
 */
using LorveZo.Service.Core;
using LorveZo.Service.Core.Entity;

using System.Data.Entity.ModelConfiguration;

namespace LorveZo.Service.EntityMaps
{
    public class FeatureGroupsEntityMap : EntityTypeConfiguration<FeatureGroupsEntity>
    {
        public FeatureGroupsEntityMap()
        {
            Property(x => x.Id);
            Property(x => x.User_id);
            Property(x => x.Name);
            Property(x => x.Alias);
            Property(x => x.Is_del);
            ToTable("c_feature_groups");
        }
    }
}
