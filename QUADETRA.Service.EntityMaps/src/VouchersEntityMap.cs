/*
 * Maps VouchersEntity onto the c_vouchers table for Entity Framework Code First. Nothing here sets
 * lengths, precision or required flags, so each column takes its shape from convention.
 */
using System.Data.Entity.Core.Mapping;
using System.Linq;
using System.Data.Entity;
using System.Data.Entity.Validation;
using LorveZo.Service.Core;
using LorveZo.Service.Core.Entity;

namespace LorveZo.Service.EntityMaps
{
	public class VouchersEntityMap : System.Data.Entity.ModelConfiguration.EntityTypeConfiguration<LorveZo.Service.Core.Entity.VouchersEntity>
	{
		public VouchersEntityMap()
		{
			 this.Property(x => x.Id);
			 this.Property(x => x.User_id);
			 this.Property(x => x.Name);
			 this.Property(x => x.Start_time);
			 this.Property(x => x.End_time);
			 this.Property(x => x.Consume_times);
			 this.Property(x => x.Coupon_rule_type);
			 // Nothing is chained after these Property calls, so the coupon values keep the
			 // default column type for their CLR type.
			 this.Property(x => x.Coupon_discount_value);
			 this.Property(x => x.Coupon_cash_type);
			 this.Property(x => x.Coupon_cash_value);
			 this.Property(x => x.Count);
			 this.Property(x => x.Url);
				 this.ToTable("c_vouchers");
		}
	}
}
