/*
 * Maps QueueReservesEntity to the c_queue_reserves table through Entity Framework 6, and the class
 * carries the IgnoreMap attribute.
 */
using System.Data.Entity.ModelConfiguration;
using LorveZo.Service.Core;
using LorveZo.Service.Core.Entity;

namespace LorveZo.Service.EntityMaps
{
    /// <summary>
    /// QueueReserves实体Map
    /// </summary>
    [IgnoreMap]
    public class QueueReservesEntityMap : EntityTypeConfiguration<QueueReservesEntity>
    {
        /// <summary>
		/// QueueReserves实体Map
		/// </summary>
        public QueueReservesEntityMap()
        {
            base.Property(x => x.Id);
            base.Property(x => x.C_queue_item_id);
            base.Property(x => x.Goods_id);
            // No HasPrecision is set, so if Price and Retail_price are decimal, EF6 gives them its
            // default precision of 18 and scale of 2.
            base.Property(x => x.Price);
            base.Property(x => x.Number);
            base.Property(x => x.Mark);
            base.Property(x => x.Kinds_id);
            base.Property(x => x.Event_id);
            base.Property(x => x.Order_id);
            base.Property(x => x.Is_huacai);
            base.Property(x => x.Is_give);
            base.Property(x => x.Is_delete);
            base.Property(x => x.Retail_number);
            base.Property(x => x.Retail_price);
            // Each lambda must be a plain property access, or EF throws when this constructor
            // runs, and the property's type must fit one of the Property overloads for the code to
            // compile.
            base.Property(x => x.Component);
            //表名
            base.ToTable("c_queue_reserves");
        }
    }
}
