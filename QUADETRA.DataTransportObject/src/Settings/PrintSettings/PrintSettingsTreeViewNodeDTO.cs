/*
 * Tree node for print settings: DataSource holds child nodes of the same type and is null until
 * assigned, so leaf checks must allow null.
 */
using System.Collections.ObjectModel;

namespace LorveZo.DataTransportObject.Settings.PrintSettings
{
    public class PrintSettingsTreeViewNodeDTO
    {
        public string Name { get; set; }
        public bool IsSelect { get; set; }
        public string GoodsID { get; set; }
        public string ParentID { get; set; }
        public string ID { get; set; }
        public ObservableCollection<PrintSettingsTreeViewNodeDTO> DataSource { get; set; }
    }
}
