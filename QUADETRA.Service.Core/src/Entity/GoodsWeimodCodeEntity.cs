/*
 * Links one order, by Order_id, to the text of its code held as a string. Both properties are
 * plain get/set pairs with no checks, so a null Code or an Order_id of 0 is stored as given.
 */
namespace LorveZo.Service.Core.Entity
{
    /// <summary>
    /// 存储订单二维码
    /// </summary>
    public class GoodsWeimodCodeEntity
    {
        private int _id;
        private int _order_id;
        private string _code;

        /// <summary>
        /// ID
        /// </summary>
        public int Id
        {
            get { return _id; }
            set { _id = value; }
        }
        /// <summary>
        /// 订单ID
        /// </summary>
        public int Order_id
        {
            get { return _order_id; }
            set { _order_id = value; }
        }
        /// <summary>
        /// 订单二维码内容
        /// </summary>
        public string Code
        {
            get { return _code; }
            set { _code = value; }
        }
    }
}
