/*
 * Maps XmppMessagesReturnEntity onto the xmpp_messages_return table for Entity Framework Code
 * First. Message_id is mapped as a plain column, because no relationship is configured here.
 */
using System.Data.Entity.Core.Mapping;
using System.Data.Entity;
using System.Data.Entity.Validation;
using LorveZo.Service.Core;
using LorveZo.Service.Core.Entity;

namespace LorveZo.Service.EntityMaps
{
	[IgnoreMap]
	public class XmppMessagesReturnEntityMap : System.Data.Entity.ModelConfiguration.EntityTypeConfiguration<LorveZo.Service.Core.Entity.XmppMessagesReturnEntity>
	{
		public XmppMessagesReturnEntityMap()
		{
			 this.Property(x => x.Id);
			 this.Property(x => x.Message_id);
			 this.Property(x => x.Body);
			 this.Property(x => x.To);
			 this.Property(x => x.Time);
				 // Gives an explicit table name in place of the class-derived default.
				 this.ToTable("xmpp_messages_return");
		}
	}
}
