/*
 * Holds the print settings for one printer, keyed by Printer_id, with cut type, goods type, range
 * and area stored as strings.
 */
using System.ComponentModel.DataAnnotations;


namespace LorveZo.Service.Core.Entity
{
    public class PrinterSettingEntity
    {
        private int _printer_id;
        private string _print_cut_type;
        private string _print_goods_type;
        /// <summary>
        /// Print_range and Print_area are free strings, and their format is not checked here.
        /// </summary>
        private string _print_range;
        private string _print_area;

        /// <summary>
        /// Key marks Printer_id as the identity in place of a separate Id property, so settings are
        /// identified by the printer they belong to.
        /// </summary>
        [Key]
		public int Printer_id
		{
			set{ _printer_id=value;}
			get{return _printer_id;}
		}
        public string Print_cut_type
        {
            set { _print_cut_type = value; }
            get { return _print_cut_type; }
        }
        public string Print_goods_type
        {
            set { _print_goods_type = value; }
            get { return _print_goods_type; }
        }
        public string Print_range
        {
            set { _print_range = value; }
            get { return _print_range; }
        }
        public string Print_area
        {
            set { _print_area = value; }
            get { return _print_area; }
        }
        public PrinterSettingEntity()
		{
		}
    }
}
