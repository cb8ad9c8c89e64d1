/*
 * Maps NetPrinterEntity to the net_printer table. Unlike the other tables here, its name has no c_
 * prefix.
 */
using System.Data.Entity.ModelConfiguration;
using LorveZo.Service.Core.Entity;

namespace LorveZo.Service.EntityMaps
{
    public class NetPrinterEntityMap : EntityTypeConfiguration<NetPrinterEntity>
    {
        public NetPrinterEntityMap()
        {
            Property(x => x.Id);
            Property(x => x.Ip);
            Property(x => x.Category_id);
            Property(x => x.Times);
            Property(x => x.Active);
            Property(x => x.Server_id);
            Property(x => x.Print_type);
            // ToTable comes last, but the mapping is declarative, so its position relative to the
            // Property calls does not change the result.
            ToTable("net_printer");
        }
    }
}
