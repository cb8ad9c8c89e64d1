using System;
using System.Collections.Generic;
using System.Data.Entity;
using System.Data.Entity.Infrastructure;
using System.Linq;
using System.Linq.Expressions;

namespace LorveZo.Service.Repository
{
    /// <summary>
    /// 仓储接口
    /// </summary>
    /// <typeparam name="TEntity"></typeparam>
    public interface IRepository<TEntity> : IDisposable where TEntity : class
    {
        /// <summary>
        /// 条件查询
        /// </summary>
        /// <param name="criterial">查新条件</param>
        /// <param name="orderBy">排序</param>
        /// <param name="reurnProperty">动态返回的属性</param>
        /// <returns></returns>
        IQueryable<TEntity> Query(Expression<Func<TEntity, bool>> criterial = null, Func<IQueryable<TEntity>, IOrderedQueryable<TEntity>> orderBy = null, string[] reurnProperty = null);

        /// <summary>
        /// 通过Id获取实例
        /// </summary>
        /// <param name="id">实例主键Id</param>
        /// <returns></returns>
        TEntity GetById(object id);


        /// <summary>
        /// 实体全字段修改
        /// </summary>
        /// <param name="entity"></param>
        void Update(TEntity entity, Func<TEntity, int> getKey);

        /// <summary>
        /// 实体修改
        /// </summary>
        /// <param name="entity"></param>
        void Update(TEntity entity, bool isForce = false);

        /// <summary>
        /// 实体部分列修改
        /// </summary>
        /// <param name="entity">实体实例</param>
        /// <param name="updateColumns">修改属性名称集合</param>
        void Update(TEntity entity, string[] updateColumns, Func<TEntity, int> getKey);

        /// <summary>
        /// 更新数据表指定属性列
        /// </summary>
        /// <param name="updateColumns">属性--值 [key：属性名，value：属性值]</param>
        /// <param name="where">修改条件</param>
        /// <param name="isForce">是否强制更新</param>
        void UpdateColumns(Dictionary<string, object> updateColumns, Expression<Func<TEntity, bool>> where, bool isForce = false);

        /// <summary>
        /// 实体删除
        /// </summary>
        /// <param name="entity"></param>
        void Delete(TEntity entity);

        /// <summary>
        /// 根据条件删除
        /// </summary>
        /// <param name="criterial"></param>
        void Delete(Expression<Func<TEntity, bool>> criterial = null);
        /// <summary>
        /// 添加
        /// </summary>
        /// <param name="entity"></param>
        void Insert(TEntity entity);

        /// <summary>
        /// 添加
        /// </summary>
        /// <param name="entitys"></param>
        void Insert(IEnumerable<TEntity> entitys);

        /// <summary>
        /// 查询是否存在
        /// </summary>
        /// <param name="criterial"></param>
        /// <returns></returns>
        bool Exist(Expression<Func<TEntity, bool>> criterial = null);

        /// <summary>
        /// 保存修改
        /// </summary>
        /// <returns></returns>
        int SaveChanges();

        /// <summary>
        /// 获取上下文
        /// </summary>
        /// <returns></returns>
        DbContext GetDbContext();

        /// <summary>
        /// 获取表上下文
        /// </summary>
        /// <returns></returns>
        DbSet<TEntity> GetDbSet();

        /// <summary>
        /// 获取表上下文(该方法用于查询，不记录跟踪信息)
        /// </summary>
        /// <returns></returns>
        DbQuery<TEntity> GetDbSetAsNoTracking();

    }
}
