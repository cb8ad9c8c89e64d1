/*
 * Returns goods categories for a member level through a lazily created singleton that forwards the
 * level ID to the LevelCategoryServiceLogic singleton.
 */
using System.Collections.Generic;
using LorveZo.Service.Core.Dto;

namespace LorveZo.WpfClient.Business
{
    /// <summary>
    /// 菜品类别逻辑
    /// </summary>
    public class LevelCategoryLogic
    {
        private LevelCategoryLogic() { }

        private static readonly object _lockObj = new object();
        private static LevelCategoryLogic _instance;

        public static LevelCategoryLogic Instance
        {
            get
            {
                // The lock is taken before the null check, so only one instance is built; the
                // private constructor means nothing else can create one.
                lock (_lockObj)
                {
                    if (_instance == null)
                    {
                        _instance = new LevelCategoryLogic();
                    }

                }
                return _instance;
            }
        }

        /// <summary>
        /// 获取菜品类别
        /// </summary>
        /// <param name="memberLevelId"></param>
        /// <returns></returns>
        public List<LevelCategoryDto> GetLevelCategories(int memberLevelId)
        {
            return Service.Business.Logic.LevelCategoryServiceLogic.Instance.GetLevelCategories(memberLevelId);
        }
    }
}
