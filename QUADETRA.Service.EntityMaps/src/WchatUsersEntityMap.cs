/*
 * Maps WchatUsersEntity onto the c_wchat_users table for Entity Framework Code First, with every
 * property left at its conventional column settings.
 */
using System.Data.Entity.Core.Mapping;
using System.Data.Entity;
using System.Data.Entity.Validation;
using LorveZo.Service.Core;
using LorveZo.Service.Core.Entity;

namespace LorveZo.Service.EntityMaps
{
	public class WchatUsersEntityMap : System.Data.Entity.ModelConfiguration.EntityTypeConfiguration<LorveZo.Service.Core.Entity.WchatUsersEntity>
	{
		public WchatUsersEntityMap()
		{
			 this.Property(x => x.Id);
			 this.Property(x => x.Nickname);
			 this.Property(x => x.Headimgurl);
			 this.Property(x => x.Sex);
			 this.Property(x => x.Member_id);
			 this.Property(x => x.Msg_num);
			 this.Property(x => x.Not_read_msg_num);
			 this.Property(x => x.Created);
			 this.Property(x => x.Remark);
			 this.Property(x => x.Updated);
				 // The explicit name here replaces the one Code First would otherwise derive from
				 // the class name.
				 this.ToTable("c_wchat_users");
		}
	}
}
