/*
 * Maps PaymentAliwxRechargeEntity to the c_payment_aliwx_recharge table for Entity Framework 6.
 * The entity is a member recharge record that carries its amount, its cashier, a completion flag
 * and back-fill details.
 */
using System.Data.Entity.ModelConfiguration;
using LorveZo.Service.Core.Entity;

namespace LorveZo.Service.EntityMaps
{
   public class PaymentAliwxRechargeEntityMap : EntityTypeConfiguration<PaymentAliwxRechargeEntity>
    {
       public PaymentAliwxRechargeEntityMap()
    {
            this.Property(x => x.Id);
            this.Property(x => x.Member_id);//会员ID
            this.Property(x => x.Member_sid);//会员sid
            this.Property(x => x.Exception_time);//异常产生时间
            this.Property(x => x.Recharge_amount);//充值金额
            this.Property(x => x.Cashier_id);//ald_wxpay充值操作收银员ID
            this.Property(x => x.Vcode);
            // Charge_ok and Is_replace_charge are independent columns, and this map places no rule
            // tying one to the other.
            this.Property(x => x.Charge_ok);//会员充值是否完成(0:未完成|1:充值完成)
            this.Property(x => x.Is_replace_charge);//是否对异常数据进行补账(0：未补账|1：已补账)
            this.Property(x => x.Replace_type);//补账类型(ald  :支付宝  ｜ wxpay：微信支付)
            this.Property(x => x.Replace_time);//异常补账（ald_wxpay支付成功回调时间）
            this.Property(x => x.Platform_id);

			ToTable("c_payment_aliwx_recharge");
        }
    }
}
