/*
 * Maps UserEntity to the user table, registering twenty-eight properties with no extra
 * constraints. Column names, types and nullability all come from Entity Framework conventions.
 */
using System;
using System.Data.Entity.ModelConfiguration;
using LorveZo.Service.Core.Entity;

namespace LorveZo.Service.EntityMaps
{
    public class UserEntityMap : EntityTypeConfiguration<UserEntity>
    {
        public UserEntityMap()
        {
            Property(x => x.Id);
            Property(x => x.Email);
            Property(x => x.Pwd);
            Property(x => x.Is_remember);
            Property(x => x.Is_autologin);
            Property(x => x.Last_login_time);
            Property(x => x.Device_sid);
            Property(x => x.Master_id);
            Property(x => x.Engine_id);
            Property(x => x.Main_user_id);
            Property(x => x.Name);
            Property(x => x.Support_tel);
            Property(x => x.Cmerchant_name);
            Property(x => x.Merchant_name);
            Property(x => x.Industry_id);
            // Token and Pwd are plain columns here; no length or other limit is set for them in
            // this map.
            Property(x => x.Token);
            Property(x => x.Cmerchant_tel);
            Property(x => x.Is_logout);
            Property(x => x.User_id);
            Property(x => x.Domain);
            Property(x => x.Update_time);
            Property(x => x.Is_login);
            Property(x => x.Shop);
            Property(x => x.Is_seat_active_change);
            Property(x => x.Ip);
            Property(x => x.Is_merchant_free);

            // Version and Kernel are set apart from the rest but mapped the same way as the
            // properties above.
            Property(x => x.Version);
            Property(x => x.Kernel);

            ToTable("user");
        }
    }
}
