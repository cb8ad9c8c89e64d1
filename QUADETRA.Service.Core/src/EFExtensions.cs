/*
 * Turns expression trees into raw DELETE, UPDATE and INSERT statements and runs each one directly
 * through Database.ExecuteSqlCommand, without the change tracker. Each method first gets the table
 * name from GetTableName. The filtering methods hand the predicate body to ConditionBuilder, which
 * yields a WHERE fragment plus its argument array. Update placeholders are numbered after those
 * arguments, so both parts can share one positional parameter array. The insert methods instead
 * build named MySqlParameter objects and a column list from the entity's properties.
 */
namespace LorveZo.Service.Core
{
    using System;
    using System.Data.Entity;
    using System.Diagnostics;
    using System.Linq;
    using System.Linq.Expressions;
    using MySql.Data.MySqlClient;
    using System.Collections.Generic;
    using System.Reflection;

    public static class EFExtensions
    {
        #region 批量删除
        
        /// <summary>
        /// 调用DbContext.Delete方法进行批量删除
        /// </summary>
        /// <typeparam name="TEntity"></typeparam>
        /// <param name="dbContext"></param>
        /// <param name="predicate">删除的过滤条件</param>
        /// <returns></returns>
        public static int Delete<TEntity>(this DbContext dbContext, Expression<Func<TEntity, bool>> predicate) where TEntity : class
        {
            string tableName = dbContext.GetTableName<TEntity>();
            //DELETE FROM {0} 
            string sql = String.Format("DELETE FROM {0}", tableName);

            ConditionBuilder conditionBuilder = new ConditionBuilder();
            conditionBuilder.Build(predicate.Body);

            // If the builder yields an empty condition, no WHERE clause is added and the statement
            // removes every row of the table.
            if (!String.IsNullOrEmpty(conditionBuilder.Condition))
            {
                sql = $"{sql} WHERE {conditionBuilder.Condition}";
            }

            return dbContext.Database.ExecuteSqlCommand(sql, conditionBuilder.Arguments);

        }


        #endregion

        #region 批量修改

        /// <summary>
        /// UPDATE {0} SET {1} WHERE {2}
        /// </summary>
        /// <typeparam name="TEntity"></typeparam>
        /// <param name="dbContext"></param>
        /// <param name="updater">实体更新表达式</param>
        /// <param name="condition">修改过滤条件</param>
        /// <returns></returns>
        public static int UpdateSimple<TEntity>(this DbContext dbContext, Expression<Func<TEntity, TEntity>> updater, Expression<Func<TEntity, bool>> condition) where TEntity : class
        {
            Stopwatch watch = new Stopwatch();
            watch.Start();

            // Calls the updater with a null argument, so its `new TEntity { ... }` body may only
            // use constants or captured values. Reading a member of the parameter would throw
            // NullReferenceException.
            TEntity entity = updater.Compile().Invoke(null);
            string tableName = dbContext.GetTableName<TEntity>();

            //生成Sql语句的条件部分
            ConditionBuilder conditionBuilder = new ConditionBuilder();
            conditionBuilder.Build(condition.Body);
            string strCondition = conditionBuilder.Condition;

            // The cast throws InvalidCastException unless the updater's body is an object
            // initializer. Each binding name becomes a column name, and its value is read back by
            // reflection from the entity built above.
            MemberInitExpression initExp = (MemberInitExpression)updater.Body;
            // This query is lazy and is enumerated twice, once for the SET text and once for the
            // values, so the reflection reads also happen twice.
            var updateProperties = initExp.Bindings.Cast<MemberAssignment>().Select(c => new Kv<string, object>(c.Member.Name, entity.GetType().GetProperty(c.Member.Name).GetValue(entity, null)));

            // Placeholders continue after the condition's arguments. For example, with two
            // condition arguments and bindings Name and Age, the clause is "Name={2}, Age={3}",
            // and the parameter array below is [cond0, cond1, name, age].
            int i = conditionBuilder.Arguments.Length;
            string strUpdater = string.Join(", ", updateProperties.Select(c => String.Format("{0}={1}", c.Name, "{" + i++ + "}")).ToArray());
            string sql = String.Format("UPDATE {0} SET {1} WHERE {2}", tableName, strUpdater, strCondition);

            object[] parameters = conditionBuilder.Arguments.Concat(updateProperties.Select(c => c.Value)).ToArray();

            int result = dbContext.Database.ExecuteSqlCommand(sql, parameters);

            Trace.WriteLine($"生成UpdateSimple Sql语句耗时：{watch.ElapsedMilliseconds}ms");

            return result;
        }

