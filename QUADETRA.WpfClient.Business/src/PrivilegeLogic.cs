/*
 * Fetches a privilege by its string ID through a lazily created singleton whose one method
 * forwards to PrivilegeServiceLogic.GetPrivilegeById.
 */
using LorveZo.Service.Core.Condto;
using LorveZo.Service.Core.Dto;
using LorveZo.Service.Core.BaseDto;

namespace LorveZo.WpfClient.Business
{
    /// <summary>
    /// 特权
    /// </summary>
    public class PrivilegeLogic
    {
        public static readonly object objLock = new object();
        private static PrivilegeLogic _instance;
        public static PrivilegeLogic Instance
        {
            get
            {
                lock (objLock)
                {
                    if (_instance == null)
                    {
                        _instance = new PrivilegeLogic();
                    }

                }
                return _instance;
            }
        }

        private PrivilegeLogic(){ }

        /// <summary>
        /// 获取特权数据
        /// </summary>
        /// <param name="privilegeId"></param>
        /// <returns></returns>
        public PrivilegeDto GetPrivilege(string privilegeId)
        {
            // The ID is a string, not an int, and is passed on unchecked; whatever the service
            // returns, including for an unknown ID, comes back unchanged.
            return Service.Business.Logic.PrivilegeServiceLogic.Instance.GetPrivilegeById(privilegeId);
        }
    }
}
