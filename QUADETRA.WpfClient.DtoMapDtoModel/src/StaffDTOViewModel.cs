/*
 * One staff member for binding, with work number, name and ID as strings. The constructor sets
 * only ViewTag, so the three data fields start null until assigned.
 */
namespace DtoMapDtoModel
{
    /// <summary>
    /// 成员信息
    /// </summary>
    public class StaffDTOViewModel : NotifyObject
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

        public StaffDTOViewModel()
        {
            ViewTag = new DynamicViewModel();
        }

        /// <summary>
        /// 工号
        /// </summary>
        private string worker_num;
        /// <summary>
        /// Worker_Num and Id are both strings and are unrelated here; nothing checks one against
        /// the other.
        /// </summary>
        public string Worker_Num
        {
            set { worker_num = value; RaisePropertyChangedEvent("Worker_Num"); }
            get { return worker_num; }
        }
        /// <summary>
        /// 姓名
        /// </summary>
        private string name;
        public string Name
        {
            // The single-line setters behave like the longer ones: they assign the field, then
            // call RaisePropertyChangedEvent under the property name.
            set { name = value; RaisePropertyChangedEvent("Name"); }
            get { return name; }
        }
        /// <summary>
        /// id
        /// </summary>
        private string id;
        public string Id
        {
            set { id = value; RaisePropertyChangedEvent("Id"); }
            get { return id; }
        }
        
        
    }
}
