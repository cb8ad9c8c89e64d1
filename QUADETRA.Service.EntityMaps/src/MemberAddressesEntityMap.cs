/*
 * Maps the member address entity onto table c_member_addresses. Only Id, Member_id and Is_default
 * must be non-null, and every other field is optional and limited to 255.
 */
using LorveZo.Service.Core;
using LorveZo.Service.Core.Entity;
using System.Data.Entity.ModelConfiguration;
using System.ComponentModel.DataAnnotations;

namespace LorveZo.Service.EntityMaps
{
    /// <summary>
    /// 数据表c_member_addresses映射
    /// </summary>
    public class MemberAddressesEntityMap : EntityTypeConfiguration<MemberAddressesEntity>
    {
        public MemberAddressesEntityMap()
        {
            this.Property(x => x.Id).IsRequired();
            // Member_id is required, so an address cannot be saved without one.
            this.Property(x => x.Member_id).IsRequired();
            this.Property(x => x.Name).IsOptional().HasMaxLength(255);
            this.Property(x => x.Mobile).IsOptional().HasMaxLength(255);
            this.Property(x => x.Province).IsOptional().HasMaxLength(255);
            this.Property(x => x.City).IsOptional().HasMaxLength(255);
            this.Property(x => x.District).IsOptional().HasMaxLength(255);
            this.Property(x => x.Address).IsOptional().HasMaxLength(255);
            // Is_default may not be null.
            this.Property(x => x.Is_default).IsRequired();
            this.Property(x => x.Sex).IsOptional().HasMaxLength(255);
            this.ToTable("c_member_addresses");
        }
    }
}
