/*
 * Maps request task entities to table request_tasks, registering three properties with no
 * renaming, constraints or relationships.
 */
using LorveZo.Service.Core.Entity;
using System.Data.Entity.ModelConfiguration;

namespace LorveZo.Service.EntityMaps
{
    public class RequestTasksEntityMap : EntityTypeConfiguration<RequestTasksEntity>
    {
        public RequestTasksEntityMap()
        {

            this.Property(x => x.Id);
			this.Property(x => x.Task_id);
			this.Property(x => x.Is_done);

            this.ToTable("request_tasks");

        }
    }
}
