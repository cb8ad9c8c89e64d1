/*
 * Holds the ids of the restaurants an authorization covers as ints, the same type as
 * Restaurant.Restaurant_id.
 */
namespace ElemeLib.Models.RspModels
{
    /// <summary>
    /// 授权商家集合返回类
    /// </summary>
   public  class OwnedRestaurantsRsp
    {
        private int[] restaurants;
        public int [] Restaurants
        {
            get { return restaurants; }
            set { restaurants = value; }
        }
    }
}
