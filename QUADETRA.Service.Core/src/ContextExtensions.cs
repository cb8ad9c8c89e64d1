/*
 * Finds the table name Entity Framework maps an entity type to. It asks the object context for the
 * SQL it would run to read that entity set, then cuts the name out of that text. The DbContext
 * overload unwraps the underlying ObjectContext and passes it through GetTableName2, which reaches
 * the ObjectContext overload where the parsing happens.
 */
namespace LorveZo.Service.Core
{
    using System.Data.Entity;
    using System.Text.RegularExpressions;
    using System.Data.Entity.Infrastructure;
    using System.Data.Entity.Core.Objects;


    public static class ContextExtensions
    {
        /// <summary>
        /// 根据实体类型获取对应数据库里的表名
        /// </summary>
        /// <typeparam name="T"></typeparam>
        /// <param name="context"></param>
        /// <returns></returns>
        public static string GetTableName<T>(this DbContext context) where T : class
        {
            ObjectContext objectContext = ((IObjectContextAdapter)context).ObjectContext;

            return GetTableName2<T>(objectContext);
        }

        /// <summary>
        /// 根据实体类型获取对应数据库里的表名
        /// </summary>
        /// <typeparam name="T"></typeparam>
        /// <param name="context"></param>
        /// <returns></returns>
        public static string GetTableName<T>(this ObjectContext context) where T : class
        {
            var sql = context.CreateObjectSet<T>().ToTraceString();
            // The capture is greedy and does not cross a line break, so it runs from "FROM " to
            // the last " AS" on that line, keeping any quoting the provider puts around the name.
            Regex regex = new Regex("FROM (?<table>.*) AS");
            var match = regex.Match(sql);

            // With no match the group's Value is an empty string.
            return match.Groups["table"].Value;
        }

        /// <summary>
        /// 根据实体类型获取对应数据库里的表名
        /// </summary>
        /// <typeparam name="T"></typeparam>
        /// <param name="context"></param>
        /// <returns></returns>
        public static string GetTableName2<T>(this ObjectContext context) where T : class
        {
            return context.CreateObjectSet<T>().Context.GetTableName<T>();
        }
    }
}
