/*
 * Maps DcbGoodsCategoryEntity onto dcb_goods_category with only Id and Dcbid registered, and both
 * columns follow Code First conventions.
 */
using LorveZo.Service.Core.Entity;
using LorveZo.Service.Core;

using System.Data.Entity.ModelConfiguration;


namespace LorveZo.Service.EntityMaps
{
    [IgnoreMap]
    public class DcbGoodsCategoryEntityMap : EntityTypeConfiguration<DcbGoodsCategoryEntity>
    {
        public DcbGoodsCategoryEntityMap()
        {
            Property(x => x.Id);
            Property(x => x.Dcbid);
            ToTable("dcb_goods_category");
        }
    }
}
