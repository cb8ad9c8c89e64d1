/*
 * Tells Entity Framework 6 how the PrintOrderGoodsEntity class maps to the c_print_order_goods
 * table, and takes every column name and type from convention.
 */
using System.Data.Entity.ModelConfiguration;
using LorveZo.Service.Core;
using LorveZo.Service.Core.Entity;

namespace LorveZo.Service.EntityMaps
{
    /// <summary>
    /// PrintOrderGoods实体Map
    /// </summary>
    public class PrintOrderGoodsEntityMap : EntityTypeConfiguration<PrintOrderGoodsEntity>
    {
        /// <summary>
		/// PrintOrderGoods实体Map
		/// </summary>
        public PrintOrderGoodsEntityMap()
        {
            // No HasColumnName call is chained, so each column is named exactly after its
            // property; renaming a property such as CPrinterTask_device_sid renames the column EF
            // expects.
            base.Property(x => x.Id);
            base.Property(x => x.CPrinterTask_device_sid);
            base.Property(x => x.CPrinterTask_ip);
            base.Property(x => x.COrderGood_id);
            base.Property(x => x.COrderGood_goods_num);
            base.Property(x => x.COrderGood_price);
            base.Property(x => x.COrderGood_goods_type);
            base.Property(x => x.CPrinterTask_order_id);
            base.Property(x => x.CPrinterTask_id);
            base.Property(x => x.COrderGood_goods_id);
            base.Property(x => x.Actions);
            //表名
            base.ToTable("c_print_order_goods");
        }
    }
}
