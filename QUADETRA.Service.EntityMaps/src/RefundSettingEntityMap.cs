/*
 * Maps refund settings to table c_refund_setting with six listed properties, none renamed and no
 * relationships configured.
 */
using LorveZo.Service.Core.Entity;
using System.Data.Entity.ModelConfiguration;

namespace LorveZo.Service.EntityMaps
{
    public class RefundSettingEntityMap : EntityTypeConfiguration<RefundSettingEntity>
    {
        public RefundSettingEntityMap()
        {

            this.Property(x => x.Id);
			// These three type columns share names with ones in c_refund_records; nothing here
			// ties the tables together.
			this.Property(x => x.Operation_type);
			this.Property(x => x.Order_type);
			this.Property(x => x.Processing_type);
			this.Property(x => x.Refund_type);
			this.Property(x => x.Value);

            this.ToTable("c_refund_setting");

        }
    }
}
