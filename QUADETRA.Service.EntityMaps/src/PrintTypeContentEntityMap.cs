/*
 * Maps PrintTypeContentEntity to the print_type_content table with Entity Framework 6, and leaves
 * column names and types to convention.
 */
using System.Data.Entity.ModelConfiguration;
using LorveZo.Service.Core;
using LorveZo.Service.Core.Entity;

namespace LorveZo.Service.EntityMaps
{
    /// <summary>
    /// PrintTypeContent实体Map
    /// </summary>
    public class PrintTypeContentEntityMap : EntityTypeConfiguration<PrintTypeContentEntity>
    {
        /// <summary>
		/// PrintTypeContent实体Map
		/// </summary>
        public PrintTypeContentEntityMap()
        {
            base.Property(x => x.Id);
            base.Property(x => x.Type);
            base.Property(x => x.Content);
            base.Property(x => x.Typeface);
            // Columns keep the casing of their properties, so Is_DEFAULT and DEFAULT_value are the
            // names EF sends to the database.
            base.Property(x => x.Is_DEFAULT);
            base.Property(x => x.DEFAULT_value);
            //表名
            base.ToTable("print_type_content");
        }
    }
}
