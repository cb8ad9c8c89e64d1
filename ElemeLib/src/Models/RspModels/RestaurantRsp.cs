/*
 * Wraps one Restaurant object for the restaurant query and adds no fields or logic of its own.
 */
namespace ElemeLib.Models.RspModels
{
    /// <summary>
    /// 查询授权商家信息返回类
    /// </summary>
    public class RestaurantRsp
    {
        private Restaurant restaurant;
        public Restaurant Restaurant
        {
            get { return restaurant; }
            set { restaurant = value; }
        }
    }
}
