/*
 * Maps QueueItemsEntity to the c_queue_items table with Entity Framework 6 fluent configuration,
 * and the class carries the IgnoreMap attribute.
 */
using System.Data.Entity.ModelConfiguration;
using LorveZo.Service.Core;
using LorveZo.Service.Core.Entity;

namespace LorveZo.Service.EntityMaps
{
    /// <summary>
    /// QueueItems实体Map
    /// </summary>
    [IgnoreMap]
    public class QueueItemsEntityMap : EntityTypeConfiguration<QueueItemsEntity>
    {
        /// <summary>
		/// QueueItems实体Map
		/// </summary>
        public QueueItemsEntityMap()
        {
            base.Property(x => x.Id);
            base.Property(x => x.Server_id);
            // Index and From match SQL keywords, but EF quotes identifiers in the SQL it
            // generates, so these columns keep those names.
            base.Property(x => x.Index);
            base.Property(x => x.Queue_id);
            base.Property(x => x.Tel);
            base.Property(x => x.Is_pass);
            base.Property(x => x.Created);
            base.Property(x => x.Vcode);
            base.Property(x => x.Notice_time);
            base.Property(x => x.Is_syn);
            base.Property(x => x.Is_delete);
            base.Property(x => x.Queue_web_id);
            base.Property(x => x.Reserve_code);
            base.Property(x => x.Person_number);
            // These calls do not limit the mapping: EF still maps by convention any other public
            // read-write scalar property on the entity unless Ignore is called.
            base.Property(x => x.Active);
            base.Property(x => x.From);
            base.Property(x => x.Is_order);
            base.Property(x => x.Call_number);
            base.Property(x => x.Pass_time);
            //表名
            base.ToTable("c_queue_items");
        }
    }
}
