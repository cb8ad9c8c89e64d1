/*
 * Hands out one shared instance, created lazily under a lock, through which callers read the level
 * categories of a member level id. The lookup goes straight to the level category service from
 * ServiceFactory, and its list is returned as is.
 */
using System.Collections.Generic;
using LorveZo.Service.Core.Dto;

namespace LorveZo.Service.Business.Logic
{
    public class LevelCategoryServiceLogic
    {
        #region 单例
        private static readonly object _lockObj = new object();

        private static LevelCategoryServiceLogic _instance;

        private LevelCategoryServiceLogic() { }

        public static LevelCategoryServiceLogic Instance
        {
            get
            {
                lock (_lockObj)
                {
                    if (_instance == null)
                    {
                        _instance = new LevelCategoryServiceLogic();
                    }
                }

                return _instance;
            }
        }
        #endregion

        public List<LevelCategoryDto> GetLevelCategories(int memberLevelId)
        {
            return ServiceFactory.Intance.LevelCategoryServiceObj.GetLevelCategoriesByLevelId(memberLevelId);
        }
    }
}
