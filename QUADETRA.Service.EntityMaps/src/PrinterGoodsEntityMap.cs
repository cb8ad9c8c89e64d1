/*
 * Maps PrinterGoodsEntity, which pairs a printer with a single goods item, to the c_printer_goods
 * table for Entity Framework 6.
 */
using System.Data.Entity.ModelConfiguration;
using LorveZo.Service.Core.Entity;

namespace LorveZo.Service.EntityMaps
{
   public class PrinterGoodsEntityMap : EntityTypeConfiguration<PrinterGoodsEntity>
    {
       public PrinterGoodsEntityMap()
    {
            this.Property(x => x.Id);
            this.Property(x => x.Printer_id);//自增主键
            this.Property(x => x.Goods_id);//单品主键

			ToTable("c_printer_goods");
        }
    }
}
