/*
 * Maps CallRecordsEntity onto the c_call_records table for Entity Framework.
 */
using System.Data.Entity.ModelConfiguration;
using LorveZo.Service.Core.Entity;

namespace LorveZo.Service.EntityMaps
{
    public class CallRecordsEntityMap : EntityTypeConfiguration<CallRecordsEntity>
    {
        public CallRecordsEntityMap()
        {
            Property(x => x.Id);
            Property(x => x.Vcode);
            // C_call_count_id is mapped as a plain scalar column, and no relationship to the
            // c_call_count mapping is declared here.
            Property(x => x.C_call_count_id);
            Property(x => x.Is_answer);
            Property(x => x.Is_reply);
            Property(x => x.Talk_time_length);
            Property(x => x.Created);
            Property(x => x.Updated);
            ToTable("c_call_records");
        }
    }
}
