/*
 * Maps ShowCategoryEntity to the c_show_category table. Each Property call only registers a
 * member, leaving column names, types and nullability to Entity Framework conventions, and the
 * order of the calls has no effect on the model.
 */
using System;
using System.Data.Entity.ModelConfiguration;
using LorveZo.Service.Core.Entity;

namespace LorveZo.Service.EntityMaps
{
    public class ShowCategoryEntityMap : EntityTypeConfiguration<ShowCategoryEntity>
    {
        public ShowCategoryEntityMap()
        {
            Property(x => x.Id);
            Property(x => x.Name);
            Property(x => x.Sort);
            Property(x => x.Display_flg);
            Property(x => x.Staff_id);
            Property(x => x.Cate_id);
            Property(x => x.Use_system);

            ToTable("c_show_category");
        }
    }
}
