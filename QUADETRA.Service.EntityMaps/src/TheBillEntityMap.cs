/*
 * Maps TheBillEntity to the the_bill table, registering ten properties under Entity Framework's
 * default conventions, so each column is named after its property.
 */
using System.Data.Entity.ModelConfiguration;
using LorveZo.Service.Core.Entity;

namespace LorveZo.Service.EntityMaps
{
    public  class TheBillEntityMap : EntityTypeConfiguration<TheBillEntity>
    {
        public TheBillEntityMap()
        {
            Property(x => x.Id);
            Property(x => x.Order_id);
            Property(x => x.Bill_name);
            Property(x => x.Bill_mobile);
            Property(x => x.Bill_remark);
            Property(x => x.Member_id);
            Property(x => x.Member_level);
            Property(x => x.Server_id);
            // Is_syn and Server_order_id are mapped as ordinary columns; nothing here sets
            // defaults or nullability for them.
            Property(x => x.Is_syn);
            Property(x => x.Server_order_id);
            ToTable("the_bill");
        }
    }
}
