/*
 * Holds one print template: its name, alias and template text, plus five optional switches for
 * package, remark, subtotal, added items and refunds. Each property is a direct get/set over a
 * private field.
 */
using System.ComponentModel.DataAnnotations;


namespace LorveZo.Service.Core.Entity
{
    public class PrintTemplateEntity
    {
		private int _id;
        private string _name;
        private string _alias;
        /// <summary>
        /// Template is stored verbatim, and nothing here parses or fills it in.
        /// </summary>
        private string _template;
        /// <summary>
        /// The five switches are int?, so an unset option reads null, distinct from an explicit 0,
        /// and readers must decide how to treat null.
        /// </summary>
        private int? _is_package;
        private int? _is_remark;
        private int? _is_subtotal;
        private int? _is_add;
        private int? _is_del;
		public int Id
		{
			set{ _id=value;}
			get{return _id;}
		}
        public string Name
        {
            set { _name = value; }
            get { return _name; }
        }
        public string Alias
        {
            set { _alias = value; }
            get { return _alias; }
        }
        /// <summary>
        /// template
        /// </summary>		
        public string Template
        {
            set { _template = value; }
            get { return _template; }
        }
        /// <summary>
        /// Is打包必须打印
        /// </summary>		
        public int? Is_package
        {
            set { _is_package = value; }
            get { return _is_package; }
        }
        /// <summary>
        /// 是否带备注
        /// </summary>		
        public int? Is_remark
        {
            set { _is_remark = value; }
            get { return _is_remark; }
        }
        /// <summary>
        /// 是否带小计总计
        /// </summary>		
        public int? Is_subtotal
        {
            set { _is_subtotal = value; }
            get { return _is_subtotal; }
        }
        /// <summary>
        /// 是否带加菜
        /// </summary>		
        public int? Is_add
        {
            set { _is_add = value; }
            get { return _is_add; }
        }
        /// <summary>
        /// 是否带退款
        /// </summary>		
        public int? Is_del
        {
            set { _is_del = value; }
            get { return _is_del; }
        }
    }
}
