/*
 * Describes one printer: id, ip, times, active flag, mark, owning server id, type, name, brand,
 * paper width and height, and two int switches for printing codes and labels. The properties come
 * first and their backing fields follow. Each property reads or writes only its own field, so the
 * order of assignment does not matter.
 */
using System;

namespace LorveZo.Service.Core.Entity
{
    public class PrinterEntity
    {
        public int Id
        {
            set { _id = value; }
            get { return _id; }
        }
        /// <summary>
        /// ip
        /// </summary>
        public string Ip
        {
            set { _ip = value; }
            get { return _ip; }
        }
        /// <summary>
        /// times
        /// </summary>
        public int Times
        {
            // Times is an int with no bound, so zero or negative values are stored unchanged.
            set { _times = value; }
            get { return _times; }
        }
        /// <summary>
        /// active
        /// </summary>
        public int Active
        {
            // Active is a plain int, so any integer is accepted, and a new printer reads 0 until
            // it is set.
            set { _active = value; }
            get { return _active; }
        }
        /// <summary>
        /// mark
        /// </summary>
        public string Mark
        {
            set { _mark = value; }
            get { return _mark; }
        }
        /// <summary>
        /// server_id
        /// </summary>
        public int Server_id
        {
            set { _server_id = value; }
            get { return _server_id; }
        }

        /// <summary>
        /// type
        /// </summary>
        public string Type
        {
            set { _type = value; }
            get { return _type; }
        }
        /// <summary>
        /// name
        /// </summary>
        public string Name
        {
            set { _name = value; }
            get { return _name; }
        }
        /// <summary>
        /// brand
        /// </summary>
        public string Brand
        {
            set { _brand = value; }
            get { return _brand; }
        }
        /// <summary>
        /// Paper_width and Paper_height are strings and are accepted without parsing, so any
        /// numeric use needs a conversion by the reader.
        /// </summary>
        public string Paper_width
        {
            set { _paper_width = value; }
            get { return _paper_width; }
        }
        public string Paper_height
        {
            set { _paper_height = value; }
            get { return _paper_height; }
        }
        /// <summary>
        /// Is_print_code and Is_print_label start at 0 and are independent, so both can be on at
        /// once.
        /// </summary>
        public int Is_print_code
        {
            set { _is_print_code = value; }
            get { return _is_print_code; }
        }

        public int Is_print_label
        {
            set { _is_print_label = value; }
            get { return _is_print_label; }
        }

        /// <summary>
        /// These fields come after the properties that use them, which C# allows, and each starts
        /// at its default of 0 or null.
        /// </summary>
        private int _id;
        private string _ip;
        private int _times;
        private int _active;
        private string _mark;
        private int _server_id;
        private string _type;
        private string _name;
        private string _brand;
        private string _paper_width;
        private string _paper_height;
        private int _is_print_code;
        private int _is_print_label;

        public PrinterEntity()
        {
        }
    }
}
