/*
 * Wraps one Food object for the food-detail response; it holds no other data or logic.
 */
using Newtonsoft.Json;

namespace ElemeLib.Models.RspModels
{
    /// <summary>
    /// 菜品详情返回对象
    /// </summary>
    public class FoodRsp
    {
        private Food _food;
        public Food Food
        {
            get { return _food; }
            set { _food = value; }
        }
    }
}
