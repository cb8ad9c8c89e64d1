/*
 * Maps WpfTaskEntity onto the c_wpf_task table for Entity Framework Code First, with five scalar
 * properties and conventional column settings.
 */
using System.Data.Entity.Core.Mapping;
using System.Data.Entity;
using System.Data.Entity.Validation;
using LorveZo.Service.Core;
using LorveZo.Service.Core.Entity;

namespace LorveZo.Service.EntityMaps
{
	[IgnoreMap]
	public class WpfTaskEntityMap : System.Data.Entity.ModelConfiguration.EntityTypeConfiguration<LorveZo.Service.Core.Entity.WpfTaskEntity>
	{
		public WpfTaskEntityMap()
		{
			 this.Property(x => x.Id);
			 this.Property(x => x.Action);
			 this.Property(x => x.Is_done);
			 this.Property(x => x.Updated);
			 this.Property(x => x.Device_sid);
				 // Sets the table name explicitly instead of using the class-derived default.
				 this.ToTable("c_wpf_task");
		}
	}
}
