/*
 * Maps ActivityRechargeEntity onto the c_activity_recharge table for Entity Framework.
 */
using LorveZo.Service.Core.Entity;
using System.Data.Entity.ModelConfiguration;

namespace LorveZo.Service.EntityMaps
{
    public class ActivityRechargeEntityMap : EntityTypeConfiguration<ActivityRechargeEntity>
    {
        public ActivityRechargeEntityMap()
        {
            Property(x => x.Id);
            Property(x => x.Activity_id);
            Property(x => x.Discount_id);
            Property(x => x.Multiple);
            Property(x => x.Rate);
            Property(x => x.Name);
            // Without ToTable, the table name would come from Code First naming conventions, and
            // that name need not match c_activity_recharge.
            ToTable("c_activity_recharge");
        }
    }
}
