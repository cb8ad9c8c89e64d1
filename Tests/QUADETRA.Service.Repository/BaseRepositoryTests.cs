using System;
using System.Data.Entity;
using System.Data.Entity.Core.Common;
using System.Data.Entity.Infrastructure;
using System.Data.Entity.SqlServer;
using System.Linq;
using LorveZo.Service.Core.Entity;
using LorveZo.Service.Repository;
using Xunit;

namespace QUADETRA.Tests.ServiceRepository
{
    /// <summary>
    /// The EF6 configuration of the test assembly (named by its config, codeConfigurationType), so it is in force
    /// whichever test uses EF6 first: the SQL Server provider that ships with EntityFramework, with a fixed manifest
    /// token for SQL Server connections, so no server is reached. The MySQL provider comes from the config file.
    /// </summary>
    public class SqlServerModelConfiguration : DbConfiguration
    {
        public SqlServerModelConfiguration()
        {
            SetProviderServices("System.Data.SqlClient", SqlProviderServices.Instance);
            SetManifestTokenResolver(new FixedManifestTokenResolver());
        }

        private class FixedManifestTokenResolver : IManifestTokenResolver
        {
            private readonly IManifestTokenResolver _default = new DefaultManifestTokenResolver();

            public string ResolveManifestToken(System.Data.Common.DbConnection connection)
            {
                return connection is System.Data.SqlClient.SqlConnection ? "2008" : _default.ResolveManifestToken(connection);
            }
        }
    }

    /// <summary>
    /// BaseDbContext builds its model from the mapping classes in QUADETRA.Service.EntityMaps.dll, found by
    /// file name in the base directory. Here the model is built for the SQL Server provider (SqlServerModelConfiguration).
    /// </summary>
    public class BaseRepositoryTests
    {
        [Fact]
        public void RepositoryQueriesTheTableNamedByTheEntityMapsAssembly()
        {
            using (var context = new BaseDbContext("Data Source=127.0.0.1,1;Initial Catalog=quadetra;User ID=none;Password=none"))
            {
                IRepository<LogEntity> repository = RepositoryFactory<LogEntity>.GetRepository(context);

                string sql = repository.Query(x => x.Key == "k", q => q.OrderBy(x => x.Id)).ToString();

                Assert.Contains("[c_log]", sql);
                Assert.Contains("[Key]", sql);
                // DebugApiReportEntityMap carries [IgnoreMap], so its entity stays out of the model.
                Assert.Throws<InvalidOperationException>(() => context.Set<DebugApiReportEntity>().ToString());
            }
        }
    }
}
