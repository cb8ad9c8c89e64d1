/*
 * Maps MerchantsEntity, which has the longest property list in this group, to the c_merchants
 * table. The constructor lists the properties and names the table. None of the calls adds a key,
 * length limit, required flag or column name, so each column takes its shape from its property
 * type and the model's conventions. A public read-write property missing from this list is still
 * mapped by convention.
 */
using System.Data.Entity.ModelConfiguration;
using LorveZo.Service.Core.Entity;

namespace LorveZo.Service.EntityMaps
{
    public class MerchantsEntityMap : EntityTypeConfiguration<MerchantsEntity>
    {
        public MerchantsEntityMap()
        {
            Property(x => x.Id);
            Property(x => x.User_id);
            Property(x => x.Name);
            Property(x => x.Ticket);
            Property(x => x.Takeway_earnest_ratio);
            Property(x => x.Crevertion_earnest_ratio);
            // Payment, key and token values, such as Pay_key and Mei_takeaway_token, are stored as
            // ordinary columns, and this map sets no length or other constraint on them.
            Property(x => x.Pay_seller_email);
            Property(x => x.Pay_partner);
            Property(x => x.Pay_key);
            Property(x => x.Pay_is_open);
            Property(x => x.Industry_id);
            Property(x => x.Is_yd);
            Property(x => x.Is_wm);
            Property(x => x.Count_unit);
            Property(x => x.Count_type);
            Property(x => x.Logo);
            Property(x => x.Logo_key);
            Property(x => x.Is_free);
            Property(x => x.Created);
            Property(x => x.Updated);
            Property(x => x.Sn_type);
            Property(x => x.Takeaway_price);
            Property(x => x.Allow_takeaway_price);
            Property(x => x.Free_takeaway_price);
            Property(x => x.Open_member_password);
            Property(x => x.Pad_order_type);
            Property(x => x.Is_open_alipay);
            Property(x => x.Is_open_wxpay);
            Property(x => x.Is_open_yee_wxpay);
            Property(x => x.Takeaway_audit);
            Property(x => x.Order_audit);
            Property(x => x.Open_point);
            // Province_id, City_id and Distric_id are plain columns, and no relationship to
            // another table is configured for them here.
            Property(x => x.Province_id);
            Property(x => x.City_id);
            Property(x => x.Distric_id);
            Property(x => x.Address);
            Property(x => x.Custom_name);
            Property(x => x.Qr_ticket);
            Property(x => x.Qr_url);
            Property(x => x.Mei_takeaway_token);

            ToTable("c_merchants");
        }
    }
}
