using System.Data.Entity.ModelConfiguration;
using LorveZo.Service.Core.Entity;

namespace LorveZo.Service.EntityMaps
{
   /// <summary>
   /// One row per receipt printer of a shop, identified by Server_id.
   /// </summary>
   public class PrinterEntityMap : EntityTypeConfiguration<PrinterEntity>
    {
       public PrinterEntityMap()
    {
            this.Property(x => x.Id);
            this.Property(x => x.Ip);//打印机ip
            this.Property(x => x.Times);//打印次数
            this.Property(x => x.Active);//桌餐
            this.Property(x => x.Mark);//备注
            this.Property(x => x.Server_id);
            // Type names the link kind: network, wifi or bluetooth, which decides how Ip is used.
            this.Property(x => x.Type);//连接方式 网络型 wifi  蓝牙
            this.Property(x => x.Name);//打印机名称
            this.Property(x => x.Brand);//打印机品牌
            this.Property(x => x.Paper_width);//打印纸宽度
            this.Property(x => x.Paper_height);//打印纸高度
            this.Property(x => x.Is_print_code);//是否打印小程序二维码 0：关  1：开
            this.Property(x => x.Is_print_label);//是否开启标签打印  0：否 1：是

			ToTable("c_printer");
        }
    }
}
