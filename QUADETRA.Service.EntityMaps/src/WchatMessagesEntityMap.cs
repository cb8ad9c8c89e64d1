/*
 * Maps WchatMessagesEntity onto the c_wchat_messages table for Entity Framework Code First,
 * listing its scalar properties with no further column settings.
 */
using System.Data.Entity.Core.Mapping;
using System.Data.Entity;
using System.Data.Entity.Validation;
using LorveZo.Service.Core;
using LorveZo.Service.Core.Entity;

namespace LorveZo.Service.EntityMaps
{
	public class WchatMessagesEntityMap : System.Data.Entity.ModelConfiguration.EntityTypeConfiguration<LorveZo.Service.Core.Entity.WchatMessagesEntity>
	{
		public WchatMessagesEntityMap()
		{
			 this.Property(x => x.Id);
			 this.Property(x => x.Server_id);
			 this.Property(x => x.C_wchat_user_id);
			 this.Property(x => x.Msg_id);
			 this.Property(x => x.Msg_type);
			 this.Property(x => x.Content);
			 this.Property(x => x.Is_new);
			 this.Property(x => x.Created);
			 this.Property(x => x.Updated);
			 this.Property(x => x.Source_object);
				 // ToTable fixes the table name. Without it, the name would be derived from the
				 // entity class name.
				 this.ToTable("c_wchat_messages");
		}
	}
}
