using System.Collections.Generic;

namespace ElemeLib.Models
{
    /// <summary>
    /// 饿了么菜品类别（包含菜品列表）
    /// </summary>
    public class CategoryAndFoods
    {
        /// <summary>
        /// 餐厅id
        /// </summary>
        public int restaurant_id;
        /// <summary>
        /// 菜品类别名称
        /// </summary>
        public string name;
        /// <summary>
        /// 菜品类别权重
        /// </summary>
        public int weight;
        /// <summary>
        /// 当前类别包含的菜品
        /// </summary>
        public List<Food> Foods;

    }
}
