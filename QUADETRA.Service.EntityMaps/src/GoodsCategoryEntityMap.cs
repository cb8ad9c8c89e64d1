/*
 * Maps GoodsCategoryEntity onto the c_goods_category table for Entity Framework.
 */
using System;
using LorveZo.Service.Core.Entity;
using System.Data.Entity.ModelConfiguration;


namespace LorveZo.Service.EntityMaps
{
    public class GoodsCategoryEntityMap : EntityTypeConfiguration<GoodsCategoryEntity>
    {
        public GoodsCategoryEntityMap()
        {
            Property(x => x.Id);
            Property(x => x.Name);
            // Sort and Kitchen_sort are plain columns, and this map imposes no ordering, so any
            // sorting by them happens in queries.
            Property(x => x.Sort);
            Property(x => x.Display_flg);
            Property(x => x.Is_del);
            Property(x => x.Kitchen_sort);
            ToTable("c_goods_category");
        }
    }
}
