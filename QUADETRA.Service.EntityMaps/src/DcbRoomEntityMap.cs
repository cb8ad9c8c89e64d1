/*
 * Maps DcbRoomEntity onto dcb_room and registers Id and Dcb_id as plain scalar columns under Code
 * First conventions.
 */
using LorveZo.Service.Core.Entity;
using LorveZo.Service.Core;

using System.Data.Entity.ModelConfiguration;


namespace LorveZo.Service.EntityMaps
{
    [IgnoreMap]
    public class DcbRoomEntityMap : EntityTypeConfiguration<DcbRoomEntity>
    {
        public DcbRoomEntityMap()
        {
            Property(x => x.Id);
            Property(x => x.Dcb_id);
            ToTable("dcb_room");
        }
    }
}
