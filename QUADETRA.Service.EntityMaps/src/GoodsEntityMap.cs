/*
 * Maps GoodsEntity, the largest entity in this set, for Entity Framework. It registers
 * twenty-eight properties and binds them to the c_goods table. Each property is only named here,
 * so each column takes the property's name and type by EF convention.
 */
using System.Data.Entity.ModelConfiguration;
using LorveZo.Service.Core.Entity;

namespace LorveZo.Service.EntityMaps
{
    public class GoodsEntityMap : EntityTypeConfiguration<GoodsEntity>
    {
        public GoodsEntityMap()
        {
            // By EF Code First convention, a property named Id becomes the key when nothing else
            // configures one.
            this.Property(x => x.Id);
            this.Property(x => x.Category_id);
            this.Property(x => x.Is_on_sell);
            this.Property(x => x.Name);
            this.Property(x => x.Total);
            this.Property(x => x.Cost);
            this.Property(x => x.Sell_price);
            this.Property(x => x.Created);
            this.Property(x => x.Unit);
            this.Property(x => x.Good_sn);
            this.Property(x => x.Allow_take_out);
            this.Property(x => x.Join_store);
            this.Property(x => x.Pynumber);
            this.Property(x => x.Modified);
            this.Property(x => x.Good_sort);
            this.Property(x => x.Detail);
            this.Property(x => x.Is_del);
            this.Property(x => x.Is_retail);
            this.Property(x => x.Retail_total);
            this.Property(x => x.Retail_number);
            this.Property(x => x.Retail_unit);
            this.Property(x => x.Retail_price);
            this.Property(x => x.Has_component);
            this.Property(x => x.Unit_id);
            this.Property(x => x.Goods_type);
            this.Property(x => x.Member_price_type);
            this.Property(x => x.Is_recommend);
            this.Property(x => x.Pic_url);

            // Without this explicit name, EF would derive the table name from the GoodsEntity
            // class name.
            this.ToTable("c_goods");
        }
    }
}
