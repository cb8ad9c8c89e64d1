/*
 * Maps DcbFactoryNoEntity onto the dcb_factory_no table for Entity Framework.
 */
using LorveZo.Service.Core.Entity;
using LorveZo.Service.Core;

using System.Data.Entity.ModelConfiguration;


namespace LorveZo.Service.EntityMaps
{
    /// <summary>
    /// IgnoreMap is an attribute declared in LorveZo.Service.Core, and every dcb map here carries
    /// it, as does the debug report map.
    /// </summary>
    [IgnoreMap]
    public class DcbFactoryNoEntityMap : EntityTypeConfiguration<DcbFactoryNoEntity>
    {
        public DcbFactoryNoEntityMap()
        {
            Property(x => x.Id);
            Property(x => x.Factory_no);
            Property(x => x.Update_time);
            ToTable("dcb_factory_no");
        }
    }
}
