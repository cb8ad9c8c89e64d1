/*
 * Maps PaymentRecordEntity to the c_payment_record table for Entity Framework 6. The entity holds
 * a payment's platform, status, amount, timestamps and its raw request and response, and each
 * property keeps its own name as its column name.
 */
using System.Data.Entity.ModelConfiguration;
using LorveZo.Service.Core.Entity;

namespace LorveZo.Service.EntityMaps
{
   public class PaymentRecordEntityMap : EntityTypeConfiguration<PaymentRecordEntity>
    {
       public PaymentRecordEntityMap()
		{
            this.Property(x => x.Id);
            this.Property(x => x.Cashier_id);//收银员ID
            this.Property(x => x.Device_sid);//设备sid
			this.Property(x => x.Platform);//平台类型(alipay|tenpay)
			this.Property(x => x.Platform_id);//平台ID
			this.Property(x => x.Vcode);//支付单号
			// Status is registered without further configuration, so this map does not restrict it
			// to the listed states.
			this.Property(x => x.Status);//支付状态(SUCCESS|SUBMITTED|WAITED|FAIL|CLOSED|CANCEL)
			this.Property(x => x.Total_fee);//支付金额(元)
			this.Property(x => x.Created);//创建时间
			this.Property(x => x.Updated);//更新时间
			this.Property(x => x.Request);//请求信息
			this.Property(x => x.Response);//回应信息
			this.Property(x => x.Payment);//支付模式(spot_pay|ald_wxpay)
			this.Property(x => x.Query_times);//客户端查询同一笔订单最大次数
			this.Property(x => x.Action);

			ToTable("c_payment_record");
		}
	}
}
