/*
 * Maps CitiesEntity onto the cities table, and Province_id stays a plain scalar column because
 * this map declares no relationship.
 */
using System.Data.Entity.ModelConfiguration;
using LorveZo.Service.Core.Entity;

namespace LorveZo.Service.EntityMaps
{
    public class CitiesEntityMap : EntityTypeConfiguration<CitiesEntity>
    {
        public CitiesEntityMap()
        {
            Property(x => x.Id);
            Property(x => x.Name);
            Property(x => x.Pinyin);
            Property(x => x.Zip_code);
            Property(x => x.Province_id);
            Property(x => x.Is_hot);
            ToTable("cities");
        }
    }
}
