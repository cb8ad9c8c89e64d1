/*
 * Maps MemberRechargeRecordEntity to the c_member_recharge_record table for Entity Framework 6
 * Code First. All setup runs in the constructor, so it applies once an instance is added to a
 * DbModelBuilder's configurations.
 */
using System.Data.Entity.ModelConfiguration;
using LorveZo.Service.Core.Entity;

namespace LorveZo.Service.EntityMaps
{
    public class MemberRechargeRecordEntityMap : EntityTypeConfiguration<MemberRechargeRecordEntity>
    {
        public MemberRechargeRecordEntityMap()
        {
            Property(x => x.Id);
            Property(x => x.Member_id);
            Property(x => x.Staff_id);
            Property(x => x.Pay_type);
            Property(x => x.Is_done);
            Property(x => x.Custom_id);
            Property(x => x.Value);
            Property(x => x.Created);
            Property(x => x.Balance);
            Property(x => x.Mark);

            ToTable("c_member_recharge_record");
        }
    }
}
