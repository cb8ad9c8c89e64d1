/*
 * Maps MerchantEventSeckillSettingsEntity to the c_merchant_event_seckill_settings table.
 */
using System.Data.Entity.ModelConfiguration;
using LorveZo.Service.Core.Entity;

namespace LorveZo.Service.EntityMaps
{
    public class MerchantEventSeckillSettingsEntityMap : EntityTypeConfiguration<MerchantEventSeckillSettingsEntity>
    {
        public MerchantEventSeckillSettingsEntityMap()
        {
            // Because no settings are chained, nullability follows the property type, so a
            // nullable property produces a nullable column.
            Property(x => x.Id);
            Property(x => x.Event_id);
            Property(x => x.Store_type);
            Property(x => x.Outtime);
            Property(x => x.Is_member_discount);

            ToTable("c_merchant_event_seckill_settings");
        }
    }
}
