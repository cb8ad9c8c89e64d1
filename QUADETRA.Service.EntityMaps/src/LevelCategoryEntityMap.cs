/*
 * Maps the level-category entity onto table c_level_category, in which all four columns are NOT
 * NULL.
 */
using LorveZo.Service.Core;
using LorveZo.Service.Core.Entity;
using System.Data.Entity.ModelConfiguration;
using System.ComponentModel.DataAnnotations;

namespace LorveZo.Service.EntityMaps
{
    /// <summary>
    /// 数据表c_level_category映射
    /// </summary>
    public class LevelCategoryEntityMap : EntityTypeConfiguration<LevelCategoryEntity>
    {
        public LevelCategoryEntityMap()
        {
            this.Property(x => x.Id).IsRequired();
            this.Property(x => x.Level_id).IsRequired();
            this.Property(x => x.Cate_id).IsRequired();
            // Rebate is required, so no row can leave it unset.
            this.Property(x => x.Rebate).IsRequired();
            this.ToTable("c_level_category");
        }
    }
}
