/*
 * Builds a TService by reflection, handing the given DbContext to its one-argument constructor.
 */
using System;

using System.Data.Entity;
namespace LorveZo.Service.Business
{
    public class ServiceHelper<TService> where TService : class
    {
        public static TService GetService(DbContext db)
        {
            return Activator.CreateInstance(typeof(TService), new object[] { db }) as TService;

        }
    }
   
}
