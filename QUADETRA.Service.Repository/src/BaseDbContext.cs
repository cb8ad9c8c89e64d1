/*
 * Builds the Entity Framework model for a context by loading a separate entity-map DLL from the
 * application base directory and registering each qualifying configuration class found in it,
 * rather than relying on entity types in this assembly. The constructor turns off database
 * initialization for this context type, so no initializer runs against the database. Pluralized
 * table names are switched off before any mapping is added. If the DLL is missing under both path
 * forms, an error is logged and the model is built with no mapping configurations.
 */
using System;
using System.Collections.Generic;
using System.Data.Entity;
using System.Linq;
using System.Reflection;
using LorveZo.Service.Core;

namespace LorveZo.Service.Repository
{
    /// <summary>
    /// Context whose model is built from configuration classes loaded at runtime from
    /// QUADETRA.Service.EntityMaps.dll rather than from conventions over entity types in this
    /// assembly.
    /// </summary>
    public class BaseDbContext : DbContext
    {
        string _nameOrConnectionString;
        public BaseDbContext(string nameOrConnectionString)
            : base(nameOrConnectionString)
        {
            _nameOrConnectionString = nameOrConnectionString;
            Database.SetInitializer<BaseDbContext>(null);
        }

        /// <summary>
        /// 将EF实体的配置文件单独放到项目中，动态执行model映射的配置
        /// </summary>
        /// <param name="modelBuilder"></param>
        protected override void OnModelCreating(DbModelBuilder modelBuilder)
        {
            //去掉下面代码可以取消在表名加s的规定
            modelBuilder.Conventions.Remove<System.Data.Entity.ModelConfiguration.Conventions.PluralizingTableNameConvention>();
            //将EF的实体转换放到单独的类中
            string fileName = @"QUADETRA.Service.EntityMaps.dll";

            // BaseDirectory usually ends with a separator, so plain concatenation is tried first.
            string strFilePath = string.Format("{0}{1}", AppDomain.CurrentDomain.BaseDirectory, fileName);

            if (!System.IO.File.Exists(strFilePath))
            {
                // Fallback for a base directory without a trailing separator: a backslash is
                // inserted between directory and file name.
                strFilePath = string.Format("{0}\\{1}", AppDomain.CurrentDomain.BaseDirectory, fileName);
                if (!System.IO.File.Exists(strFilePath))
                {
                    LogHelper.Instance.LogError("QUADETRA.Service.EntityMaps.dll 文件无法找到");
                    return;
                }
            }
            LogHelper.Instance.LogSysInfo(string.Format("{0}的EF映射文件路径：{1}", _nameOrConnectionString, strFilePath));
            // LoadFile loads the assembly from this exact path.
            var asm = Assembly.LoadFile(strFilePath);


            var types = asm.GetTypes();
            foreach (var type in types)
            {
                object[] attrs = type.GetCustomAttributes(typeof(IgnoreMapAttribute), false);

                // A type qualifies only if it sits in the expected map namespace, is concrete, has
                // a generic base type (such as a per-entity configuration base) and carries no
                // IgnoreMap attribute.
                if (type.Namespace != null && type.Namespace.Equals("LorveZo.Service.EntityMaps") && !type.IsAbstract && type.BaseType.IsGenericType
                   && (attrs == null || !attrs.Any()))
                {

                    // Typed as dynamic so the matching Configurations.Add overload is chosen at
                    // runtime from the instance's real configuration type; the type needs a
                    // parameterless constructor.
                    dynamic configurationInstance = Activator.CreateInstance(type);

                    modelBuilder.Configurations.Add(configurationInstance);

                }
            }

        }
    }
}
