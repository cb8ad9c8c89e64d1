/*
 * Maps DistrictEntity onto the district table and keeps City_id as a plain scalar column, with no
 * relationship to the cities mapping declared.
 */
using System.Data.Entity.ModelConfiguration;
using LorveZo.Service.Core.Entity;

namespace LorveZo.Service.EntityMaps
{
    public class DistrictEntityMap : EntityTypeConfiguration<DistrictEntity>
    {
        public DistrictEntityMap()
        {
            Property(x => x.Id);
            Property(x => x.Name);
            Property(x => x.City_id);
            ToTable("district");
        }
    }
}
