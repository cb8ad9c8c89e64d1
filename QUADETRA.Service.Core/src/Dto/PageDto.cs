using System.Collections.Generic;
using System.Runtime.Serialization;

namespace LorveZo.Service.Core.Dto
{
    #region 分页查询参数基础类

    /// <summary>
    /// 分页查询参数基础类
    /// </summary>
    [DataContract]
    public class PageCondDto
    {
       /// <summary>
        /// 每页数量
        /// </summary>
        [DataMember]
        public int PageSize { get; set; }
        /// <summary>
        /// 当前第几个页
        /// </summary>
        [DataMember]
        public int CurrentPageIndex { get; set; }
    }
    #endregion

    #region 分页响应基础类

    /// <summary>
    /// 分页响应基础类
    /// </summary>
    [DataContract]
    public class PageDto<T>: Base
    {
        /// <summary>
        /// 每页数量
        /// </summary>
        [DataMember]
        public int PageSize { get; set; }
        /// <summary>
        /// 当前第几个页
        /// </summary>
        [DataMember]
        public int CurrentPageIndex { get; set; }
        /// <summary>
        /// 总项数
        /// </summary>
        [DataMember]
        public int TotalItem { get; set; }
        /// <summary>
        /// 总页数
        /// </summary>
        [DataMember]
        public int ToalPage { get; set; }
        /// <summary>
        /// 当前页数据结果
        /// </summary>
        [DataMember]
        public List<T> Items { get; set; }
    }
    #endregion
}
