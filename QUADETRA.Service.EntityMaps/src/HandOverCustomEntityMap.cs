/*
 * Maps HandOverCustomEntity for Entity Framework, registering five properties and binding the
 * entity to the c_hand_over_custom table.
 */
using System;
using System.Data.Entity.ModelConfiguration;
using LorveZo.Service.Core.Entity;

namespace LorveZo.Service.EntityMaps
{
    public class HandOverCustomEntityMap : EntityTypeConfiguration<HandOverCustomEntity>
    {
        public HandOverCustomEntityMap()
        {
            this.Property(x => x.Id);
            this.Property(x => x.Custom_id);
            this.Property(x => x.C_hand_over_id);
            this.Property(x => x.Value);
            this.Property(x => x.Type);

            // The table name is fixed here and not left to EF's naming convention.
            this.ToTable("c_hand_over_custom");
        }
    }
}
