/*
 * Maps OrderPriceRecordEntity to the c_order_price_record table for Entity Framework 6, with each
 * property keeping its own name as its column name. The property list matches
 * OrderPriceRecordBackEntityMap line for line, so a column added to only one map leaves the two
 * tables differing.
 */
using System.Data.Entity.ModelConfiguration;
using LorveZo.Service.Core.Entity;

namespace LorveZo.Service.EntityMaps
{
   public class OrderPriceRecordEntityMap : EntityTypeConfiguration<OrderPriceRecordEntity>
    {
       public OrderPriceRecordEntityMap()
    {
            // Under Entity Framework's default conventions a property named Id becomes the primary
            // key, so no HasKey call is made.
            this.Property(x => x.Id);
            this.Property(x => x.Order_id);//订单ID
            this.Property(x => x.Server_id);//商家ID
            this.Property(x => x.Pay_type);//支付类型[integral(积分)/prepayment(预存款)/cash(现金)/ald_wxpay(支付宝|微信支付)]
            this.Property(x => x.Payment_id);//积分/预存款/支付宝或微信支付id值
            this.Property(x => x.Is_syn);//是否已同步，1是  0否
            this.Property(x => x.Value);//支付的价格，积分不存价格
            this.Property(x => x.Action);//call(参数类)，record（日志），同步标识
            this.Property(x => x.Created);
            this.Property(x => x.Table);
            this.Property(x => x.Primary_id);
            this.Property(x => x.Log);
            this.Property(x => x.Cashier_id);//现金支付操作员ID
            this.Property(x => x.Is_delete);
            this.Property(x => x.Refund_num);//发起退款匹配码

			ToTable("c_order_price_record");
        }
    }
}
