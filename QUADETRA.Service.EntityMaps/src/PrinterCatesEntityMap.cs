/*
 * Maps PrinterCatesEntity, which pairs a printer with a category, to the c_printer_cates table for
 * Entity Framework 6.
 */
using System.Data.Entity.ModelConfiguration;
using LorveZo.Service.Core.Entity;

namespace LorveZo.Service.EntityMaps
{
   public class PrinterCatesEntityMap : EntityTypeConfiguration<PrinterCatesEntity>
    {
       public PrinterCatesEntityMap()
    {
            this.Property(x => x.Id);
            this.Property(x => x.Printer_id);//自增主键
            this.Property(x => x.Cate_id);//分类主键

			ToTable("c_printer_cates");
        }
    }
}
