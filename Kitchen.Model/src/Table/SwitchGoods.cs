/*
 * Carries several COrderGood_id values together with one order_id.
 */
namespace Kitchen.Model.Table
{
    public class SwitchGoods
    {
        public string[] COrderGood_id { get; set; }
        public string order_id { get; set; }
    }
}
