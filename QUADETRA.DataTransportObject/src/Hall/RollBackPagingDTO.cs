using System.Collections.Generic;
using System.Runtime.Serialization;

namespace LorveZo.DataTransportObject.Hall
{
    /// <summary>
    /// 分页
    /// </summary>
    [DataContract]
    public class RollBackPagingDTO
    {
        /// <summary>
        /// 可选数量
        /// </summary>
        [DataMember(Name = "page")]
        public string Page { get; set; }

        /// <summary>
        /// 当前页
        /// </summary>
        [DataMember(Name = "current")]
        public string Current { get; set; }

        /// <summary>
        /// 总条数
        /// </summary>
        [DataMember(Name = "count")]
        public string Count { get; set; }

        /// <summary>
        /// 是否返回上页
        /// </summary>
        [DataMember(Name = "prevPage")]
        public bool PrevPage { get; set; }

        /// <summary>
        /// 是否下一页
        /// </summary>
        [DataMember(Name = "nextPage")]
        public bool NextPage { get; set; }

        /// <summary>
        /// 总页面
        /// </summary>
        [DataMember(Name = "pageCount")]
        public string PageCount { get; set; }

        /// <summary>
        /// 排序
        /// </summary>
        [DataMember(Name = "order")]
        public string Order { get; set; }

        /// <summary>
        /// 分页数量
        /// </summary>
        [DataMember(Name = "limit")]
        public string Limit { get; set; }

        /// <summary>
        /// 可选分页数量
        /// </summary>
        [DataMember(Name = "options")]
        public List<object> Options { get; set; }

        /// <summary>
        /// 带前缀类型
        /// </summary>
        [DataMember(Name = "paramType")]
        public string ParamType { get; set; }
    }
}
