/*
 * Stores one API debug report row as four get/set properties over private fields, with no
 * validation. Url and Report are free text and may be null.
 */
using System;
namespace LorveZo.Service.Core.Entity
{
    /// <summary>
    /// debug_api_report表：接口调试报告
    /// </summary>
    public class DebugApiReportEntity
    {
        private int _id;
        private string _url;
        private string _report;
        /// <summary>
        /// Unlike the int Created of the other entities, this one is a DateTime, so an unset value
        /// is DateTime.MinValue rather than 0.
        /// </summary>
        private DateTime _created;

        /// <summary>
        /// ID
        /// </summary>
        public int Id
        {
            get { return _id; }
            set { _id = value; }
        }

        /// <summary>
        /// 接口地址
        /// </summary>
        public string Url
        {
            get { return _url; }
            set { _url = value; }
        }

        /// <summary>
        /// 报告内容
        /// </summary>
        public string Report
        {
            get { return _report; }
            set { _report = value; }
        }

        /// <summary>
        /// 创建时间
        /// </summary>
        public DateTime Created
        {
            get { return _created; }
            set { _created = value; }
        }
    }
}
