/*
 * Maps CustomHandOverEntity onto custom_hand_over, and Custom_id and New_hand_over_id become plain
 * scalar columns because this map configures no relationship between them.
 */
using System;

using System.Data.Entity.ModelConfiguration;
using LorveZo.Service.Core.Entity;


namespace LorveZo.Service.EntityMaps
{
    public class CustomHandOverEntityMap : EntityTypeConfiguration<CustomHandOverEntity>
    {
        public CustomHandOverEntityMap()
        {
            Property(x => x.Id);
            Property(x => x.Custom_id);
            Property(x => x.New_hand_over_id);
            Property(x => x.Value);
            Property(x => x.Type);
            ToTable("custom_hand_over");
        }
    }
}
