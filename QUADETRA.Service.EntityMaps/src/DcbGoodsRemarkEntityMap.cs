/*
 * Maps DcbGoodsRemarkEntity onto dcb_goods_remark and registers only Id and Goods_remark_id, with
 * column details left to Code First conventions.
 */
using LorveZo.Service.Core.Entity;
using LorveZo.Service.Core;

using System.Data.Entity.ModelConfiguration;

namespace LorveZo.Service.EntityMaps
{
    [IgnoreMap]
    public class DcbGoodsRemarkEntityMap : EntityTypeConfiguration<DcbGoodsRemarkEntity>
    {
        public DcbGoodsRemarkEntityMap()
        {
            Property(x => x.Id);
            Property(x => x.Goods_remark_id);
            ToTable("dcb_goods_remark");
        }
    }
}
