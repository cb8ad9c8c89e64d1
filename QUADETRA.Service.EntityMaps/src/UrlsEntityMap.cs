/*
 * Maps UrlsEntity to the c_goods_pic_urls table. The class name and the table name differ, so the
 * ToTable call is what ties them together.
 */
using System.Data.Entity.ModelConfiguration;
using LorveZo.Service.Core.Entity;

namespace LorveZo.Service.EntityMaps
{
    public class UrlsEntityMap : EntityTypeConfiguration<UrlsEntity>
    {
        public UrlsEntityMap()
        {
            Property(x => x.Id);
            Property(x => x.Goods_id);
            Property(x => x.Pic_url);
            Property(x => x.Detail_url);
            Property(x => x.Active);

            ToTable("c_goods_pic_urls");
        }
    }
}