        /// <summary>
        /// 修改实体，在保证性能的情况下支持修改带计算的表达式
        /// </summary>
        /// <typeparam name="TEntity"></typeparam>
        /// <param name="dbContext"></param>
        /// <param name="strUpdater">实体更新字符串</param>
        /// <param name="condition">修改过滤条件</param>
        /// <returns></returns>
        public static int Update<TEntity>(this DbContext dbContext, string strUpdater, Expression<Func<TEntity, bool>> condition) where TEntity : class
        {
            Stopwatch watch = new Stopwatch();
            watch.Start();

            string tableName = dbContext.GetTableName<TEntity>();

            //生成Sql语句的条件部分
            ConditionBuilder conditionBuilder = new ConditionBuilder();
            conditionBuilder.Build(condition.Body);
            string strCondition = conditionBuilder.Condition;

            // The caller's SET text is spliced in verbatim. Only the condition arguments are
            // passed as parameters, so any placeholders it contains can refer only to those.
            string sql = String.Format("UPDATE {0} SET {1} WHERE {2}", tableName, strUpdater, strCondition);

            object[] parameters = conditionBuilder.Arguments;

            int result = dbContext.Database.ExecuteSqlCommand(sql, parameters);

            Trace.WriteLine($"生成Update Sql语句耗时：{watch.ElapsedMilliseconds}ms");

            return result;
        }

        /// <summary>
        /// 修改实体，在保证性能的情况下支持修改带计算的表达式
        /// </summary>
        /// <typeparam name="TEntity"></typeparam>
        /// <param name="dbContext"></param>
        /// <param name="updater">实体更新表达式</param>
        /// <param name="condition">修改过滤条件</param>
        /// <returns></returns>
        public static int Update<TEntity>(this DbContext dbContext, Expression<Func<TEntity, TEntity>> updater, Expression<Func<TEntity, bool>> condition) where TEntity : class
        {
            Stopwatch watch = new Stopwatch();
            watch.Start();

            string tableName = dbContext.GetTableName<TEntity>();

            //生成Sql语句的条件部分
            ConditionBuilder conditionBuilder = new ConditionBuilder();
            conditionBuilder.Build(condition.Body);
            string strCondition = conditionBuilder.Condition;

            //生成Sql语句的修改部分
            UpdateBuilder updateBuilder = new UpdateBuilder(conditionBuilder.Arguments.ToList());
            updateBuilder.Build(updater.Body);
            string strUpdater = updateBuilder.Content;
            string sql = String.Format("UPDATE {0} SET {1} WHERE {2}", tableName, strUpdater, strCondition);

            object[] parameters = updateBuilder.Arguments;

            int result = dbContext.Database.ExecuteSqlCommand(sql, parameters);

            Trace.WriteLine($"生成Update Sql语句耗时：{watch.ElapsedMilliseconds}ms");

            return result;
        }

        #endregion

        #region 插入一条数据

