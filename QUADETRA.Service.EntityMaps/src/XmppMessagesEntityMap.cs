/*
 * Maps XmppMessagesEntity onto the xmpp_messages table for Entity Framework Code First, leaving
 * column names at their property-name default.
 */
using System.Data.Entity.Core.Mapping;
using System.Data.Entity;
using System.Data.Entity.Validation;
using LorveZo.Service.Core;
using LorveZo.Service.Core.Entity;

namespace LorveZo.Service.EntityMaps
{
	[IgnoreMap]
	public class XmppMessagesEntityMap : System.Data.Entity.ModelConfiguration.EntityTypeConfiguration<LorveZo.Service.Core.Entity.XmppMessagesEntity>
	{
		public XmppMessagesEntityMap()
		{
			 // Id is the key by convention, and no HasKey call overrides it.
			 this.Property(x => x.Id);
			 this.Property(x => x.From);
			 this.Property(x => x.Body);
			 this.Property(x => x.Time);
			 this.Property(x => x.Queue_task_id);
				 this.ToTable("xmpp_messages");
		}
	}
}
