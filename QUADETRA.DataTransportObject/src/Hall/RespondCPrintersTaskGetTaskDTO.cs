using System.Runtime.Serialization;
using System.Collections.Generic;

namespace LorveZo.DataTransportObject.Hall
{
    /// <summary>
    /// 打印终端-单个api终端获取打印任务列表
    /// </summary>
    [DataContract]
    public class RespondCPrintersTaskGetTaskDTO
    {
        /// <summary>
        /// 任务列表
        /// </summary>
        [DataMember(Name = "task")]
        public List<TaskDTO> Task { get; set; }
    }

    /// <summary>
    /// One print job. Width, height, spacing and font are plain integers whose units are set by the
    /// print side.
    /// </summary>
    [DataContract]
    public class TaskDTO
    {
        /// <summary>
        /// Id
        /// </summary>
        [DataMember(Name = "id")]
        public int Id { get; set; }

        /// <summary>
        /// IP地址
        /// </summary>
        [DataMember(Name = "ip")]
        public string Ip { get; set; }

        /// <summary>
        /// 打印内容
        /// </summary>
        [DataMember(Name = "content")]
        public string Content { get; set; }

        /// <summary>
        /// 小票类型
        /// </summary>
        [DataMember(Name = "print_type")]
        public int PrintType { get; set; }

        /// <summary>
        /// 加粗标识
        /// </summary>
        [DataMember(Name = "jiacuFlag")]
        public bool JiacuFlag { get; set; }

        /// <summary>
        /// 字体类型
        /// </summary>
        [DataMember(Name = "font")]
        public int Font { get; set; }

        /// <summary>
        /// 是否打印二维码
        /// </summary>
        [DataMember(Name = "isQR")]
        public bool IsQR { get; set; }

        /// <summary>
        /// 行间距
        /// </summary>
        [DataMember(Name = "x")]
        public int X { get; set; }

        /// <summary>
        /// 纸张高度
        /// </summary>
        [DataMember(Name = "paper_height")]
        public int Height { get; set; }

        /// <summary>
        /// 纸张宽度
        /// </summary>
        [DataMember(Name = "paper_width")]
        public int Width { get; set; }

        /// <summary>
        /// 打印次数
        /// </summary>
        [DataMember(Name = "times")]
        public int Times { get; set; }

        /// <summary>
        /// 打印机品牌
        /// </summary>
        [DataMember(Name = "brand")]
        public string PrinterBrand { get; set; }

        /// <summary>
        /// 失败原因
        /// </summary>
        [DataMember(Name = "failure_msg")]
        public string FailureMsg { get; set; }
    }
}
