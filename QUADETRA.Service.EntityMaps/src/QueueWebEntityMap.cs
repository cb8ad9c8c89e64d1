/*
 * Maps QueueWebEntity to the c_queue_web table with Entity Framework 6 fluent configuration, and
 * the class carries the IgnoreMap attribute.
 */
using System.Data.Entity.ModelConfiguration;
using LorveZo.Service.Core;
using LorveZo.Service.Core.Entity;

namespace LorveZo.Service.EntityMaps
{
    ///<summary>
    /// QueueWeb实体Map
    /// </summary>
    [IgnoreMap]
    public class QueueWebEntityMap : EntityTypeConfiguration<QueueWebEntity>
    {
        /// <summary>
		/// QueueWeb实体Map
		/// </summary>
        public QueueWebEntityMap()
        {
            // Id becomes the primary key through EF's naming convention, and nothing here declares
            // a key.
            base.Property(x => x.Id);             
            base.Property(x => x.Server_id);             
            base.Property(x => x.User_id);             
            base.Property(x => x.Name);             
            base.Property(x => x.Mobile);             
            base.Property(x => x.Number);             
            base.Property(x => x.Sex);             
            base.Property(x => x.Earnest);             
            // C_queue_item_id and Member_id are mapped as plain columns only, and this map
            // configures no relationship or foreign key for them.
            base.Property(x => x.C_queue_item_id);             
            base.Property(x => x.Is_pay);             
            base.Property(x => x.Password);             
            base.Property(x => x.Member_id);             
            base.Property(x => x.Created);             
            //表名
            base.ToTable("c_queue_web");
        }
    }
}
