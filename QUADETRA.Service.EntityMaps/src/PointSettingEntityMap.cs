/*
 * Maps PointSettingEntity to the c_point_setting table for Entity Framework 6. The entity is a
 * per-user points rule made up of an enable flag, a spending threshold, a gain type and a rate.
 */
using System.Data.Entity.ModelConfiguration;
using LorveZo.Service.Core.Entity;

namespace LorveZo.Service.EntityMaps
{
   public class PointSettingEntityMap : EntityTypeConfiguration<PointSettingEntity>
    {
       public PointSettingEntityMap()
    {
            this.Property(x => x.Id);
            this.Property(x => x.User_id);
            this.Property(x => x.Enabled);//积分功能启用
            this.Property(x => x.Base_level);//最低消费规则(元/积分)
            this.Property(x => x.Gain_type);//基于消费满额返积分
            this.Property(x => x.Rate);//返积分率(%)

			ToTable("c_point_setting");
        }
    }
}
