/*
 * Pairs a Name with a Merchant_id and an Id, with no checks on any of them; Name starts null.
 */
namespace LorveZo.Service.Core.Entity
{
    public class MerchantUnitEntity
    {
        private int _id;

        public int Id
        {
            get { return _id; }
            set { _id = value; }
        }
        private int _merchant_id;

        public int Merchant_id
        {
            get { return _merchant_id; }
            set { _merchant_id = value; }
        }
        private string _name;

        public string Name
        {
            get { return _name; }
            set { _name = value; }
        }
    }
}
