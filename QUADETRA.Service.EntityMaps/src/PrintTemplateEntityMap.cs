/*
 * Maps PrintTemplateEntity to the print_template table with Entity Framework 6 fluent
 * configuration and convention defaults.
 */
using System.Data.Entity.ModelConfiguration;
using LorveZo.Service.Core;
using LorveZo.Service.Core.Entity;

namespace LorveZo.Service.EntityMaps
{
    /// <summary>
    /// PrintTemplate实体Map
    /// </summary>
    public class PrintTemplateEntityMap : EntityTypeConfiguration<PrintTemplateEntity>
    {
        /// <summary>
		/// PrintTemplate实体Map
		/// </summary>
        public PrintTemplateEntityMap()
        {
            // Id becomes the primary key through EF's naming convention, not through anything set
            // here, and if it is an integer type EF also treats it as generated by the store.
            base.Property(x => x.Id);
            base.Property(x => x.Name);
            base.Property(x => x.Alias);
            base.Property(x => x.Template);
            base.Property(x => x.Is_package);
            base.Property(x => x.Is_remark);
            base.Property(x => x.Is_subtotal);
            base.Property(x => x.Is_add);
            base.Property(x => x.Is_del);
            //表名
            base.ToTable("print_template");
        }
    }
}
