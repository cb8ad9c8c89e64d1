/*
 * Serializes stock levels into JSON keyed by restaurant id, with each food id string mapped to its
 * stock. For example, restaurant "r1" with food 5 at stock 10 gives {"r1":{"5":10}}. A null or
 * empty list returns null.
 */
using System.Collections.Generic;
using ElemeLib.Models.RspModels;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;

namespace ElemeLib
{
    //菜品请求 上传操做
    public static class FoodGhost
    {
        //饿了么 菜单备份
        private const string ELEME_BKUP_FOLDER = "elemeBackups/";


        public static string GetJsonStockInfo_old(List<TpFoodStock> tfStocks,string tp_restaurant_id)
        {
            if (tfStocks != null&&tfStocks.Count>0)
            {
                Dictionary<string, Dictionary<string, int>> result = new Dictionary<string, Dictionary<string, int>>();
                Dictionary<string, int> stockByFoodId = new Dictionary<string, int>();
                foreach (TpFoodStock item in tfStocks)
                {
                    // Add throws ArgumentException if two entries share a TpFoodId.
                    stockByFoodId.Add(item.TpFoodId.ToString(), item.FoodStock);
                }
                result.Add(tp_restaurant_id,  stockByFoodId);
                return JsonConvert.SerializeObject(result);
            }
            else
            {
                return null;
            }
        }
    }
}
