/*
 * Lazily created process-wide singleton that builds a new BaseDbContext on each CreateContext call
 * and keeps the newest one in a static property. On machines that are not the main host, the
 * connection string is replaced by the "subMachineConnectDB" template filled with the configured
 * server address. A null or empty name returns that stored context, or null if none has been
 * created. The constructor gathers configured connection string names into a dictionary.
 */
using System;
using System.Collections.Generic;
using System.Data.Entity;
using System.Configuration;
using LorveZo.Service.Core;

namespace LorveZo.Service.Repository
{
    /// <summary>
    ///  DbContext 工厂
    /// </summary>
    public class DbContextFactory
    {
        private static DbContextFactory _instance = null;
        private static readonly object objLock = new object();

        private static DbContext dbContext { get; set; }

        /// <summary>
        /// 连接字符命名标签字典
        /// </summary>
        private Dictionary<string, string> _dbContextDic = new Dictionary<string, string>();

        private DbContextFactory()
        {
            try
            {
                foreach (ConnectionStringSettings item in ConfigurationManager.ConnectionStrings)
                {
                    if (item != null && !string.IsNullOrEmpty(item.Name))
                    {
                        // Add throws on a duplicate name; any exception ends the loop and is only
                        // logged, and the instance is still created.
                        _dbContextDic.Add(item.Name, item.Name);
                    }
                }
            }
            catch (Exception ex)
            {
                LogHelper.Instance.LogError("上下文工厂初始化失败", ex);
            }
        }

        public static DbContextFactory Instance
        {
            get
            {
                // Double-checked locking: the second null check inside the lock means only the
                // first of two racing threads constructs the instance.
                if (_instance == null)
                {
                    lock (objLock)
                    {
                        if (_instance == null)
                        {
                            _instance = new DbContextFactory();
                        }
                    }
                }
                return _instance;
            }
        }

        /// <summary>
        /// 创建Db上下文
        /// </summary>
        /// <param name="nameOrConnectionString">连接字符名或者连接字符</param>
        /// <returns></returns>
        public DbContext CreateContext(string nameOrConnectionString = "defaultConnectDB")
        {
            if (!string.IsNullOrEmpty(nameOrConnectionString))
            {
                lock (objLock)
                {
                    // A fresh context on every call; the lock also guards the shared static
                    // property it is stored in.
                    dbContext = new BaseDbContext(nameOrConnectionString);
                    //如果主站不再几号在的机器，则修改连接信息
                    if(!LorveZo.Tool.Config.SystemValue.IsMainHost)
                    {
                        try
                        {
                            ConnectionStringSettings subMachineConnection = ConfigurationManager.ConnectionStrings["subMachineConnectDB"];
                            if (subMachineConnection != null)
                            {
                                // The template's {0} placeholder receives the server address. A
                                // missing setting or a formatting error is recorded and the
                                // context keeps its original connection.
                                dbContext.Database.Connection.ConnectionString = string.Format(subMachineConnection.ConnectionString, LorveZo.Tool.Config.ConfigManager.Instance.Config.Server.Address);
                            }
                        }
                        catch(Exception ex)
                        {
                            LorveZo.Tool.Config.SystemValue.RecordAlertInfoLog(ex.StackTrace, ex.Message, false);
                        }
                       
                    }

                    return dbContext;
                }
            }
          

            // Reached only for a null or empty name.
            return dbContext;
        }
    }
}
