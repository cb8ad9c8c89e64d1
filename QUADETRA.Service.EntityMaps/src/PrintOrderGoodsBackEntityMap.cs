/*
 * Maps PrintOrderGoodsBackEntity to the c_print_order_goods_back table for Entity Framework 6, and
 * marks the map with IgnoreMap. The CPrinterTask_ and COrderGood_ prefixes group fields taken from
 * a print task and from an order goods line into one flat row.
 */
using System.Data.Entity.ModelConfiguration;
using LorveZo.Service.Core;
using LorveZo.Service.Core.Entity;

namespace LorveZo.Service.EntityMaps
{
    [IgnoreMap]
   public class PrintOrderGoodsBackEntityMap : EntityTypeConfiguration<PrintOrderGoodsBackEntity>
    {
       public PrintOrderGoodsBackEntityMap()
    {
            this.Property(x => x.Id);
            this.Property(x => x.CPrinterTask_device_sid);//设备sid
            this.Property(x => x.CPrinterTask_ip);//打印机Ip
            this.Property(x => x.COrderGood_id);//订单商品信息表主键
            this.Property(x => x.COrderGood_goods_num);//数量
            this.Property(x => x.COrderGood_price);//当前价格
            this.Property(x => x.COrderGood_goods_type);//虚拟商品类型 [虚拟商品 physical 有形 virtual虚拟 time_card时间卡|card_pack次卡礼包|member_balance余额|coupon优惠券|sms短信条]
            this.Property(x => x.CPrinterTask_order_id);//关联pd_order主键
            this.Property(x => x.CPrinterTask_id);//打印任务主键
            this.Property(x => x.COrderGood_goods_id);//关联pd_goods商品表主键
            this.Property(x => x.Actions);//区分是删除还是新增 del:删除  append新增  

			ToTable("c_print_order_goods_back");
        }
    }
}
