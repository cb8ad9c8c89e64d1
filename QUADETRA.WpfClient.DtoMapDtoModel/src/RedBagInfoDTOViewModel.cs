/*
 * Groups the order, staff and print records of one red packet into a single bindable object. The
 * constructor creates all three children, so the getters return non-null objects until a caller
 * assigns null. RespondSendRedBagDTOViewModel holds a list of these as DataItems.
 */
namespace DtoMapDtoModel
{
    /// <summary>
    /// 庆典推广和红包打印数据主题的详细内容数据
    /// </summary>
    public class RedBagInfoDTOViewModel : NotifyObject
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
        private CRedBagOrderDTOViewModel credbagorder;
        private CStaffDTOViewModel cstaff;
        private RedBagPrintDTOViewModel print;

        public RedBagInfoDTOViewModel()
        {
            // Replacing a child through its setter notifies under the parent's property name.
            // Edits made inside a child call RaisePropertyChangedEvent only on that child.
            ViewTag = new DynamicViewModel();
            credbagorder = new CRedBagOrderDTOViewModel();
            cstaff = new CStaffDTOViewModel();
            print = new RedBagPrintDTOViewModel();
        }

        /// <summary>
        /// 红包主体信息
        /// </summary>
        public CRedBagOrderDTOViewModel CRedBagOrder
        {
            // Null is accepted here without a check, after which code reading CRedBagOrder.Id
            // would throw.
            set { credbagorder = value; RaisePropertyChangedEvent("CRedBagOrder"); }
            get { return credbagorder; }
        }
        public CStaffDTOViewModel CStaff
        {
            set { cstaff = value; RaisePropertyChangedEvent("CStaff"); }
            get { return cstaff; }
        }
        public RedBagPrintDTOViewModel Print
        {
            set { print = value; RaisePropertyChangedEvent("Print"); }
            get { return print; }
        }
    }
}
