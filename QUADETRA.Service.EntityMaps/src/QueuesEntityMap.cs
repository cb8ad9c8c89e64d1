/*
 * Maps QueuesEntity to the c_queues table through Entity Framework 6 fluent configuration, and the
 * class carries the IgnoreMap attribute.
 */
using System.Data.Entity.ModelConfiguration;
using LorveZo.Service.Core;
using LorveZo.Service.Core.Entity;

namespace LorveZo.Service.EntityMaps
{
    /// <summary>
    /// Queues实体Map
    /// </summary>
    [IgnoreMap]
    public class QueuesEntityMap : EntityTypeConfiguration<QueuesEntity>
    {
        /// <summary>
		/// Queues实体Map
		/// </summary>
        public QueuesEntityMap()
        {
            base.Property(x => x.Id);
            base.Property(x => x.Server_id);
            base.Property(x => x.User_id);
            base.Property(x => x.Name);
            base.Property(x => x.Created);
            base.Property(x => x.Vcode);
            // Number_start, Number_end and Number_standard are stored as three separate columns,
            // and this map enforces no range rule between them.
            base.Property(x => x.Number_start);
            base.Property(x => x.Number_end);
            base.Property(x => x.Number_standard);
            base.Property(x => x.Active);
            base.Property(x => x.Is_delete);
            base.Property(x => x.Pass);
            base.Property(x => x.Unpass);
            base.Property(x => x.Idle);
            base.Property(x => x.Index_num);
            base.Property(x => x.Alias_prefix);
            // This is the last registered property, and ToTable below applies to the whole entity,
            // so its place after the Property calls does not matter.
            base.Property(x => x.Is_syn);
            //表名
            base.ToTable("c_queues");
        }
    }
}
