/*
 * Maps OrderDebtsEntity to c_order_debts with EF6, listing its properties without extra settings.
 * Id becomes the key by naming convention. Mobile, Name and Price take their column types and
 * nullability from their CLR property types.
 */
using System.Data.Entity.ModelConfiguration;
using LorveZo.Service.Core.Entity;

namespace LorveZo.Service.EntityMaps
{
    public class OrderDebtsEntityMap 
        : EntityTypeConfiguration<OrderDebtsEntity>
    {
        public OrderDebtsEntityMap()
        {
            this.Property (x => x.Id);
            this.Property (x => x.Order_id);
            this.Property (x => x.Staff_id);
            this.Property (x => x.Mobile);
            this.Property (x => x.Name);
            this.Property (x => x.Price);
            this.Property (x => x.Active);
            this.Property (x => x.Created);
            this.Property (x => x.Updated);
            this.Property (x => x.Member_id);
            ToTable("c_order_debts");
            
        }
    }
}
