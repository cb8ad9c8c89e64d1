/*
 * Maps TakeawayOrderBackEntity to the takeaway_order_back table, registering twenty properties
 * with default Entity Framework conventions. The list matches the first twenty properties of the
 * takeaway_order map, without the three Thirdpart members.
 */
using System.Data.Entity.ModelConfiguration;
using LorveZo.Service.Core;
using LorveZo.Service.Core.Entity;

namespace LorveZo.Service.EntityMaps
{
    /// <summary>
    /// Carries the IgnoreMap attribute from the core namespace, like the snacks back map; the code
    /// that reads this attribute decides its effect.
    /// </summary>
    [IgnoreMap]
    public class TakeawayOrderBackEntityMap : EntityTypeConfiguration<TakeawayOrderBackEntity>
    {
        public TakeawayOrderBackEntityMap()
        {
            Property(x => x.Id);
            Property(x => x.Id_server);
            Property(x => x.User_id);
            Property(x => x.Order_id);
            Property(x => x.Member_id);
            Property(x => x.Contect_name);
            Property(x => x.Contect_phone);
            Property(x => x.Ontime);
            Property(x => x.Address);
            Property(x => x.Mark);
            Property(x => x.Created);
            Property(x => x.Earnest);
            Property(x => x.Is_pay);
            Property(x => x.Cancel_reason);
            Property(x => x.Come_from);
            Property(x => x.Takeaway_price);
            Property(x => x.Print_times);
            Property(x => x.Active_arr);
            Property(x => x.Pay_type);
            Property(x => x.At_once);

            ToTable("takeaway_order_back");
        }
    }
}
