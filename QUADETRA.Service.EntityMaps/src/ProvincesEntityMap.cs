/*
 * Maps ProvincesEntity to the provinces table with Entity Framework 6, and leaves its three
 * properties at convention defaults.
 */
using System.Data.Entity.ModelConfiguration;
using LorveZo.Service.Core;
using LorveZo.Service.Core.Entity;

namespace LorveZo.Service.EntityMaps
{
    /// <summary>
    /// Provinces实体Map
    /// </summary>
    public class ProvincesEntityMap : EntityTypeConfiguration<ProvincesEntity>
    {
        /// <summary>
		/// Provinces实体Map
		/// </summary>
        public ProvincesEntityMap()
        {
            base.Property(x => x.Id);
            base.Property(x => x.Name);
            // Listing a property here sets nothing beyond convention, and EF6 would map it anyway.
            base.Property(x => x.Pinyin);
            //表名
            base.ToTable("provinces");
        }
    }
}
