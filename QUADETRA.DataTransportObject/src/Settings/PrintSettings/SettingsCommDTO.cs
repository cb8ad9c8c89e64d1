using System.Runtime.Serialization;

namespace LorveZo.DataTransportObject.Settings.PrintSettings
{
    /// <summary>
    /// 打印设置通用选项(键+名称)
    /// </summary>
    [DataContract]
    public class SettingsCommDTO
    {
        /// <summary>
        /// 选项键
        /// </summary>
        [DataMember(Name = "key")]
        public string Key { get; set; }

        /// <summary>
        /// 选项名称
        /// </summary>
        [DataMember(Name = "name")]
        public string Name { get; set; }
    }

    /// <summary>
    /// 打印区域
    /// </summary>
    [DataContract]
    public class RespondPrintSettingsPrintAreaDTO
    {
        /// <summary>
        /// 区域编号
        /// </summary>
        [DataMember(Name = "id")]
        public int Id { get; set; }

        /// <summary>
        /// 区域名称
        /// </summary>
        [DataMember(Name = "name")]
        public string Name { get; set; }

        /// <summary>
        /// 是否选中(客户端)
        /// </summary>
        [IgnoreDataMember]
        public bool IsSelect { get; set; }
    }

    /// <summary>
    /// 前台打印纸宽
    /// </summary>
    [DataContract]
    public class RespondPrintSettingsForTheStagePaperWidthDTO
    {
        /// <summary>
        /// 纸宽名称
        /// </summary>
        [DataMember(Name = "name")]
        public string Name { get; set; }

        /// <summary>
        /// 纸宽别名
        /// </summary>
        [DataMember(Name = "alias")]
        public string Alias { get; set; }

        /// <summary>
        /// 是否选中(客户端)
        /// </summary>
        [IgnoreDataMember]
        public bool IsSelect { get; set; }
    }

    /// <summary>
    /// 前台打印范围
    /// </summary>
    [DataContract]
    public class RespondPrintSettingsForTheStageRangeDTO
    {
        /// <summary>
        /// 范围名称
        /// </summary>
        [DataMember(Name = "name")]
        public string Name { get; set; }

        /// <summary>
        /// 范围别名
        /// </summary>
        [DataMember(Name = "alias")]
        public string Alias { get; set; }

        /// <summary>
        /// 是否选中(客户端)
        /// </summary>
        [IgnoreDataMember]
        public bool IsSelect { get; set; }
    }

    /// <summary>
    /// 打印设置菜品分类
    /// </summary>
    [DataContract]
    public class RespondPrintSettingsCGoodsCategoryDTO
    {
        /// <summary>
        /// 分类编号
        /// </summary>
        [DataMember(Name = "id")]
        public string Id { get; set; }

        /// <summary>
        /// 分类名称
        /// </summary>
        [DataMember(Name = "name")]
        public string Name { get; set; }
    }

    /// <summary>
    /// 打印设置菜品
    /// </summary>
    [DataContract]
    public class RespondPrintSettingsCGoodDTO
    {
        /// <summary>
        /// 菜品编号
        /// </summary>
        [DataMember(Name = "id")]
        public string Id { get; set; }

        /// <summary>
        /// 菜品名称
        /// </summary>
        [DataMember(Name = "name")]
        public string Name { get; set; }

        /// <summary>
        /// 所属分类编号
        /// </summary>
        [DataMember(Name = "category_id")]
        public string CategoryId { get; set; }

        /// <summary>
        /// 是否选中(客户端)
        /// </summary>
        [IgnoreDataMember]
        public bool IsSelect { get; set; }
    }

    /// <summary>
    /// 打印机品牌
    /// </summary>
    [DataContract]
    public class PrinterBrand
    {
        /// <summary>
        /// 品牌名称
        /// </summary>
        [DataMember(Name = "name")]
        public string Name { get; set; }

        /// <summary>
        /// 品牌别名
        /// </summary>
        [DataMember(Name = "alias")]
        public string Alias { get; set; }
    }
}
