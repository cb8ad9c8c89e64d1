/*
 * Maps MerchantUnitEntity, with its three listed properties, to the c_merchant_unit table.
 */
using System.Data.Entity.ModelConfiguration;
using LorveZo.Service.Core.Entity;

namespace LorveZo.Service.EntityMaps
{
    public class MerchantUnitEntityMap : EntityTypeConfiguration<MerchantUnitEntity>
    {
        public MerchantUnitEntityMap()
        {
            Property(x => x.Id);
            Property(x => x.Merchant_id);
            Property(x => x.Name);

            // Sets only the table name and leaves the schema at the model default.
            ToTable("c_merchant_unit");
        }
    }
}
