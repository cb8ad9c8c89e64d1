/*
 * Maps HandOverEntity for Entity Framework, registering eleven properties and binding the entity
 * to the c_hand_over table.
 */
using System.Data.Entity.ModelConfiguration;
using LorveZo.Service.Core.Entity;

namespace LorveZo.Service.EntityMaps
{
    public class HandOverEntityMap : EntityTypeConfiguration<HandOverEntity>
    {
        public HandOverEntityMap()
        {
            this.Property(x => x.Id);
            this.Property(x => x.Server_id);
            this.Property(x => x.Vcode);
            this.Property(x => x.User_id);
            this.Property(x => x.Cashier_id);
            this.Property(x => x.Start_time);
            this.Property(x => x.End_time);
            this.Property(x => x.Cashier_name);
            this.Property(x => x.Device_id);
            this.Property(x => x.Is_hand_over);
            // Like every other call here, this one only names the property, so column name and
            // type follow EF conventions.
            this.Property(x => x.Body);

            // The explicit table name replaces EF's default, which derives the name from the
            // class.
            this.ToTable("c_hand_over");
        }
    }
}