        /// <summary>
        /// 插入一条数据
        /// </summary>
        /// <typeparam name="TEntity"></typeparam>
        /// <param name="dbContext"></param>
        /// <param name="evaluator"></param>
        /// <param name="returnLastInsertId">是否返回插入记录的自动递增ID</param>
        /// <returns></returns>
        public static int Insert<TEntity>(this DbContext dbContext, Expression<Func<TEntity, TEntity>> evaluator, bool returnLastInsertId = false,
            TransactionalBehavior transactionBehavior = System.Data.Entity.TransactionalBehavior.DoNotEnsureTransaction) where TEntity : class
        {
            Stopwatch watch = new Stopwatch();
            watch.Start();

            // As in UpdateSimple, the evaluator runs with a null argument and its body must be an
            // object initializer. Only the properties it assigns become columns.
            TEntity entity = evaluator.Compile().Invoke(null);
            string tableName = dbContext.GetTableName<TEntity>();
            int i = 0;
            MemberInitExpression initExp = (MemberInitExpression)evaluator.Body;
            var list = initExp.Bindings.Cast<MemberAssignment>().Select(c => new Kv<int, string, object>(i++, c.Member.Name, entity.GetType().GetProperty(c.Member.Name).GetValue(entity, null))).ToList();

            var parameters = new List<MySqlParameter>();
            List<string> propArr = new List<string>();
            List<string> valueArr = new List<string>();

            foreach (var column in list)
            {
                // Parameters are named after the property, e.g. @Name, so each assigned property
                // appears once in both the column list and the value list.
                string paramName = $"@{column.Name}";
                parameters.Add(new MySqlParameter(paramName, column.Value));
                propArr.Add(column.Name);
                valueArr.Add(paramName);
            }

            string sql = string.Format("insert into {0}({1}) values({2});", tableName, string.Join(",", propArr), string.Join(",", valueArr));
            int result = dbContext.Database.ExecuteSqlCommand(transactionBehavior, sql, parameters.ToArray());

            if (returnLastInsertId)
            {
                // The inserted row's id is read back with MySQL's row_count() and
                // last_insert_id(). This needs an `Id` column, and the insert's row count is
                // replaced by that id. FirstOrDefault gives 0 when no row comes back.
                string strsql = $"select id from {tableName} where row_count() > 0 AND `Id`= last_insert_id();";
                result = dbContext.Database.SqlQuery<int>(strsql).FirstOrDefault();
            }

            Trace.WriteLine($"--生成Insert Sql语句耗时：{watch.ElapsedMilliseconds}ms");

            watch.Restart();

            return result;
        }

        #endregion

        #region 批量插入数据

        /// <summary>
        /// 批量插入数据
        /// </summary>
        /// <typeparam name="TEntity"></typeparam>
        /// <param name="dbContext"></param>
        /// <param name="list"></param>
        /// <returns></returns>
        public static int BatchInsert<TEntity>(this DbContext dbContext, IEnumerable<TEntity> list) where TEntity : class
        {
            Stopwatch watch = new Stopwatch();
            watch.Start();

            string tableName = dbContext.GetTableName<TEntity>();

            int i = 0;
            var parameters = new List<MySqlParameter>();
            List<string> columns = new List<string>();
            List<string> lineArr = new List<string>();
            List<string> valueArr = new List<string>();

            // Materialises the input so the two passes below see the same entities.
            list = list.ToList();
            foreach (var entity in list)
            {
                foreach (var prop in entity.GetType().GetProperties())
                {
                    // The column list is every property that is non-null on at least one entity,
                    // in order of first appearance. For example, if Name is set on both rows and
                    // Age only on the second, the columns are [Name, Age].
                    if (!columns.Contains(prop.Name) && prop.GetValue(entity, null) != null)
                    {
                        columns.Add(prop.Name);
                    }
                }
            }

            foreach (var entity in list)
            {
                var type = entity.GetType();
                foreach (var column in columns)
                {
                    var prop = type.GetProperty(column);
                    // Entities lacking a value for a chosen column send DBNull. The
                    // null-conditional also covers runtime types that lack the property.
                    var value = prop?.GetValue(entity, null) ?? DBNull.Value;

                    // The row index suffix keeps names distinct across rows. In the example above,
                    // the rows become (@Name0,@Age0),(@Name1,@Age1), with @Age0 bound to DBNull.
                    string paramName = $"@{column}{i}";
                    parameters.Add(new MySqlParameter(paramName, value));
                    valueArr.Add(paramName);
                }

                lineArr.Add($"({string.Join(",", valueArr)})");
                i++;
                // The same value list is reused for each row, so it is emptied once the row's text
                // has been joined.
                valueArr.Clear();
            }

            // All rows go into one multi-row VALUES statement, so the whole batch is a single
            // command, and the result is its affected-row count.
            string sql = string.Format("insert into {0}({1}) values{2};", tableName, string.Join(",", columns), string.Join(",", lineArr));
            int result = dbContext.Database.ExecuteSqlCommand(sql, parameters.ToArray());

            Trace.WriteLine($"--执行BatchInsert Sql语句耗时：{watch.ElapsedMilliseconds}ms");

            watch.Restart();

            return result;
        }
        #endregion
    }
}
