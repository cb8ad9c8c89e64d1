/*
 * Generic base that binds a repository for T to a DbContext, creating one from the
 * defaultConnectDB connection when none is given, and exposes that context, the repository and its
 * DbSet.
 */
using System.Data.Entity;
using LorveZo.Service.Repository;

namespace LorveZo.Service.Business
{
    /// <summary>
    /// 所有业务逻辑的基类；
    /// </summary>
    public class BaseService<T> where T :class
    {
        private IRepository<T> _repository = null;

        public DbContext CurrentDbContext { get; set; }

        public BaseService(DbContext dbContext)
        {
            if (dbContext == null)
            {
                dbContext = DbContextFactory.Instance.CreateContext("defaultConnectDB");           
            }

            // The same context is kept here and passed to the repository factory.
            this.CurrentDbContext = dbContext;
            _repository = RepositoryFactory<T>.GetRepository(dbContext);
        }

        public IRepository<T> Repository
        {
            get { return _repository; }
        }


        public DbSet<T> GetDbSet()
        {
            return _repository.GetDbSet();
        }
    }
}
