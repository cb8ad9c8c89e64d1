/*
 * Static factory that creates a new BaseRepository on each call, over a context the caller
 * supplies or over a new "defaultConnectDB" context from DbContextFactory.
 */
using System.Data.Entity;

namespace LorveZo.Service.Repository
{
    /// <summary>
    /// 存储库工厂
    /// </summary>
    public class RepositoryFactory<TEntity> where TEntity : class
    {
        private static RepositoryFactory<TEntity> _instance = new RepositoryFactory<TEntity>();

        private RepositoryFactory()
        {

        }

        /// <summary>
        /// 工厂方法
        /// </summary>
        /// <param name="dbContext"></param>
        /// <returns></returns>
        public static IRepository<TEntity> GetRepository(DbContext dbContext = null)
        {
            IRepository<TEntity> tRepository = null;
            if (dbContext == null)
            {
                // Each call without a context gets its own context, so such repositories do not
                // share tracked changes; pass one context to several repositories to save them
                // together.
                tRepository = new BaseRepository<TEntity>(DbContextFactory.Instance.CreateContext("defaultConnectDB"));
            }
            else
            {
                tRepository = new BaseRepository<TEntity>(dbContext);
            }

            return tRepository;
        }
    }
}
