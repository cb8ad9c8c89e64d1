/*
 * Provides one shared instance whose GetEmployees forwards to
 * ServiceFactory.Intance.EmployeeServiceObj and returns that service's employee list as given.
 */
using LorveZo.Service.Core;
using LorveZo.Service.Core.Entity;
using LorveZo.Service.Core.Dto;
using LorveZo.Service.Core.BaseDto;
using LorveZo.Service.Core.Condto;
using LorveZo.Service.Core.Helpers;
using PagedList;
using System.Collections.Generic;
using LorveZo.Service.Core.CloudServiceDto;
using LorveZo.Service.Repository;
using System.Data.Entity;

namespace LorveZo.Service.Business.Logic
{
    public class EmployeeServiceLogic
    {
        private static readonly object _lockObj = new object();
        private static EmployeeServiceLogic _instance = null;

        private EmployeeServiceLogic()
        {
        }

        public static EmployeeServiceLogic Instance
        {
            get
            {
                // The check and the construction share the lock, so concurrent first callers get
                // one object; every later read still takes the lock.
                lock (_lockObj)
                {
                    if (_instance == null)
                    {
                        _instance = new EmployeeServiceLogic();
                    }
                }
                return _instance;
            }
        }

        /// <summary>
        /// 获得员工列表
        /// </summary>
        /// <returns></returns>
        public List<EmployeeDto> GetEmployees()
        {
            // An empty list, a null value or an error comes back exactly as the employee service
            // produces it.
            return ServiceFactory.Intance.EmployeeServiceObj.GetEmployees();
        }
    }
}
