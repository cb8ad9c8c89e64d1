/*
 * Exposes the employee list to the WPF client through a lazily created singleton whose only method
 * forwards to the service layer's EmployeeServiceLogic and returns its list unchanged.
 */
using System.Collections.Generic;
using LorveZo.Service.Core.Condto;
using LorveZo.Service.Core.Dto;

namespace LorveZo.WpfClient.Business
{
    /// <summary>
    /// 员工
    /// </summary>
    public class EmployeeLogic
    {
        /// <summary>
        /// 构造
        /// </summary>
        private EmployeeLogic() { }

        private static readonly object _lockObj = new object();
        private static EmployeeLogic _instance;
        /// <summary>
        /// 实例
        /// </summary>
        public static EmployeeLogic Instance
        {
            get
            {
                // The lock is taken on every access, so only one instance is created when several
                // threads ask at once; the private constructor leaves Instance as the only way to
                // get one.
                lock (_lockObj)
                {
                    if (_instance == null)
                    {
                        _instance = new EmployeeLogic();
                    }

                }
                return _instance;
            }
        }

        #region 员工信息
        /// <summary>
        /// 获取员工列表
        /// </summary>
        /// <returns></returns>
        public List<EmployeeDto> GetEmployees()
        {
            return Service.Business.Logic.EmployeeServiceLogic.Instance.GetEmployees();
        }
        #endregion
    }
}
