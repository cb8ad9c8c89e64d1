/*
 * Holds label paper width and height as text, with no parsing.
 */
namespace WpfClient.Modules.SettingsModule.Model
{
    /// <summary>
    /// 标签打印纸模板(毫米)
    /// </summary>
    public class TagPrinterTemModel
    {
        public string Width { get; set; }

        public string Height { get; set; }
    }

}
