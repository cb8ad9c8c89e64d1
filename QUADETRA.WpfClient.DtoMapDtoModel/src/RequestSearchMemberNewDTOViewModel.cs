namespace DtoMapDtoModel
{
    public class RequestSearchMemberNewDTOViewModel : NotifyObject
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

        public RequestSearchMemberNewDTOViewModel()
        {
            ViewTag = new DynamicViewModel();
        }

        /// <summary>
        /// 会员ID或会员卡号
        /// </summary>
        private string sid;
        /// <summary>
        /// Sid starts null. Nothing here checks whether it holds an ID or a card number, so both go
        /// through the same string.
        /// </summary>
        public string Sid
        {
            set
            {
                sid = value;
                RaisePropertyChangedEvent("Sid");
            }
            get { return sid; }
        }
        
    }
}
