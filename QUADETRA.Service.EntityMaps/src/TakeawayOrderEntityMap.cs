/*
 * Maps TakeawayOrderEntity to the takeaway_order table for Entity Framework. It registers
 * twenty-three properties with no extra settings: the twenty shared with the takeaway_order_back
 * map, plus three Thirdpart members kept in a separate group.
 */
using System.Data.Entity.ModelConfiguration;
using LorveZo.Service.Core.Entity;

namespace LorveZo.Service.EntityMaps
{
    public class TakeawayOrderEntityMap : EntityTypeConfiguration<TakeawayOrderEntity>
    {
        public TakeawayOrderEntityMap()
        {
            // The this qualifier changes nothing; these calls behave like the unqualified ones in
            // the other maps.
            this.Property(x => x.Id);
            this.Property(x => x.Id_server);
            this.Property(x => x.User_id);
            this.Property(x => x.Order_id);
            this.Property(x => x.Member_id);
            this.Property(x => x.Contect_name);
            this.Property(x => x.Contect_phone);
            this.Property(x => x.Ontime);
            this.Property(x => x.Address);
            this.Property(x => x.Mark);
            this.Property(x => x.Created);
            this.Property(x => x.Earnest);
            this.Property(x => x.Is_pay);
            this.Property(x => x.Cancel_reason);
            this.Property(x => x.Come_from);
            this.Property(x => x.Takeaway_price);
            this.Property(x => x.Print_times);
            this.Property(x => x.Active_arr);
            this.Property(x => x.Pay_type);
            this.Property(x => x.At_once);

            // The Thirdpart_id, Thirdpart_serial and Thirdpart_price columns are mapped only here,
            // not in takeaway_order_back.
            this.Property(x => x.Thirdpart_id);
            this.Property(x => x.Thirdpart_serial);
            this.Property(x => x.Thirdpart_price);

            ToTable("takeaway_order");
        }
    }
}
