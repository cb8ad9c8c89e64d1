/*
 * Maps QueuedTasksEntity to the queued_tasks table with Entity Framework 6, and the class carries
 * the IgnoreMap attribute.
 */
using System.Data.Entity.ModelConfiguration;
using LorveZo.Service.Core;
using LorveZo.Service.Core.Entity;

namespace LorveZo.Service.EntityMaps
{
    /// <summary>
    /// QueuedTasks实体Map
    /// </summary>
    [IgnoreMap]
    public class QueuedTasksEntityMap : EntityTypeConfiguration<QueuedTasksEntity>
    {
        /// <summary>
		/// QueuedTasks实体Map
		/// </summary>
        public QueuedTasksEntityMap()
        {
            base.Property(x => x.Id);
            base.Property(x => x.Jobtype);
            base.Property(x => x.Data);
            // Group is an SQL keyword, but EF quotes column names in the SQL it generates, so the
            // name stays as it is.
            base.Property(x => x.Group);
            base.Property(x => x.Reference);
            base.Property(x => x.Created);
            base.Property(x => x.Notbefore);
            base.Property(x => x.Fetched);
            base.Property(x => x.Progress);
            base.Property(x => x.Completed);
            base.Property(x => x.Failed);
            base.Property(x => x.Failure_message);
            // IsRequired is never called, so Workerkey, like every column here, is optional or
            // required only as its property type makes it.
            base.Property(x => x.Workerkey);
            //表名
            base.ToTable("queued_tasks");
        }
    }
}
