/*
 * Maps QueueSettingEntity to the c_queue_setting table with Entity Framework 6, with every setting
 * stored as a plain column, and the class carries the IgnoreMap attribute.
 */
using System.Data.Entity.ModelConfiguration;
using LorveZo.Service.Core;
using LorveZo.Service.Core.Entity;

namespace LorveZo.Service.EntityMaps
{
    ///<summary>
    /// QueueSetting实体Map
    /// </summary>
    [IgnoreMap]
    public class QueueSettingEntityMap : EntityTypeConfiguration<QueueSettingEntity>
    {
        /// <summary>
		/// QueueSetting实体Map
		/// </summary>
        public QueueSettingEntityMap()
        {
            // Each call only registers its property, and none chains IsRequired, HasMaxLength or
            // HasColumnName, so nullability, length and column name all come from the property's
            // own type and name.
            base.Property(x => x.Id);             
            base.Property(x => x.Server_id);             
            base.Property(x => x.User_id);             
            base.Property(x => x.Auto_clear);             
            base.Property(x => x.Clear_time);             
            base.Property(x => x.Play_repeats);             
            base.Property(x => x.Play_interval);             
            base.Property(x => x.Lost_func);             
            base.Property(x => x.Sms_notice);             
            base.Property(x => x.Notice_before);             
            // Sms_content, Arranging_notice_content and Call_notice_content get no length limit
            // here, so if they are strings EF treats them as optional and unbounded.
            base.Property(x => x.Sms_content);             
            base.Property(x => x.Updated);             
            base.Property(x => x.Use_client);             
            base.Property(x => x.Is_online);             
            base.Property(x => x.Earnest);             
            base.Property(x => x.Is_arranging);             
            base.Property(x => x.Arranging_notice_weixin);             
            base.Property(x => x.Arranging_notice_sms);             
            base.Property(x => x.Arranging_notice_voice);             
            base.Property(x => x.Arranging_notice_content);             
            base.Property(x => x.Is_call);             
            base.Property(x => x.Call_notice_weixin);             
            base.Property(x => x.Call_notice_sms);             
            base.Property(x => x.Call_notice_voice);             
            base.Property(x => x.Call_notice_content);             
            // Renaming any of these properties, for example Call_advance_number, changes the
            // column EF reads and writes, so the table must change with it.
            base.Property(x => x.Call_advance_number);             
            //表名
            base.ToTable("c_queue_setting");
        }
    }
}
