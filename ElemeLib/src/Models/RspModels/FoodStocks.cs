/*
 * Declares the stock payloads. FoodStocks holds an array of IdStock entries, each a numeric food
 * id with its stock count, and TpFoodStock adds a third-party food id string next to the numeric
 * id. None of the classes carries JSON attributes or checks, so ids and counts are stored as
 * given.
 */
namespace ElemeLib.Models.RspModels
{
    /// <summary>
    /// 菜品库存对象
    /// </summary>
    public class FoodStocks
    {
        private IdStock[]  idstocks;

        /// <summary>
        /// Stays null until set, so check it before iterating.
        /// </summary>
        public  IdStock[] IdStocks
        {
            get { return idstocks; }
            set { idstocks = value; }
        }
    }

    /// <summary>
    /// 库存对象
    /// </summary>
    public class IdStock
    {
        /// <summary>
        /// 菜品ID
        /// </summary>
        private int foodId;

        /// <summary>
        /// 菜品ID
        /// </summary>
        public int FoodId
        {
            get { return foodId; }
            set { foodId = value; }
        }

        //菜品库存
        private int foodStock;
        /// <summary>
        /// Any int is accepted, including zero or negative counts; nothing here clamps the value.
        /// </summary>
        public int FoodStock
        {
            get { return foodStock; }
            set { foodStock = value; }
        }
    }

    /// <summary>
    /// 库存对象
    /// </summary>
    public class TpFoodStock
    {
        /// <summary>
        /// 菜品ID
        /// </summary>
        private int foodId;

        /// <summary>
        /// 菜品ID
        /// </summary>
        public int FoodId
        {
            get { return foodId; }
            set { foodId = value; }
        }

        /// <summary>
        /// 第三方菜单id
        /// </summary>
        private string tpFoodId;

        /// <summary>
        /// 第三方菜单id
        /// </summary>
        public string TpFoodId
        {
            // TpFoodId is a string while FoodId is an int. They are separate ids of different
            // types, and neither is derived from the other here.
            get { return tpFoodId; }
            set { tpFoodId = value; }
        }


        //菜品库存
        private int foodStock;
        public int FoodStock
        {
            get { return foodStock; }
            set { foodStock = value; }
        }
    }
}
