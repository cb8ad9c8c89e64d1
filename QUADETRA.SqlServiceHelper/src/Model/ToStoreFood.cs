using DtoMapDtoModel;

namespace LorveZo.SqlServiceHelper.Model
{
    /// <summary>
    /// 入库操作
    /// </summary>
    public class ToStoreFood : NotifyObject
    {
        /// <summary>
        /// 查询菜品结果数据 这里用的是新建食材查询菜品 
        /// </summary>
        public SearchStoreFood SearchFood { get; set; }

        /// <summary>
        /// 数量
        /// </summary>
        public string StoreNumber { get; set; }

        /// <summary>
        /// 到期时间
        /// </summary>
        public string ExpireTime { get; set; }

        /// <summary>
        /// 存放位置及备注
        /// </summary>
        public string NoteAndLocation { get; set; }
    }
}
