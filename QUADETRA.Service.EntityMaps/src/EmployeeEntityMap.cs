/*
 * Maps EmployeeEntity onto the employee table for Entity Framework.
 */
using System.Data.Entity.ModelConfiguration;

using LorveZo.Service.Core.Entity;

namespace LorveZo.Service.EntityMaps
{
    public class EmployeeEntityMap : EntityTypeConfiguration<EmployeeEntity>
    {
        public EmployeeEntityMap()
        {
            Property(x => x.Id);
            Property(x => x.Name);
            Property(x => x.Worker_num);
            // Pwd, Device_id and Group_id get no length, type or required setting, so their
            // columns follow Code First conventions.
            Property(x => x.Pwd);
            Property(x => x.Is_delete);
            Property(x => x.Device_id);
            Property(x => x.Group_id);
            ToTable("employee");
        }

    
    }
}
