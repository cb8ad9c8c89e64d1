/*
 * Links one printer to one goods item by id, in the same shape as the printer-to-category link.
 * Nothing checks that either id exists or that the pair is unique.
 */
using System.ComponentModel.DataAnnotations;

namespace LorveZo.Service.Core.Entity
{
    public class PrinterGoodsEntity
    {
		private int _id;
        private int _printer_id;
        private int _goods_id;
		public int Id
		{
			set{ _id=value;}
			get{return _id;}
		}
        /// <summary>
        /// PrinterID
        /// </summary>		
        public int Printer_id
        {
            set { _printer_id = value; }
            get { return _printer_id; }
        }
        /// <summary>
        /// GoodsID
        /// </summary>		
        public int Goods_id
        {
            set { _goods_id = value; }
            get { return _goods_id; }
        }
    }
}
