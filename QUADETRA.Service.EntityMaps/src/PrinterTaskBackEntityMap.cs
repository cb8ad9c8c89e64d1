/*
 * Maps PrinterTaskBackEntity to the c_printer_task_back table for Entity Framework 6, and marks
 * the map with IgnoreMap. The property list matches PrinterTaskEntityMap, which targets
 * c_printer_task, so both tables store print tasks in the same shape.
 */
using System.Data.Entity.ModelConfiguration;
using LorveZo.Service.Core;
using LorveZo.Service.Core.Entity;

namespace LorveZo.Service.EntityMaps
{
    [IgnoreMap]
   public class PrinterTaskBackEntityMap : EntityTypeConfiguration<PrinterTaskBackEntity>
    {
       public PrinterTaskBackEntityMap()
        {
            this.Property(x => x.Id);//打印任务主键
            this.Property(x => x.Is_done);//是否开启 [0：未开启  1：开启中 2：程序处理完毕]
            this.Property(x => x.Ip);//打印机Ip
            this.Property(x => x.Content);//打印信息
            this.Property(x => x.Created);//创建时间
            this.Property(x => x.Print_time);//打印时间
            this.Property(x => x.Is_succ);//是否成功 [0：失败  1：成功]
            this.Property(x => x.Failure_msg);//失败原因
            this.Property(x => x.Print_type);//打印类型 [0防伪码,1标签,2商家打印,3下单地址打印]
            this.Property(x => x.Order_id);//关联pd_order主键
            this.Property(x => x.Print_repeat);//打印重复次数
            this.Property(x => x.Print_repeat_times);//打印重复间隔时间
            this.Property(x => x.Times);//打印次数
            this.Property(x => x.Name);//打印机名称
            this.Property(x => x.Device_sid);//设备sid
            this.Property(x => x.Payment_id);//支付记录关联订单表

            // Naming the table explicitly keeps this entity apart from c_printer_task, which the
            // other print task map uses.
            ToTable("c_printer_task_back");
        }
    }
}
