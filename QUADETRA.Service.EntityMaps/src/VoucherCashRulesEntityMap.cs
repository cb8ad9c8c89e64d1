/*
 * Maps VoucherCashRulesEntity to the c_voucher_cash_rules table, registering Min, Max and Value
 * alongside the ids. This map does not express any range rule between Min and Max.
 */
using System.Linq;
using System.Data.Entity.ModelConfiguration;
using LorveZo.Service.Core.Entity;

namespace LorveZo.Service.EntityMaps
{
    public class VoucherCashRulesEntityMap : EntityTypeConfiguration<VoucherCashRulesEntity>
    {
        public VoucherCashRulesEntityMap()
        {
            Property(x => x.Id);
            Property(x => x.Voucher_id);
            Property(x => x.Min);
            Property(x => x.Max);
            Property(x => x.Value);

            ToTable("c_voucher_cash_rules");
        }
    }
}
