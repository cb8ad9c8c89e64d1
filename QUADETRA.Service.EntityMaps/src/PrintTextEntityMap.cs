/*
 * Maps PrintTextEntity to the c_print_text table through Entity Framework 6 fluent configuration,
 * and the class carries the IgnoreMap attribute.
 */
using System.Data.Entity.ModelConfiguration;
using LorveZo.Service.Core;
using LorveZo.Service.Core.Entity;

namespace LorveZo.Service.EntityMaps
{
    /// <summary>
    /// PrintText实体Map
    /// </summary>
    [IgnoreMap]
    public class PrintTextEntityMap : EntityTypeConfiguration<PrintTextEntity>
    {
        /// <summary>
		/// PrintText实体Map
		/// </summary>
        public PrintTextEntityMap()
        {
            base.Property(x => x.Id);
            base.Property(x => x.Order_id);
            base.Property(x => x.Ip);
            // Neither HasMaxLength nor IsRequired is called, so a string property such as Content
            // stays optional and unbounded in length under EF defaults.
            base.Property(x => x.Content);
            base.Property(x => x.Is_done);
            base.Property(x => x.Created);
            base.Property(x => x.Use);
            base.Property(x => x.Print_type);
            //表名
            base.ToTable("c_print_text");
        }
    }
}
