/*
 * Generic repository over one EF6 DbContext passed in by the caller; the write methods only change
 * change-tracker state, and nothing reaches the database until SaveChanges or Transcation runs.
 * Query composes filter, includes and ordering onto the DbSet and returns a deferred query. The
 * Update overloads either mark a whole entity Modified or copy values onto a copy found by key,
 * and the column-based updates match property names case-insensitively. Dispose disposes the
 * context itself, so anyone else holding that same context can no longer use it.
 */
using System;
using System.Collections.Generic;
using System.Data.Entity;
using System.Data.Entity.Infrastructure;
using System.Linq;
using System.Linq.Expressions;
using LorveZo.Service.Core;
using System.Transactions;
using System.Diagnostics;

namespace LorveZo.Service.Repository
{
    /// <summary>
    /// 仓库存储
    /// </summary>
    /// <typeparam name="TEntity"></typeparam>
    public class BaseRepository<TEntity> : IRepository<TEntity> where TEntity : class
    {
        /// <summary>
        /// 针对字段而存在dbSet
        /// </summary>
        internal DbSet<TEntity> dbSet;

        /// <summary>
        /// 上下文
        /// </summary>
        internal DbContext dbContext;

        /// <summary>
        /// 仓库存储
        /// </summary>
        /// <param name="dbContext"></param>
        public BaseRepository(DbContext dbContext)
        {
            // With a null context the error is only logged; both fields stay null and later calls
            // fail on them.
            if (dbContext == null)
            {
                LogHelper.Instance.LogError("上下文为空对象参数为空");
            }
            else
            {
                this.dbContext = dbContext;
                dbSet = dbContext.Set<TEntity>();
            }

        }


        /// <summary>
        /// 条件查询
        /// </summary>
        /// <param name="criterial">查询条件</param>
        /// <param name="orderBy">排序方式</param>
        /// <param name="reurnProperty">反射加载的属性</param>
        /// <returns></returns>
        public IQueryable<TEntity> Query(Expression<Func<TEntity, bool>> criterial = null, Func<IQueryable<TEntity>, IOrderedQueryable<TEntity>> orderBy = null, string[] reurnProperty = null)
        {
            // Order matters: filter first, then includes, then ordering last so orderBy gets the
            // full query and its IOrderedQueryable is what is returned. Nothing runs until the
            // caller enumerates.
            IQueryable<TEntity> tb = dbSet;
            if (criterial != null)
            {
                tb = tb.Where(criterial);
            }

            if (reurnProperty != null && reurnProperty.Length > 0)
            {
                foreach (var property in reurnProperty)
                {
                    tb = tb.Include(property);
                }
            }

            if (orderBy != null)
            {
                tb = orderBy(tb);
            }
            return tb;
        }

        /// <summary>
        /// 通过Id属性查询
        /// </summary>
        /// <param name="id"></param>
        /// <returns></returns>
        public TEntity GetById(object id)
        {
            // Find checks entities the context already tracks before querying, and returns null
            // when no row has that key.
            return dbSet.Find(id);
        }

        /// <summary>
        /// 数据修改（实体带全）
        /// </summary>
        /// <param name="entity"></param>
        /// <param name="isForce">是否强制更新</param>
        public void Update(TEntity entity, bool isForce = false)
        {
            Stopwatch stopwatch = new Stopwatch();
            stopwatch.Start();
            // Both branches mark every property Modified, so SaveChanges writes all columns. The
            // forced branch relies on Entry to attach the entity; the other attaches it explicitly
            // first.
            if (isForce)
            {
                var newEntry = dbContext.Entry<TEntity>(entity);
                newEntry.State = EntityState.Modified;
            }
            else
            {
                dbSet.Attach(entity);
                var entry = dbContext.Entry<TEntity>(entity);
                entry.State = System.Data.Entity.EntityState.Modified;
            }
            // The timing covers only the state change, not any database work.
            Trace.WriteLine(string.Format("Update(TEntity entity, bool isForce = false)耗时:{0}ms", stopwatch.ElapsedMilliseconds));

        }

        /// <summary>
        /// 数据修改（实体带全）
        /// </summary>
        /// <param name="entity"></param>
        /// <param name="getKey">获取主键</param>
        public void Update(TEntity entity, Func<TEntity, int> getKey)
        {
            Stopwatch stopwatch = new Stopwatch();
            stopwatch.Start();
            DbEntityEntry<TEntity> oldEntry = dbContext.Entry<TEntity>(entity);
            // Only a detached entity is handled; an entity the context already tracks is left as
            // it is.
            if (oldEntry.State == EntityState.Detached)
            {
                // If a tracked or stored copy exists, SetValues copies the incoming values onto
                // it; the passed entity stays detached.
                var model = dbSet.Find(getKey(entity));
                if (model != null)
                {
                    dbContext.Entry<TEntity>(model).CurrentValues.SetValues(entity);
                }
                else
                {
                    // No row was found by key, so the passed entity itself is attached as Modified
                    // and an UPDATE is issued on save.
                    oldEntry.State = EntityState.Modified;

                }

            }
            Trace.WriteLine(string.Format("Update（）耗时:{0}ms", stopwatch.ElapsedMilliseconds));
        }

