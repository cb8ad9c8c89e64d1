/*
 * Carries one correction record tied to an order through Order_id. Its nine fields each sit behind
 * a bare getter and setter with no logic between them.
 */
namespace LorveZo.Service.Core.Entity
{
    public class OrderCorrectRecordEntity
    {
		private int _id;
		private int _order_id;
		/// <summary>
		/// Vcode is a long, the same type as OrderEntity.Vcode, so the two can be compared without
		/// conversion, unlike the string Vcode in OrderBackEntity.
		/// </summary>
		private long _vcode;
		private int _active;
		private int _request_number;
		private int _correct_number;
		private string _mark;
		/// <summary>
		/// Created and Updated are ints here rather than DateTime as in the other entities. They
		/// read 0 when never set.
		/// </summary>
		private int _created;
		private int _updated;
        public int Id
        {
            get { return _id; }
            set { _id = value; }
        }
        public int Order_id
        {
            get { return _order_id; }
            set { _order_id = value; }
        }
        public long Vcode
        {
            get { return _vcode; }
            set { _vcode = value; }
        }
        public int Active
        {
            get { return _active; }
            set { _active = value; }
        }
        public int Request_number
        {
            get { return _request_number; }
            set { _request_number = value; }
        }
        public int Correct_number
        {
            get { return _correct_number; }
            set { _correct_number = value; }
        }
        public string Mark
        {
            get { return _mark; }
            set { _mark = value; }
        }
        public int Created
        {
            get { return _created; }
            set { _created = value; }
        }
        public int Updated
        {
            get { return _updated; }
            set { _updated = value; }
        }
    }
}
