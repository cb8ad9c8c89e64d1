/*
 * Maps DcbSettingEntity onto c_dcb_setting, which carries the c_ prefix, unlike the other dcb
 * tables.
 */
using LorveZo.Service.Core.Entity;
using LorveZo.Service.Core;

using System.Data.Entity.ModelConfiguration;

namespace LorveZo.Service.EntityMaps
{
     [IgnoreMap]
    public class DcbSettingEntityMap : EntityTypeConfiguration<DcbSettingEntity>
    {
        public DcbSettingEntityMap()
        {
            Property(x => x.Id);
            Property(x => x.Serial_port);
            Property(x => x.Auto_start_dcb);
            Property(x => x.Auto_order_print);
            // Serial_port and the other setting columns get no explicit type, so their nullability
            // follows their CLR property types.
            Property(x => x.Checkout_order);
            ToTable("c_dcb_setting");
        }
    }
}
