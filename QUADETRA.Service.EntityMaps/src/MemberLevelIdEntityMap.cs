/*
 * Maps the member level entity onto table c_member_level_id, where every column is NOT NULL and
 * only Name is length-limited.
 */
using LorveZo.Service.Core;
using LorveZo.Service.Core.Entity;
using System;
using System.Data.Entity.ModelConfiguration;
using System.ComponentModel.DataAnnotations;

namespace LorveZo.Service.EntityMaps
{
    /// <summary>
    /// 数据表c_member_level_id映射
    /// </summary>
    public class MemberLevelIdEntityMap : EntityTypeConfiguration<MemberLevelIdEntity>
    {
        public MemberLevelIdEntityMap()
        {
            this.Property(x => x.Id).IsRequired();
            this.Property(x => x.User_id).IsRequired();
            this.Property(x => x.Level).IsRequired();
            // Name must be set and at most 30 long.
            this.Property(x => x.Name).IsRequired().HasMaxLength(30);
            this.Property(x => x.Rebate).IsRequired();
            this.Property(x => x.Point_rate).IsRequired();
            this.Property(x => x.Is_default).IsRequired();
            this.Property(x => x.Tongyi).IsRequired();
            this.Property(x => x.Sort).IsRequired();
            // Prev_open_card_default is required alongside Is_default, Tongyi and Sort.
            this.Property(x => x.Prev_open_card_default).IsRequired();
            this.ToTable("c_member_level_id");
        }
    }
}
