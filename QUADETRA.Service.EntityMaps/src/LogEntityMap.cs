/*
 * Maps the log entity onto table c_log: all columns are NOT NULL and only Key is length-limited.
 */
using LorveZo.Service.Core;
using LorveZo.Service.Core.Entity;
using System.Data.Entity.ModelConfiguration;
using System.ComponentModel.DataAnnotations;

namespace LorveZo.Service.EntityMaps
{
    /// <summary>
    /// 数据表c_log映射
    /// </summary>
    public class LogEntityMap : EntityTypeConfiguration<LogEntity>
    {
        public LogEntityMap()
        {
            this.Property(x => x.Id).IsRequired();
            this.Property(x => x.Key).IsRequired().HasMaxLength(50);
            // Content has no length set, so its column size follows EF's default for the property
            // type.
            this.Property(x => x.Content).IsRequired();
            this.Property(x => x.Created).IsRequired();
            this.ToTable("c_log");
        }
    }
}
