/*
 * Links one printer to one category by id. The three ints are stored as given with no existence or
 * duplicate check, so the same pair can appear in several instances.
 */
using System.ComponentModel.DataAnnotations;

namespace LorveZo.Service.Core.Entity
{
    public class PrinterCatesEntity
    {
		private int _id;
        private int _printer_id;
        private int _cate_id;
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
        /// CateID
        /// </summary>		
        public int Cate_id
        {
            set { _cate_id = value; }
            get { return _cate_id; }
        }
    }
}
