/*
 * Tells EF6 to store the reason entity in table c_reason; this map renames none of its six listed
 * properties.
 */
using LorveZo.Service.Core.Entity;
using System.Data.Entity.ModelConfiguration;

namespace LorveZo.Service.EntityMaps
{
    public class ReasonEntityMap : EntityTypeConfiguration<ReasonEntity>
    {
        public ReasonEntityMap()
        {

            // No key is set here, so the key comes from the entity class or EF6's convention,
            // which selects a property named Id.
            this.Property(x => x.Id);
			this.Property(x => x.User_id);
			this.Property(x => x.Reason_type_id);
			this.Property(x => x.Code);
			this.Property(x => x.Reason);
			this.Property(x => x.Reason_type);

            this.ToTable("c_reason");

        }
    }
}
