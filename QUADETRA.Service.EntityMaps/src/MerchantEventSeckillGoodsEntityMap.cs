/*
 * Maps MerchantEventSeckillGoodsEntity to the c_merchant_event_seckill_goods table.
 */
using System.Data.Entity.ModelConfiguration;
using LorveZo.Service.Core.Entity;

namespace LorveZo.Service.EntityMaps
{
    public class MerchantEventSeckillGoodsEntityMap : EntityTypeConfiguration<MerchantEventSeckillGoodsEntity>
    {
        public MerchantEventSeckillGoodsEntityMap()
        {
            // These calls configure no relationships. Event_id, Goods_id and Kinds_id are only
            // declared as properties here.
            Property(x => x.Id);
            Property(x => x.Event_id);
            Property(x => x.Goods_id);
            Property(x => x.Kinds_id);
            Property(x => x.Value);
            Property(x => x.Total);
            Property(x => x.Number);

            ToTable("c_merchant_event_seckill_goods");
        }
    }
}
