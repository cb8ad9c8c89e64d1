/*
 * Holds one operation on an order's goods line, with the details shown for it: ids, the goods name
 * and price, the quantity and total, the unit, the operation type, the worker number, the time, a
 * mark, the seat name and the staff name. Each property reads or writes only its own private
 * field, so none is derived from another and they can be set in any order.
 */
using System;

namespace LorveZo.Service.Core.Entity
{
    public class OrderWaiterRelationEntity
    {
		private int _id;
        /// <summary>
        /// COrderGoodsId, OrderId and GoodsId are three independent ints, and nothing checks that
        /// the goods line belongs to the order.
        /// </summary>
        private int _cordergoodsid;
        private int _orderid;
        private int _goodsid;
        private string _goodsname;
        private decimal _goodsprice;
        /// <summary>
        /// TotalPrice is stored, not computed. With GoodsPrice 18.00 and OperNum 2 it holds
        /// whatever the caller assigned, and it equals 36.00 only if the caller set it that way.
        /// </summary>
        private decimal _totalprice;
        /// <summary>
        /// OperNum is decimal, so fractional quantities such as 0.5 are kept exactly.
        /// </summary>
        private decimal _opernum;
        private string _unit;
        /// <summary>
        /// OperType is a bare int with no codes defined in this class, so any value is accepted.
        /// </summary>
        private int _opertype;
        /// <summary>
        /// Worker_num is a string, so leading zeros in a worker number survive.
        /// </summary>
        private string _worker_num;
        /// <summary>
        /// OperTime is a non-nullable DateTime, so an unset record reads DateTime.MinValue rather
        /// than null.
        /// </summary>
        private DateTime _opertime;
        private string _mark;
        private string _seatname;
        private string _stuffname;
		public int Id
		{
			set{ _id=value;}
			get{return _id;}
		}
        /// <summary>
        /// COrderGoodsID
        /// </summary>		
        public int COrderGoodsId
        {
            set { _cordergoodsid = value; }
            get { return _cordergoodsid; }
        }
        /// <summary>
        /// OrderID
        /// </summary>		
        public int OrderId
        {
            set { _orderid = value; }
            get { return _orderid; }
        }
        /// <summary>
        /// GoodsID
        /// </summary>		
        public int GoodsId
        {
            set { _goodsid = value; }
            get { return _goodsid; }
        }
        /// <summary>
        /// GoodsName
        /// </summary>		
        public string GoodsName
        {
            set { _goodsname = value; }
            get { return _goodsname; }
        }
        /// <summary>
        /// GoodsPrice
        /// </summary>		
        public decimal GoodsPrice
        {
            set { _goodsprice = value; }
            get { return _goodsprice; }
        }
        /// <summary>
        /// TotalPrice
        /// </summary>		
        public decimal TotalPrice
        {
            set { _totalprice = value; }
            get { return _totalprice; }
        }
        /// <summary>
        /// OperNum
        /// </summary>		
        public decimal OperNum
        {
            set { _opernum = value; }
            get { return _opernum; }
        }
        /// <summary>
        /// Unit
        /// </summary>		
        public string Unit
        {
            set { _unit = value; }
            get { return _unit; }
        }
        /// <summary>
        /// OperType
        /// </summary>		
        public int OperType
        {
            set { _opertype = value; }
            get { return _opertype; }
        }
        /// <summary>
        /// 工号
        /// </summary>		
        public string Worker_num
        {
            set { _worker_num = value; }
            get { return _worker_num; }
        }
        /// <summary>
        /// OperTime
        /// </summary>		
        public DateTime OperTime
        {
            set { _opertime = value; }
            get { return _opertime; }
        }
        /// <summary>
        /// Mark
        /// </summary>		
        public string Mark
        {
            set { _mark = value; }
            get { return _mark; }
        }

        /// <summary>
        /// SeatName
        /// </summary>		
        public string SeatName
        {
            set { _seatname = value; }
            get { return _seatname; }
        }
        /// <summary>
        /// 员工名字
        /// </summary>		
        public string StuffName
        {
            set { _stuffname = value; }
            get { return _stuffname; }
        }
    }
}
