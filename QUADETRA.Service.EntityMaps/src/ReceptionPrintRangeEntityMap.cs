/*
 * Maps reception print ranges to table c_reception_print_range, registering each listed property
 * without renaming it or adding constraints.
 */
using LorveZo.Service.Core.Entity;
using System.Data.Entity.ModelConfiguration;

namespace LorveZo.Service.EntityMaps
{
    public class ReceptionPrintRangeEntityMap : EntityTypeConfiguration<ReceptionPrintRangeEntity>
    {
        public ReceptionPrintRangeEntityMap()
        {

            this.Property(x => x.Id);
			this.Property(x => x.C_reception_print_setting_id);
			this.Property(x => x.Alias);
			this.Property(x => x.Name);
			this.Property(x => x.Created);

            // Without this call the table name would come from conventions applied to the entity
            // class name instead.
            this.ToTable("c_reception_print_range");

        }
    }
}
