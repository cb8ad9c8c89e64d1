/*
 * Maps refund record entities to table c_refund_records, registering twenty properties under their
 * own names with no extra constraints and no relationships.
 */
using LorveZo.Service.Core.Entity;
using System.Data.Entity.ModelConfiguration;

namespace LorveZo.Service.EntityMaps
{
    public class RefundRecordsEntityMap : EntityTypeConfiguration<RefundRecordsEntity>
    {
        public RefundRecordsEntityMap()
        {

            // The key is not set here; EF6 takes it from the entity class or from its naming
            // convention, which picks Id.
            this.Property(x => x.Id);
			this.Property(x => x.User_id);
			this.Property(x => x.Platform);
			this.Property(x => x.Platform_id);
			this.Property(x => x.Payment_type);
			this.Property(x => x.Money);
			this.Property(x => x.Cancel_person_id);
			this.Property(x => x.Refund_person_id);
			this.Property(x => x.Active);
			this.Property(x => x.Account_number);
			this.Property(x => x.Account_name);
			this.Property(x => x.Account_mobile);
			this.Property(x => x.Account_mark);
			this.Property(x => x.Refund_reason);
			// RefundSettingEntityMap also maps Processing_type, Operation_type and Order_type, but
			// no relationship between the two tables is declared in either map.
			this.Property(x => x.Processing_type);
			this.Property(x => x.Refund_proportion);
			this.Property(x => x.Operation_type);
			this.Property(x => x.Order_type);
			this.Property(x => x.Created);
			this.Property(x => x.Updated);

            this.ToTable("c_refund_records");

        }
    }
}
