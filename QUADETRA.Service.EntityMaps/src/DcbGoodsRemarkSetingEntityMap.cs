/*
 * Maps DcbGoodsRemarkSetingEntity onto dcb_goods_remark_seting, and the ToTable string must match
 * the database table name exactly, including its Seting spelling.
 */
using LorveZo.Service.Core.Entity;
using LorveZo.Service.Core;

using System.Data.Entity.ModelConfiguration;

namespace LorveZo.Service.EntityMaps
{
    [IgnoreMap]
    public class DcbGoodsRemarkSetingEntityMap : EntityTypeConfiguration<DcbGoodsRemarkSetingEntity>
    {
        public DcbGoodsRemarkSetingEntityMap()
        {
            Property(x => x.Id);
            Property(x => x.Goods_remark_seting_id);
            ToTable("dcb_goods_remark_seting");
        }
    }
}
