/*
 * Response wrappers used to deserialize a list of foods and a list of food categories, with each
 * list marked as a data member.
 */
using System.Collections.Generic;
using ElemeLib.Models;
using System.Runtime.Serialization;
using System.Xml.Serialization;

namespace ElemeLib.ElemeInterfaces
{
    /// <summary>
    /// 菜品请求返回内容
    /// </summary>
    public class CategoryFoods
    {
        [DataMemberAttribute]
        public List<Food> foods { get; set; }
    }
    /// <summary>
    /// 菜品类别请求返回内容
    /// </summary>
    public class Categories
    {
        [DataMemberAttribute]
        public List<Food_Category> food_categories { get; set; }
    }
}
