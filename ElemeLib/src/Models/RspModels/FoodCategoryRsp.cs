/*
 * Wraps a single Food_Category object for the food-category response and adds no data of its own.
 */
namespace ElemeLib.Models.RspModels
{
    /// <summary>
    /// 菜品分类详情
    /// </summary>
    public class FoodCategoryRsp
    {
        private Food_Category _food_category;
        public Food_Category Food_category
        {
            get { return _food_category; }
            set { _food_category = value; }
        }
    }
}
