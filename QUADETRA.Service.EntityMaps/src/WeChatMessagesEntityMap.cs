/*
 * Maps WeChatMessagesEntity onto the we_chat_messages table for Entity Framework Code First,
 * storing the user's nickname, head and sex on each message row.
 */
using System.Data.Entity.Core.Mapping;
using System.Data.Entity;
using System.Data.Entity.Validation;
using LorveZo.Service.Core;
using LorveZo.Service.Core.Entity;

namespace LorveZo.Service.EntityMaps
{
	[IgnoreMap]
	public class WeChatMessagesEntityMap : System.Data.Entity.ModelConfiguration.EntityTypeConfiguration<LorveZo.Service.Core.Entity.WeChatMessagesEntity>
	{
		public WeChatMessagesEntityMap()
		{
			 // The key again comes from the Id naming convention, because no HasKey call is made.
			 this.Property(x => x.Id);
			 this.Property(x => x.Server_id);
			 this.Property(x => x.Msg_id);
			 this.Property(x => x.Msg_type);
			 this.Property(x => x.Content);
			 this.Property(x => x.Is_new);
			 this.Property(x => x.User_id);
			 this.Property(x => x.User_nickname);
			 this.Property(x => x.User_head);
			 this.Property(x => x.User_sex);
			 this.Property(x => x.Created);
				 this.ToTable("we_chat_messages");
		}
	}
}
