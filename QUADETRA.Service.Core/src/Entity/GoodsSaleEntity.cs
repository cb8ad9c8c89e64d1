/*
 * Holds one sales-count record for a goods item as a plain bag of properties. Each property is a
 * get/set pair over its own private field with no checks, so whatever a caller assigns is kept as
 * is, including negative counts or unlisted type codes. Nothing in the class ties the counters
 * together or fills the sync fields; those values come only from assignment.
 */
namespace LorveZo.Service.Core.Entity
{
    /// <summary>
    /// 销售量统计
    /// </summary>
    public class GoodsSaleEntity
    {
        
        private int _id;

        /// <summary>
        /// 自动增加
        /// </summary>
        public int Id
        {
            get { return _id; }
            set { _id = value; }
        }
        private int _goods_id;

        /// <summary>
        /// 菜品ID
        /// </summary>
        public int Goods_id
        {
            get { return _goods_id; }
            set { _goods_id = value; }
        }
        private string _sale_type;

        /// <summary>
        /// 销售类型(ALL=全部销售，TEM=特色菜销售，TIME=特价菜销售,NEW=新菜搜橱, COUPON= 代金卷销售)
        /// </summary>
        public string Sale_type
        {
            get { return _sale_type; }
            set { _sale_type = value; }
        }
        /// <summary>
        /// Number, Remain_number and Back_num are independent ints. Setting Number from 10 to 12
        /// leaves Remain_number unchanged, so any link between them has to be kept by the code that
        /// sets them.
        /// </summary>
        private int _number;

        /// <summary>
        /// 销售数量
        /// </summary>
        public int Number
        {
            get { return _number; }
            set { _number = value; }
        }
        private int _remain_number;

        /// <summary>
        /// 剩余可售数量
        /// </summary>
        public int Remain_number
        {
            get { return _remain_number; }
            set { _remain_number = value; }
        }
        private int _updated;

        public int Updated
        {
            get { return _updated; }
            set { _updated = value; }
        }
        private int _back_num;

        /// <summary>
        /// 总退菜数量
        /// </summary>
        public int Back_num
        {
            get { return _back_num; }
            set { _back_num = value; }
        }
        private int _is_serve;

        public int Is_serve
        {
            get { return _is_serve; }
            set { _is_serve = value; }
        }
        private int _server_id;

        /// <summary>
        /// 保存服务器ID，唯一标识符
        /// </summary>
        public int Server_id
        {
            get { return _server_id; }
            set { _server_id = value; }
        }
        /// <summary>
        /// Nullable, so an unset value reads as null rather than 0; null is a fourth state beside
        /// the three codes in the comment below.
        /// </summary>
        private int? _syn_data;

        /// <summary>
        /// 0 最新 1 未新增  2已新增
        /// </summary>
        public int? Syn_data
        {
            get { return _syn_data; }
            set { _syn_data = value; }
        }
        private string _syn_time;

        /// <summary>
        /// yyyyMMddHHmmss 同步时间
        /// </summary>
        public string Syn_time
        {
            get { return _syn_time; }
            set { _syn_time = value; }
        }
    }
}
