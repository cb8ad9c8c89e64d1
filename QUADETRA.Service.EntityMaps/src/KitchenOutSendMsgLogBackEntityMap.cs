/*
 * Maps KitchenOutSendMsgLogBackEntity for Entity Framework onto c_kitchen_out_send_msg_log_back.
 * It is the only map here marked with IgnoreMap.
 */
using System.Data.Entity.ModelConfiguration;
using LorveZo.Service.Core.Entity;
using LorveZo.Service.Core;

namespace LorveZo.Service.EntityMaps
{
    /// <summary>
    /// IgnoreMap comes from LorveZo.Service.Core; what it does depends on the code that reads it.
    /// </summary>
    [IgnoreMap]
    public class KitchenOutSendMsgLogBackEntityMap : EntityTypeConfiguration<KitchenOutSendMsgLogBackEntity>
    {
        public KitchenOutSendMsgLogBackEntityMap()
        {
            this.Property(x => x.Id);
            this.Property(x => x.Created);
            this.Property(x => x.Ip);
            this.Property(x => x.Port);
            this.Property(x => x.Msgs);
            this.Property(x => x.Error_info);
            this.Property(x => x.Device_sid);
            this.Property(x => x.Is_suc);
            this.Property(x => x.Soft_type);

            this.ToTable("c_kitchen_out_send_msg_log_back");
        }
    }
}
