/*
 * Sets how Entity Framework maps the kitchen send-message log entity onto table
 * c_kitchen_out_send_msg_log: which columns are NOT NULL and the longest value each length-limited
 * column accepts. No key is declared, so EF's convention of treating the property named Id as the
 * key applies.
 */
using LorveZo.Service.Core;
using LorveZo.Service.Core.Entity;
using System.Data.Entity.ModelConfiguration;
using System.ComponentModel.DataAnnotations;

namespace LorveZo.Service.EntityMaps
{
    /// <summary>
    /// 数据表c_kitchen_out_send_msg_log映射
    /// </summary>
    [IgnoreMap]
    public class KitchenOutSendMsgLogEntityMap : EntityTypeConfiguration<KitchenOutSendMsgLogEntity>
    {
        public KitchenOutSendMsgLogEntityMap()
        {
            this.Property(x => x.Id).IsRequired();
            this.Property(x => x.Created).IsRequired();
            this.Property(x => x.Ip).IsRequired().HasMaxLength(50);
            this.Property(x => x.Port).IsRequired().HasMaxLength(50);
            // Msgs and Error_info may be null, and a value longer than 500 or 2000 fails EF
            // validation when saving.
            this.Property(x => x.Msgs).IsOptional().HasMaxLength(500);
            this.Property(x => x.Error_info).IsOptional().HasMaxLength(2000);
            this.Property(x => x.Device_sid).IsOptional().HasMaxLength(50);
            this.Property(x => x.Is_suc).IsRequired();
            this.Property(x => x.Soft_type).IsRequired();
            this.ToTable("c_kitchen_out_send_msg_log");
        }
    }
}
