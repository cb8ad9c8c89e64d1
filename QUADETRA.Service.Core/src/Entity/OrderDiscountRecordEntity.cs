/*
 * Holds one discount record per order. Order_id carries the DataAnnotations [Key] attribute, so
 * mapping tools that honour it treat that property as the primary key. Discount is stored as a
 * string rather than a decimal.
 */
using System;
using System.ComponentModel.DataAnnotations;

namespace LorveZo.Service.Core.Entity
{
    public class OrderDiscountRecordEntity
    {
		private int _order_id;
		private string _discount;
		private DateTime _updated;
        [Key]
        public int Order_id
        {
            get { return _order_id; }
            set { _order_id = value; }
        }
        public string Discount
        {
            get { return _discount; }
            set { _discount = value; }
        }
        public DateTime Updated
        {
            get { return _updated; }
            set { _updated = value; }
        }
    }
}
