/*
 * Maps the member entity onto table c_member. It mixes optional contact fields with required point
 * totals, level, user and timestamp columns. No key is declared, so the property named Id serves
 * as the key by EF convention.
 */
using LorveZo.Service.Core;
using LorveZo.Service.Core.Entity;
using System.Data.Entity.ModelConfiguration;
using System.ComponentModel.DataAnnotations;

namespace LorveZo.Service.EntityMaps
{
    /// <summary>
    /// 数据表c_member映射
    /// </summary>
    public class MemberEntityMap : EntityTypeConfiguration<MemberEntity>
    {
        public MemberEntityMap()
        {
            this.Property(x => x.Id).IsRequired();
            this.Property(x => x.Sid).IsOptional().HasMaxLength(50);
            // Name and Mobile may be null, while Cid, Job, Address and Mark further down are
            // required, so a member missing any of those four is rejected on save.
            this.Property(x => x.Name).IsOptional().HasMaxLength(255);
            this.Property(x => x.Mobile).IsOptional().HasMaxLength(255);
            this.Property(x => x.Gender).IsOptional().HasMaxLength(255);
            this.Property(x => x.Birthday).IsOptional();
            this.Property(x => x.member_level_expired).IsOptional();
            this.Property(x => x.Is_lunar_birthday).IsRequired();
            this.Property(x => x.Lunar_birthday).IsOptional();
            this.Property(x => x.Account_amount).IsOptional();
            this.Property(x => x.Count_amount).IsOptional();
            // Total_point, Count_point and Done_point must all be non-null, while Account_amount
            // and Count_amount above may be null.
            this.Property(x => x.Total_point).IsRequired();
            this.Property(x => x.Count_point).IsRequired();
            this.Property(x => x.Done_point).IsRequired();
            this.Property(x => x.Member_level_id).IsRequired();
            this.Property(x => x.Cid).IsRequired().HasMaxLength(255);
            this.Property(x => x.Job).IsRequired().HasMaxLength(255);
            this.Property(x => x.Address).IsRequired().HasMaxLength(255);
            // Mark is the only 500-long field in this table.
            this.Property(x => x.Mark).IsRequired().HasMaxLength(500);
            this.Property(x => x.Inviter_id).IsOptional();
            this.Property(x => x.User_id).IsRequired();
            this.Property(x => x.Created).IsRequired();
            this.Property(x => x.Level_by_point).IsOptional();
            this.Property(x => x.Active).IsOptional();
            // Updated and Created are both required.
            this.Property(x => x.Updated).IsRequired();
            this.Property(x => x.Method).IsOptional();
            this.Property(x => x.Qd_time).IsOptional();
            this.Property(x => x.Member_inviter_id).IsOptional();
            this.Property(x => x.Is_del).IsRequired();
            this.Property(x => x.Last_notice_year).IsOptional();
            // Last_consume_time is required, unlike the notice-related times around it.
            this.Property(x => x.Last_consume_time).IsRequired();
            this.Property(x => x.Notice_times).IsOptional();
            this.Property(x => x.Last_notice_time).IsOptional();
            this.Property(x => x.Task_id).IsOptional();
            // Password is optional and limited to 255.
            this.Property(x => x.Password).IsOptional().HasMaxLength(255);
            this.Property(x => x.Staff_id).IsOptional();
            // Serial_number allows at most 15, so a 16-long value fails validation on save.
            this.Property(x => x.Serial_number).IsOptional().HasMaxLength(15);
            this.ToTable("c_member");
        }
    }
}
