/*
 * Maps VoucherOrdersEntity onto the c_voucher_orders table for Entity Framework Code First, once
 * the map is added to a model builder's configurations.
 */
using System.Data.Entity.Core.Mapping;
using System.Data.Entity;
using System.Data.Entity.Validation;
using LorveZo.Service.Core;
using LorveZo.Service.Core.Entity;

namespace LorveZo.Service.EntityMaps
{
	public class VoucherOrdersEntityMap : System.Data.Entity.ModelConfiguration.EntityTypeConfiguration<LorveZo.Service.Core.Entity.VoucherOrdersEntity>
	{
		public VoucherOrdersEntityMap()
		{
			 // With no HasKey call, the key comes from the convention that picks a property named
			 // Id.
			 this.Property(x => x.Id);
			 this.Property(x => x.Voucher_id);
			 this.Property(x => x.Active);
			 this.Property(x => x.Mobile);
			 this.Property(x => x.Number);
			 this.Property(x => x.Start_time);
			 this.Property(x => x.End_time);
			 this.Property(x => x.Created);
			 this.Property(x => x.Is_use);
				 this.ToTable("c_voucher_orders");
		}
	}
}
