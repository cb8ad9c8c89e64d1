/*
 * Wraps raw template text in a single-copy task with PrintType 1 (Content in PrintDriverTypeEnum),
 * Width 80 and an empty Ip, and prints it through the inherited driver path.
 */
using LorveZo.DataTransportObject.Hall;

namespace MiviDor.Printer
{
    /// <summary>
    /// 打印模板预览：把模板内容按驱动方式打印到默认打印机
    /// </summary>
    public class PrintPreview : PrintDriveService
    {
        /// <summary>
        /// 打印模板
        /// </summary>
        /// <param name="template">带排版标签的模板内容</param>
        public void PrintByDriver(string template)
        {
            PrintByDriver(new TaskDTO { Content = template, Ip = "", PrintType = 1, Width = 80, Times = 1 });
        }
    }
}
