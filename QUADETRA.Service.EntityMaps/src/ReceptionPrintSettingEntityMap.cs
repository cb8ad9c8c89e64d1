/*
 * Maps reception print settings to table c_reception_print_setting; all configuration runs in the
 * constructor, so it applies once an instance is added to a model builder.
 */
using LorveZo.Service.Core.Entity;
using System.Data.Entity.ModelConfiguration;

namespace LorveZo.Service.EntityMaps
{
    public class ReceptionPrintSettingEntityMap : EntityTypeConfiguration<ReceptionPrintSettingEntity>
    {
        public ReceptionPrintSettingEntityMap()
        {

            // Property calls with nothing chained set no facets, so column types and nullability
            // come from the entity class or conventions.
            this.Property(x => x.Id);
			this.Property(x => x.Unique_identifier);
			this.Property(x => x.Paper_width);
			this.Property(x => x.Name);
			this.Property(x => x.Created);
			this.Property(x => x.Updated);
			this.Property(x => x.Device_sid);
			this.Property(x => x.Brand);
			this.Property(x => x.Times);

            this.ToTable("c_reception_print_setting");

        }
    }
}
