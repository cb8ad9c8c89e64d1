/*
 * Maps the member level point entity onto table c_member_level_point, in which all four columns
 * are NOT NULL.
 */
using LorveZo.Service.Core;
using LorveZo.Service.Core.Entity;
using System.Data.Entity.ModelConfiguration;
using System.ComponentModel.DataAnnotations;

namespace LorveZo.Service.EntityMaps
{
    /// <summary>
    /// 数据表c_member_level_point映射
    /// </summary>
    public class MemberLevelPointEntityMap : EntityTypeConfiguration<MemberLevelPointEntity>
    {
        public MemberLevelPointEntityMap()
        {
            this.Property(x => x.Id).IsRequired();
            this.Property(x => x.Level_id).IsRequired();
            // Gain_type must be set and at most 30 long.
            this.Property(x => x.Gain_type).IsRequired().HasMaxLength(30);
            this.Property(x => x.Rate).IsRequired();
            this.ToTable("c_member_level_point");
        }
    }
}
