/*
 * Maps MerchantEventDiscountEntity to the c_merchant_event_discount table.
 */
using System.Data.Entity.ModelConfiguration;
using LorveZo.Service.Core.Entity;

namespace LorveZo.Service.EntityMaps
{
    public class MerchantEventDiscountEntityMap : EntityTypeConfiguration<MerchantEventDiscountEntity>
    {
        public MerchantEventDiscountEntityMap()
        {
            Property(x => x.Id);
            Property(x => x.Event_id);
            Property(x => x.Goods_range);
            Property(x => x.Even_range);
            Property(x => x.Join_point);
            Property(x => x.Value);
            Property(x => x.Online_value);
            Property(x => x.Offline_value);
            Property(x => x.Is_member_discount);

            // Without this call, the table name would come from the entity class name under the
            // model's conventions, which may pluralize it.
            ToTable("c_merchant_event_discount");
        }
    }
}