        /// <summary>
        /// 数据修改（可指定某些属性更新）（该方法在事务中  数据库更新ok 实体的值重置了）
        /// </summary>
        /// <param name="entity"></param>
        /// <param name="updateColumns">修改的属性</param>
        public void Update(TEntity entity, string[] updateColumns, Func<TEntity, int> getKey)
        {
            DbEntityEntry<TEntity> oldEntry = dbContext.Entry<TEntity>(entity);
            if (oldEntry.State == EntityState.Detached)
            {
                //首先从上下文中获取值
                var model = dbSet.Find(getKey(entity));
                if (model != null)
                {
                    // From here on, column values are written onto the tracked copy, not onto the
                    // passed entity.
                    oldEntry = dbContext.Entry<TEntity>(model);
                }

                if (updateColumns != null && updateColumns.Length > 0)
                {
                    Type type = typeof(TEntity);
                    foreach (var property in updateColumns)
                    {
                        foreach (var item in type.GetProperties())
                        {
                            // Names are compared upper-cased, so "name" matches property Name;
                            // names with no matching property are skipped without notice, and the
                            // search stops at the first match.
                            if (item.Name.ToUpper() == property.ToUpper())
                            {
                                if (model != null)
                                {
                                    oldEntry.Property(item.Name).CurrentValue = item.GetValue(entity, null);
                                }
                                // The column is flagged even when its value is unchanged, so it is
                                // always written on save.
                                oldEntry.Property(item.Name).IsModified = true;
                                break;
                            }
                        }

                    }

                }
            }

        }

        /// <summary>
        /// 更新数据表指定属性列
        /// </summary>
        /// <param name="updateColumns">属性--值 [key：属性名，value：属性值]</param>
        /// <param name="where">修改条件</param>
        public void UpdateColumns(Dictionary<string, object> updateColumns, Expression<Func<TEntity, bool>> where, bool isForce = false)
        {
            // Only the first row matching the condition is updated; if none matches, nothing
            // happens.
            TEntity model = dbSet.Where(where).FirstOrDefault();
            if (model != null)
            {
                DbEntityEntry<TEntity> oldEntry = dbContext.Entry<TEntity>(model);
                //字段比对
                Type type = typeof(TEntity);
                foreach (var item in updateColumns)
                {
                    foreach (var pro in type.GetProperties())
                    {
                        // Same case-insensitive matching as the column-list Update; dictionary
                        // values are assigned unchanged, so they must fit the property type.
                        if (pro.Name.ToUpper() == item.Key.ToUpper())
                        {
                            //赋值
                            oldEntry.Property(pro.Name).CurrentValue = item.Value;
                            oldEntry.Property(pro.Name).IsModified = true;
                            break;
                        }
                    }
                }
                // Forcing marks the whole entity Modified, so every column is written, not just
                // the listed ones.
                if (isForce)
                {
                    oldEntry.State = EntityState.Modified;
                }
            }


        }



        /// <summary>
        /// 数据删除
        /// </summary>
        /// <param name="entity"></param>
        public void Delete(TEntity entity)
        {
            // Remove needs a tracked entity, so a detached one is attached first.
            if (dbContext.Entry<TEntity>(entity).State == EntityState.Detached)
            {
                dbSet.Attach(entity);
            }
            dbSet.Remove(entity);
        }

        /// <summary>
        /// 根据条件删除
        /// </summary>
        /// <param name="criterial"></param>
        public void Delete(Expression<Func<TEntity, bool>> criterial)
        {
            // A null condition selects every row. Matching rows are loaded into memory and removed
            // one by one, each becoming its own DELETE on save.
            var entities = criterial != null ? dbSet.Where(criterial).AsEnumerable() : dbSet.AsEnumerable();
            foreach (var entity in entities)
            {
                Delete(entity);
            }

        }

        /// <summary>
        /// 数据添加
        /// </summary>
        /// <param name="entity"></param>
        public void Insert(TEntity entity)
        {
            dbSet.Add(entity);
        }

        /// <summary>
        /// 数据添加
        /// </summary>
        /// <param name="entity"></param>
        public void Insert(IEnumerable<TEntity> entitys)
        {
            // Count() runs over the sequence once before AddRange runs over it again; a null or
            // empty sequence is ignored.
            if (entitys != null && entitys.Count() > 0)
                dbSet.AddRange(entitys);
        }

        /// <summary>
        /// 保存实体修改
        /// </summary>
        /// <returns></returns>
        public int SaveChanges()
        {
            return dbContext.SaveChanges();
        }

        /// <summary>
        /// 获取上下文
        /// </summary>
        /// <returns></returns>
        public DbContext GetDbContext()
        {
            return dbContext;
        }

        /// <summary>
        /// 获取表上下文
        /// </summary>
        /// <returns></returns>
        public DbSet<TEntity> GetDbSet()
        {
            return dbSet;
        }


        /// <summary>
        /// 事务
        /// </summary>
        public void Transcation()
        {
            // RequiresNew runs the save in its own transaction, separate from any outer scope. If
            // SaveChanges throws, Complete is skipped and disposing the scope rolls back.
            using (TransactionScope ts = new TransactionScope(TransactionScopeOption.RequiresNew))
            {
                dbContext.SaveChanges();
                ts.Complete();
            }
        }




        /// <summary>
        /// 销毁
        /// </summary>
        public void Dispose()
        {
            // Clearing the fields makes a second Dispose a no-op.
            if (dbContext != null)
            {
                dbContext.Dispose();
                dbContext = null;
                dbSet = null;
            }
        }

        public bool Exist(Expression<Func<TEntity, bool>> criterial) {
            if (criterial == null)
            {
                return dbSet.AsNoTracking().Any();
            }
            // AsNoTracking keeps the check out of the change tracker; a null condition tests
            // whether the table has any row.
            return dbSet.AsNoTracking().Any(criterial);
        }

        public DbQuery<TEntity> GetDbSetAsNoTracking()
        {
            // Entities read through this query are not tracked, so edits to them are not saved by
            // SaveChanges.
            return dbSet.AsNoTracking();
        }
        
    }
}
