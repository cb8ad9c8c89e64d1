/*
 * Maps OrderCorrectRecordEntity to the c_order_correct_record table through EF6 conventions, with
 * Id taken as the key by name. The map adds no lengths, required flags or relationships, so
 * Order_id is configured here only as a plain column.
 */
using System.Data.Entity.ModelConfiguration;
using LorveZo.Service.Core.Entity;

namespace LorveZo.Service.EntityMaps
{
    public class OrderCorrectRecordEntityMap  
        : EntityTypeConfiguration<OrderCorrectRecordEntity>
    {
        public OrderCorrectRecordEntityMap()
        {
            this.Property (x => x.Id);
            this.Property (x => x.Order_id);
            this.Property (x => x.Vcode);
            this.Property (x => x.Active);
            this.Property (x => x.Request_number);
            this.Property (x => x.Correct_number);
            this.Property (x => x.Mark);
            this.Property (x => x.Created);
            this.Property (x => x.Updated);
            ToTable("c_order_correct_record");

        }
    }
}
