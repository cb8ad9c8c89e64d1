/*
 * Maps MerchantEventsEntity to the c_merchant_events table. The constructor only declares
 * properties and names the table.
 */
using System.Data.Entity.ModelConfiguration;
using LorveZo.Service.Core.Entity;

namespace LorveZo.Service.EntityMaps
{
    public class MerchantEventsEntityMap : EntityTypeConfiguration<MerchantEventsEntity>
    {
        public MerchantEventsEntityMap()
        {
            Property(x => x.Id);
            Property(x => x.User_id);
            Property(x => x.Start);
            Property(x => x.End);
            Property(x => x.Type_id);
            Property(x => x.Status);
            // Is_del is mapped as an ordinary column, and nothing in this map filters rows by it.
            Property(x => x.Is_del);
            Property(x => x.Created);
            Property(x => x.Updated);
            Property(x => x.Name);
            Property(x => x.Explanation);

            ToTable("c_merchant_events");
        }
    }
}
