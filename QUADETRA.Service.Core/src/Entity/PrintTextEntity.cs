/*
 * Holds one queued piece of print text for an order: the target ip, the content, a done flag, a
 * creation time, and string codes for use and print type. Every property maps straight to its
 * private field.
 */
using System;
using System.ComponentModel.DataAnnotations;

namespace LorveZo.Service.Core.Entity
{
    public class PrintTextEntity
    {
		private int _id;
        private int _order_id;
        private string _ip;
        private string _content;
        /// <summary>
        /// Is_done starts at 0 and changes only when a caller sets it.
        /// </summary>
        private int _is_done;
        private int _created;
        /// <summary>
        /// Use and Print_type are strings even though their documented codes are numbers, so
        /// comparisons must use the string form, for example "2" rather than 2.
        /// </summary>
        private string _use;
        private string _print_type;
		public int Id
		{
			set{ _id=value;}
			get{return _id;}
		}
        /// <summary>
        /// 订单ID
        /// </summary>		
        public int Order_id
        {
            set { _order_id = value; }
            get { return _order_id; }
        }
        public string Ip
        {
            set { _ip = value; }
            get { return _ip; }
        }
        /// <summary>
        ///ting内容
        /// </summary>		
        public string Content
        {
            set { _content = value; }
            get { return _content; }
        }
        /// <summary>
        /// /已完成
        /// </summary>		
        public int Is_done
        {
            set { _is_done = value; }
            get { return _is_done; }
        }
        /// <summary>
        /// 创建时间
        /// </summary>		
        public int Created
        {
            set { _created = value; }
            get { return _created; }
        }
        /// <summary>
        /// 用途 1、打印切配单  String  2、打印加菜
        /// </summary>		
        public string Use
        {
            set { _use = value; }
            get { return _use; }
        }
        /// <summary>
        /// 打印类型 1、喷墨 2、小票 3、标签 打印
        /// </summary>		
        public string Print_type
        {
            set { _print_type = value; }
            get { return _print_type; }
        }
    }
}
