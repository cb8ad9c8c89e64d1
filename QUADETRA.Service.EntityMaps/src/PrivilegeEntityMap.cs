/*
 * Maps PrivilegeEntity to the privilege table with Entity Framework 6 fluent configuration.
 */
using System.Data.Entity.ModelConfiguration;
using LorveZo.Service.Core;
using LorveZo.Service.Core.Entity;

namespace LorveZo.Service.EntityMaps
{
    /// <summary>
    /// Privilege实体Map
    /// </summary>
    public class PrivilegeEntityMap : EntityTypeConfiguration<PrivilegeEntity>
    {
        /// <summary>
		/// Privilege实体Map
		/// </summary>
        public PrivilegeEntityMap()
        {
            base.Property(x => x.Client_id);
            base.Property(x => x.Category_id);
            base.Property(x => x.Discount);
            base.Property(x => x.Name);
            base.Property(x => x.Category_name);
            // EF still picks Id as the key by its name, wherever its call falls among the others.
            base.Property(x => x.Id);
            base.Property(x => x.Is_open);
            // The column is named Enabed_edit, spelled exactly as the property is.
            base.Property(x => x.Enabed_edit);
            //表名
            base.ToTable("privilege");
        }
    }
}
