/*
 * Carries the print identifier for a red packet as a single bindable string. It is created with a
 * fresh ViewTag and held by RedBagInfoDTOViewModel as Print.
 */
namespace DtoMapDtoModel
{/// <summary>
    /// 庆典推广和红包打印数据实体
    /// </summary>
    public class RedBagPrintDTOViewModel : NotifyObject
    {
        /// <summary>
        /// 显示标致
        /// </summary>
        private object viewtag;
        public object ViewTag
        {
            set
            {
                viewtag = value;
                RaisePropertyChangedEvent("ViewTag");
            }
            get { return viewtag; }
        }

        public RedBagPrintDTOViewModel()
        {
            ViewTag = new DynamicViewModel();
        }

        /// <summary>
        /// 打印ID
        /// </summary>
        private string id;
        /// <summary>
        /// Id starts null because the constructor sets only ViewTag.
        /// </summary>
        public string Id
        {
            set
            {
                id = value;
                RaisePropertyChangedEvent("Id");
            }
            get { return id; }
        }
       
        
    }
}
