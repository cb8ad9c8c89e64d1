/*
 * Holds one print option entry: its input type, a content id, a typeface, a default-selected flag
 * and a default text value. Each is a plain get/set over a private field.
 */
using System;

using System.ComponentModel.DataAnnotations;

namespace LorveZo.Service.Core.Entity
{
    public class PrintTypeContentEntity
    {
		private int _id;
        private int _type;
        /// <summary>
        /// Content is an int, not text, and holds whatever number the caller assigns.
        /// </summary>
        private int _content;
        private int _typeface;
        /// <summary>
        /// Is_DEFAULT is an int flag that starts at 0, and DEFAULT_value is kept separately whether
        /// or not the flag is set.
        /// </summary>
        private int _is_default;
        private string _default_value;
		public int Id
		{
			set{ _id=value;}
			get{return _id;}
		}
        /// <summary>
        /// 类型(0为单选1为复选2为可输入)
        /// </summary>		
        public int Type
        {
            set { _type = value; }
            get { return _type; }
        }
        public int Content
        {
            set { _content = value; }
            get { return _content; }
        }
        public int Typeface
        {
            set { _typeface = value; }
            get { return _typeface; }
        }
        /// <summary>
        /// 是否默认选中
        /// </summary>		
        public int Is_DEFAULT
        {
            set { _is_default = value; }
            get { return _is_default; }
        }
        /// <summary>
        /// 默认输入框的值
        /// </summary>		
        public string DEFAULT_value
        {
            set { _default_value = value; }
            get { return _default_value; }
        }
    }
}
