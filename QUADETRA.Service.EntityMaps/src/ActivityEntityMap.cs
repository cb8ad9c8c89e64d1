/*
 * Maps ActivityEntity onto the c_activity table for Entity Framework, and column names, types and
 * nullability follow Code First conventions because each Property call adds no facet.
 */
using LorveZo.Service.Core.Entity;
using System.Data.Entity.ModelConfiguration;

namespace LorveZo.Service.EntityMaps
{
    public class ActivityEntityMap : EntityTypeConfiguration<ActivityEntity>
    {
        public ActivityEntityMap()
        {
            Property(x => x.Id);
            Property(x => x.Name);
            Property(x => x.Start_time);
            Property(x => x.End_time);
            Property(x => x.Active_type);
            ToTable("c_activity");
        }
    }
}
