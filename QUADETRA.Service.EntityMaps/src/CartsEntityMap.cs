/*
 * Maps CartsEntity onto c_carts for Entity Framework and registers its eighteen properties with no
 * lengths, precision or required flags, so all column details come from Code First conventions.
 */
using System.Data.Entity.ModelConfiguration;
using LorveZo.Service.Core.Entity;

namespace LorveZo.Service.EntityMaps
{
    public class CartsEntityMap : EntityTypeConfiguration<CartsEntity>
    {
        public CartsEntityMap()
        {
            Property(x => x.Id);
            Property(x => x.Session_key);
            Property(x => x.Goods_id);
            Property(x => x.Price);
            Property(x => x.Number);
            Property(x => x.Mark);
            Property(x => x.Kinds_id);
            Property(x => x.Event_id);
            // Goods_id, Kinds_id, Event_id and Order_id are mapped as plain scalar columns, and
            // this map configures no navigation or foreign-key relationship for them.
            Property(x => x.Order_id);
            Property(x => x.Is_huacai);
            Property(x => x.Is_give);
            Property(x => x.Is_delete);
            Property(x => x.Retail_number);
            Property(x => x.Retail_price);
            Property(x => x.All_mark);
            Property(x => x.Single_mark);
            Property(x => x.Weight);
            Property(x => x.Component);
            ToTable("c_carts");
        }
    }
}
