/*
 * Describes one queue for binding: its ID, name, call prefix, counts of handled and waiting
 * people, and number range. Each setter stores the value and calls RaisePropertyChangedEvent. The
 * counts are plain ints set independently, and no property is computed from another.
 */
namespace DtoMapDtoModel
{
    /// <summary>
    /// 队列
    /// </summary>
    public class RespondQueueAreaQueueInfoDTOViewModel : NotifyObject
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

        public RespondQueueAreaQueueInfoDTOViewModel()
        {
            ViewTag = new DynamicViewModel();
        }
        /// <summary>
        /// 队列ID
        /// </summary>
        private int id;
        public int ID
        {
            set
            {
                id = value;
                RaisePropertyChangedEvent("ID");
            }
            get { return id; }
        }
        /// <summary>
        /// 队列名称
        /// </summary>
        private string name;
        public string Name
        {
            set
            {
                name = value;
                RaisePropertyChangedEvent("Name");
            }
            get { return name; }
        }
        /// <summary>
        /// 叫号前缀
        /// </summary>
        private string aliasprefix;
        /// <summary>
        /// The prefix is kept separate from the numbers it precedes, and nothing here joins them,
        /// so a display such as "A" plus "12" must be built by the caller.
        /// </summary>
        public string AliasPrefix
        {
            set
            {
                aliasprefix = value;
                RaisePropertyChangedEvent("AliasPrefix");
            }
            get { return aliasprefix; }
        }
        /// <summary>
        /// 已经处理人数
        /// </summary>
        private int pass;
        /// <summary>
        /// Pass and Unpass are not linked: raising one does not lower the other, and neither is
        /// checked for negative values.
        /// </summary>
        public int Pass
        {
            set
            {
                pass = value;
                RaisePropertyChangedEvent("Pass");
            }
            get { return pass; }
        }
        /// <summary>
        /// 未处理人数
        /// </summary>
        private int unpass;
        /// <summary>
        /// A total would be Pass plus Unpass (for example, 5 handled and 3 waiting gives 8), but no
        /// property here holds that sum.
        /// </summary>
        public int Unpass
        {
            set
            {
                unpass = value;
                RaisePropertyChangedEvent("Unpass");
            }
            get { return unpass; }
        }
        /// <summary>
        /// 号码段
        /// </summary>
        private string numberrange;
        /// <summary>
        /// NumberRange is one string, and its start and end are not parsed here.
        /// </summary>
        public string NumberRange
        {
            set
            {
                numberrange = value;
                RaisePropertyChangedEvent("NumberRange");
            }
            get { return numberrange; }
        }
        
        
    }
}
