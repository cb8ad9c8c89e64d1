/*
 * Maps OrderDiscountRecordEntity to c_order_discount_record. No Id is listed and no HasKey call is
 * made, so EF must find a key by convention or attribute on the entity, or model building fails.
 */
using System.Data.Entity.ModelConfiguration;
using LorveZo.Service.Core.Entity;

namespace LorveZo.Service.EntityMaps
{
    public class OrderDiscountRecordEntityMap 
        :EntityTypeConfiguration<OrderDiscountRecordEntity>
    {
        public OrderDiscountRecordEntityMap()
        {
            this.Property (x => x.Order_id);
            this.Property (x => x.Discount);
            this.Property (x => x.Updated);
            ToTable("c_order_discount_record");
            
        }
    }
}
