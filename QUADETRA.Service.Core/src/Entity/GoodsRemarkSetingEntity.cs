/*
 * Holds one goods-remark setting row as four plain get/set properties over private fields, with no
 * validation or change notification.
 */
namespace LorveZo.Service.Core.Entity
{
    /// <summary>
    /// c_goods_remark_seting表：商品备注设置
    /// </summary>
    public class GoodsRemarkSetingEntity
    {
        private int _id;
        /// <summary>
        /// Name and Mark start as null until assigned.
        /// </summary>
        private string _name;
        private string _mark;
        /// <summary>
        /// Created is an int, not a DateTime, so callers handle any conversion; an unset value
        /// reads 0.
        /// </summary>
        private int _created;

        /// <summary>
        /// ID
        /// </summary>
        public int Id
        {
            get { return _id; }
            set { _id = value; }
        }

        /// <summary>
        /// 名称
        /// </summary>
        public string Name
        {
            get { return _name; }
            set { _name = value; }
        }

        /// <summary>
        /// 备注
        /// </summary>
        public string Mark
        {
            get { return _mark; }
            set { _mark = value; }
        }

        /// <summary>
        /// 创建时间
        /// </summary>
        public int Created
        {
            get { return _created; }
            set { _created = value; }
        }
    }
}
