/*
 * Maps MerchantPayTypesEntity to the c_merchant_pay_types table.
 */
using System.Data.Entity.ModelConfiguration;
using LorveZo.Service.Core.Entity;

namespace LorveZo.Service.EntityMaps
{
    public class MerchantPayTypesEntityMap : EntityTypeConfiguration<MerchantPayTypesEntity>
    {
        public MerchantPayTypesEntityMap()
        {
            // The key is not declared, so Entity Framework picks Id by its naming convention.
            Property(x => x.Id);
            Property(x => x.User_id);
            Property(x => x.Name);
            Property(x => x.Active);
            Property(x => x.Is_del);
            Property(x => x.Allow_recharge);

            ToTable("c_merchant_pay_types");
        }
    }
}
