/*
 * Looks up a privilege by its string id through a lazily created shared instance. It forwards the
 * id to the privilege service from ServiceFactory.Intance and returns that service's DTO
 * unchanged.
 */
using LorveZo.Service.Core.Dto;

namespace LorveZo.Service.Business.Logic
{
    public class PrivilegeServiceLogic
    {
        private static readonly object _lockObj = new object();

        private static PrivilegeServiceLogic _instance = null;

        private PrivilegeServiceLogic() { }

        /// <summary>
        /// 当前类的实例
        /// </summary>
        public static PrivilegeServiceLogic Instance
        {
            get
            {
                lock (_lockObj)
                {
                    if (_instance == null)
                    {
                        _instance = new PrivilegeServiceLogic();
                    }
                }
                return _instance;
            }
        }

        /// <summary>
        /// 根据ID获取特权信息
        /// </summary>
        /// <returns></returns>
        public PrivilegeDto GetPrivilegeById(string privilegeId)
        {
            // The id is passed on as a string with no trimming or checks, so any matching rules
            // belong to QueryPrivilegeById.
            return ServiceFactory.Intance.PrivilegeServiceObj.QueryPrivilegeById(privilegeId);
        }
    }
}
