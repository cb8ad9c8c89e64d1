/*
 * Maps PrinterSettingEntity to the c_printer_setting table for Entity Framework 6. The entity
 * holds a printer's cut, print-type, range and area options as the codes noted beside each
 * property.
 */
using System.Data.Entity.ModelConfiguration;
using LorveZo.Service.Core.Entity;

namespace LorveZo.Service.EntityMaps
{
   public class PrinterSettingEntityMap : EntityTypeConfiguration<PrinterSettingEntity>
    {
       public PrinterSettingEntityMap()
    {
            // Unlike the other maps here, no Id property is registered, and Printer_id is the
            // first property listed.
            this.Property(x => x.Printer_id);//打印机设置主键
            this.Property(x => x.Print_cut_type);//自动切纸类型 noCut打印结束不切纸，oneCut打印结束后走纸并切纸，threeCut打印结束后走纸3个空格加切纸
            this.Property(x => x.Print_goods_type);//打印类型 serialNumber定序号,pairLabel成对标签
            this.Property(x => x.Print_range);//打印范围，all全部,other按规格
            this.Property(x => x.Print_area);//打印区域，shop商家，MerAdress下单地址

			ToTable("c_printer_setting");
        }
    }
   }
