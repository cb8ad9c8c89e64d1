/*
 * Holds one goods-category row as six plain get/set properties over private fields. It does not
 * order, hide or delete anything itself; it only carries the values.
 */
namespace LorveZo.Service.Core.Entity
{
    /// <summary>
    /// c_goods_category表：商品分类
    /// </summary>
    public class GoodsCategoryEntity
    {
        private int _id;
        private string _name;
        /// <summary>
        /// Sort and Kitchen_sort are separate ints, so a category can have one position in general
        /// lists and another in kitchen ordering.
        /// </summary>
        private int _sort;
        /// <summary>
        /// Display_flg and Is_del are ints with no range check, and the setters accept any number.
        /// </summary>
        private int _display_flg;
        private int _is_del;
        private int _kitchen_sort;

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
        /// 排序
        /// </summary>
        public int Sort
        {
            get { return _sort; }
            set { _sort = value; }
        }

        /// <summary>
        /// 是否显示
        /// </summary>
        public int Display_flg
        {
            get { return _display_flg; }
            set { _display_flg = value; }
        }

        /// <summary>
        /// 是否删除1是0否
        /// </summary>
        public int Is_del
        {
            get { return _is_del; }
            set { _is_del = value; }
        }

        /// <summary>
        /// 厨房排序
        /// </summary>
        public int Kitchen_sort
        {
            get { return _kitchen_sort; }
            set { _kitchen_sort = value; }
        }
    }
}
