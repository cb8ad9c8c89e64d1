/*
 * Maps MerchantEventCashCouponRecordEntity to the c_merchant_event_cash_coupon_record table
 * through calls made in the constructor.
 */
using System.Data.Entity.ModelConfiguration;
using LorveZo.Service.Core.Entity;

namespace LorveZo.Service.EntityMaps
{
    public class MerchantEventCashCouponRecordEntityMap : EntityTypeConfiguration<MerchantEventCashCouponRecordEntity>
    {
        public MerchantEventCashCouponRecordEntityMap()
        {
            // No HasKey call is made, so the primary key comes from Entity Framework's convention
            // of using a property named Id.
            Property(x => x.Id);
            Property(x => x.Server_id);
            Property(x => x.Event_id);
            Property(x => x.Order_id);
            Property(x => x.Par);
            Property(x => x.Sell_price);
            Property(x => x.Number);
            Property(x => x.Discount_price);
            Property(x => x.Active);
            Property(x => x.Vcode);
            Property(x => x.Created);
            Property(x => x.Updated);
            Property(x => x.Mark);

            // Sets only the table name and leaves the schema at the model default.
            ToTable("c_merchant_event_cash_coupon_record");
        }
    }
}
