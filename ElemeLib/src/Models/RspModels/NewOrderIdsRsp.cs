/*
 * Holds the ids of newly pulled orders as strings; convert each with long.Parse before comparing
 * it with the long Order_id of Order.
 */
namespace ElemeLib.Models.RspModels
{
    /// <summary>
    /// 拉取新订单ID返回类
    /// </summary>
    public class NewOrderIdsRsp
    {
        private string[] order_ids;
        public string[] Order_ids
        {
            get { return order_ids; }
            set { order_ids = value; }
        }
    }
}
