/*
 * Maps DcbGoodsEntity onto dcb_goods, pairing Goods_id and Kinds_id with an Sn column, and all of
 * them are plain scalars with no relationships configured here.
 */
using LorveZo.Service.Core.Entity;
using LorveZo.Service.Core;

using System.Data.Entity.ModelConfiguration;

namespace LorveZo.Service.EntityMaps
{
    [IgnoreMap]
    public class DcbGoodsEntityMap : EntityTypeConfiguration<DcbGoodsEntity>
    {
        public DcbGoodsEntityMap()
        {
            Property(x => x.Id);
            Property(x => x.Goods_id);
            Property(x => x.Kinds_id);
            Property(x => x.Sn);
            ToTable("dcb_goods");
        }
    }
}
