/*
 * Maps AutoVoiceEntity onto c_auto_voice, and the Property calls only name members, so column
 * details are left to conventions.
 */
using LorveZo.Service.Core.Entity;
using System.Data.Entity.ModelConfiguration;

namespace LorveZo.Service.EntityMaps
{
    public class AutoVoiceEntityMap : EntityTypeConfiguration<AutoVoiceEntity>
    {
        public AutoVoiceEntityMap()
        {
            Property(x => x.Id);
            Property(x => x.Key);
            Property(x => x.Name);
            Property(x => x.Is_open);
            ToTable("c_auto_voice");
        }
    }
}
