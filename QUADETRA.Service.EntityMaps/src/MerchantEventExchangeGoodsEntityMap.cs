/*
 * Maps MerchantEventExchangeGoodsEntity to the c_merchant_event_exchange_goods table.
 */
using System.Data.Entity.ModelConfiguration;
using LorveZo.Service.Core.Entity;

namespace LorveZo.Service.EntityMaps
{
    public class MerchantEventExchangeGoodsEntityMap : EntityTypeConfiguration<MerchantEventExchangeGoodsEntity>
    {
        public MerchantEventExchangeGoodsEntityMap()
        {
            // No column names are set with HasColumnName, so each column is named after its
            // property under the model's conventions. For example, Event_id maps to a column named
            // Event_id.
            Property(x => x.Id);
            Property(x => x.Event_id);
            Property(x => x.Goods_id);
            Property(x => x.Value);
            Property(x => x.Total);
            Property(x => x.Number);

            ToTable("c_merchant_event_exchange_goods");
        }
    }
}
