/*
 * Maps CallCountEntity onto c_call_count, and all columns, including the two timestamps, take
 * their names and types from Code First conventions because no facet is configured.
 */
using LorveZo.Service.Core.Entity;
using System.Data.Entity.ModelConfiguration;


namespace LorveZo.Service.EntityMaps
{
    public class CallCountEntityMap : EntityTypeConfiguration<CallCountEntity>
    {
        public CallCountEntityMap()
        {
            Property(x => x.Id);
            Property(x => x.User_id);
            Property(x => x.Mobile);
            Property(x => x.Member_id);
            Property(x => x.Num);
            Property(x => x.Created);
            Property(x => x.Updated);
            ToTable("c_call_count");
        }
    }
}
