/*
 * Maps TmpSnackEntity to the c_tmp_snack table, registering Id, Device_sid, Data and Created as
 * columns with the default naming and type rules.
 */
using System.Data.Entity.ModelConfiguration;
using LorveZo.Service.Core.Entity;

namespace LorveZo.Service.EntityMaps
{
    public class TmpSnackEntityMap : EntityTypeConfiguration<TmpSnackEntity>
    {
        public TmpSnackEntityMap()
        {
            Property(x => x.Id);
            Property(x => x.Device_sid);
            Property(x => x.Data);
            Property(x => x.Created);

            ToTable("c_tmp_snack");
        }
    }
}
