using System;
using System.Data.Entity;
using System.Data.Entity.Core.Common;
using System.Data.Entity.Infrastructure;
using System.Data.Entity.Infrastructure.DependencyResolution;
using System.Data.Entity.SqlServer;
using System.Linq;
using LorveZo.Service.Core.Entity;
using LorveZo.Service.Repository;
using Xunit;

namespace QUADETRA.Tests.ServiceRepository
{
    /// <summary>
    /// BaseDbContext builds its model from the mapping classes in QUADETRA.Service.EntityMaps.dll, found by
    /// file name in the base directory. EF6's MySQL provider is not served, so the model is built for the
    /// SQL Server provider that ships with EntityFramework, with a fixed manifest token: no server is reached.
    /// </summary>
    public class BaseRepositoryTests
    {
        static BaseRepositoryTests()
        {
            DbConfiguration.Loaded += (sender, e) =>
            {
                e.AddDependencyResolver(new SingletonDependencyResolver<DbProviderServices>(SqlProviderServices.Instance, "System.Data.SqlClient"), true);
                e.ReplaceService<IManifestTokenResolver>((service, key) => new FixedManifestTokenResolver());
            };
        }

        private class FixedManifestTokenResolver : IManifestTokenResolver
        {
            public string ResolveManifestToken(System.Data.Common.DbConnection connection)
            {
                return "2008";
            }
        }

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
