/*
 * Maps MerchantEventCashCouponEntity to the c_merchant_event_cash_coupon table.
 */
using System.Data.Entity.ModelConfiguration;
using LorveZo.Service.Core.Entity;

namespace LorveZo.Service.EntityMaps
{
    public class MerchantEventCashCouponEntityMap : EntityTypeConfiguration<MerchantEventCashCouponEntity>
    {
        public MerchantEventCashCouponEntityMap()
        {
            // No Property call here chains a setting such as IsRequired or HasMaxLength, so column
            // types, nullability and lengths come from the property types and conventions.
            Property(x => x.Id);
            Property(x => x.Status);
            Property(x => x.Start);
            Property(x => x.End);
            Property(x => x.Sell_price);
            Property(x => x.Par);
            Property(x => x.Name);
            Property(x => x.Mark);
            Property(x => x.Cate_no);

            ToTable("c_merchant_event_cash_coupon");
        }
    }
}
