/*
 * Maps QueueSeatEntity to the c_queue_seat table with Entity Framework 6, and the class carries
 * the IgnoreMap attribute.
 */
using System.Data.Entity.ModelConfiguration;
using LorveZo.Service.Core;
using LorveZo.Service.Core.Entity;

namespace LorveZo.Service.EntityMaps
{
    /// <summary>
    /// QueueSeat实体Map
    /// </summary>
    [IgnoreMap]
    public class QueueSeatEntityMap : EntityTypeConfiguration<QueueSeatEntity>
    {
        /// <summary>
		/// QueueSeat实体Map
		/// </summary>
        public QueueSeatEntityMap()
        {
            base.Property(x => x.Id);
            base.Property(x => x.Server_id);
            base.Property(x => x.Queue_id);
            base.Property(x => x.Room_type_id);
            base.Property(x => x.Number);
            // No HasColumnType is chained, so Created gets EF's default column type for its
            // property type.
            base.Property(x => x.Created);
            //表名
            base.ToTable("c_queue_seat");
        }
    }
}
