/*
 * Uses auto-implemented properties instead of explicit backing fields, with the same effect:
 * eleven int values that start at zero and read back exactly what was set.
 */
namespace LorveZo.Service.Core.Entity
{
    public class ReserveProductComponentLogEntity
    {
        public int Id { get; set; }
        public int C_Reserve_product_id { get; set; }
        public int Goods_id { get; set; }
        public int Dish_kitchen_status { get; set; }
        public int Goods_num { get; set; }
        public int Is_chuancai { get; set; }
        public int Kinds_id { get; set; }
        public int Is_choose { get; set; }
        public int Choose_id { get; set; }
        public int Is_huacai { get; set; }
        public int Update_time { get; set; }
    }
}
