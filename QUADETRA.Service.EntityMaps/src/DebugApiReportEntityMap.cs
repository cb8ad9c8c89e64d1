/*
 * Maps DebugApiReportEntity onto debug_api_report, where each row holds a Url, a Report and a
 * Created value, and this map sets no length limit on Report.
 */
using System.Data.Entity.ModelConfiguration;
using LorveZo.Service.Core.Entity;
using LorveZo.Service.Core;

namespace LorveZo.Service.EntityMaps
{
    [IgnoreMap]
    public class DebugApiReportEntityMap : EntityTypeConfiguration<DebugApiReportEntity>
    {
        public DebugApiReportEntityMap()
        {
            Property(x => x.Id);
            Property(x => x.Url);
            Property(x => x.Report);
            Property(x => x.Created);
            ToTable("debug_api_report");
        }
    }
}
