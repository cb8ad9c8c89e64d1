/*
 * Maps CombineEntity onto the c_combine table for Entity Framework.
 */
using LorveZo.Service.Core.Entity;
using System.Data.Entity.ModelConfiguration;

namespace LorveZo.Service.EntityMaps
{
    public class CombineEntityMap : EntityTypeConfiguration<CombineEntity>
    {
        public CombineEntityMap()
        {
            Property(x => x.Id);
            Property(x => x.Is_done);
            Property(x => x.Real_price);
            // Diacount is mapped under its existing spelling, so by convention its column carries
            // that same name.
            Property(x => x.Diacount);
            Property(x => x.Change_price);
            Property(x => x.Final_price);
            ToTable("c_combine");
        }
    }
}
