/*
 * Maps CronTasksEntity onto cron_tasks for Entity Framework and registers its fourteen properties
 * without facets, so names and types follow Code First conventions.
 */
using LorveZo.Service.Core.Entity;
using System.Data.Entity.ModelConfiguration;

namespace LorveZo.Service.EntityMaps
{
    public class CronTasksEntityMap : EntityTypeConfiguration<CronTasksEntity>
    {
        public CronTasksEntityMap()
        {
            Property(x => x.Id);
            Property(x => x.Jobtype);
            Property(x => x.Title);
            Property(x => x.Data);
            Property(x => x.Name);
            Property(x => x.Created);
            Property(x => x.Notbefore);
            Property(x => x.Fetched);
            Property(x => x.Completed);
            Property(x => x.Failed);
            Property(x => x.Failure_message);
            Property(x => x.Workerkey);
            // Interval and Status get no explicit column type or required flag, like the other
            // properties, so their nullability comes from each CLR property type.
            Property(x => x.Interval);
            Property(x => x.Status);

            ToTable("cron_tasks");
        }
    }
}
