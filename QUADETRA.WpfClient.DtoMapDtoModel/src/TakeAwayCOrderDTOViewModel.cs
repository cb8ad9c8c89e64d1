/*
 * Holds the order part of a takeaway list row for binding: ID, SN, amounts, times, a hand-over
 * value, a privilege name, a server order id and RealState, all as strings starting null. Each
 * setter stores the value in its field and then calls RaisePropertyChangedEvent with the
 * property's name, and the constructor only sets ViewTag to a new DynamicViewModel.
 * TakeAwayOrdersDTOViewModel creates one of these as its COrder.
 */
namespace DtoMapDtoModel
{
    public class TakeAwayCOrderDTOViewModel : NotifyObject
    {
        private object viewtag;

        public object ViewTag
        {
            get { return this.viewtag; }
            set { this.viewtag = value; this.RaisePropertyChangedEvent("ViewTag"); }
        }
        public TakeAwayCOrderDTOViewModel()
        {
            ViewTag = new DynamicViewModel();
        }
        private string id;

        public string ID
        {
            get { return this.id; }
            set { this.id = value; this.RaisePropertyChangedEvent("ID"); }
        }
        private string sn;

        public string SN
        {
            get { return this.sn; }
            set { this.sn = value; this.RaisePropertyChangedEvent("SN"); }
        }
        /// <summary>
        /// TotalPrice and RealPrice are text, with no parsing or comparison between them here.
        /// </summary>
        private string totalprice;

        public string TotalPrice
        {
            get { return this.totalprice; }
            set { this.totalprice = value; this.RaisePropertyChangedEvent("TotalPrice"); }
        }
        private string realprice;

        public string RealPrice
        {
            get { return this.realprice; }
            set { this.realprice = value; this.RaisePropertyChangedEvent("RealPrice"); }
        }
        /// <summary>
        /// CheckTime and UpdateTime are strings, so any ordering or date arithmetic needs the
        /// caller to parse them first.
        /// </summary>
        private string checktime;

        public string CheckTime
        {
            get { return this.checktime; }
            set { this.checktime = value; this.RaisePropertyChangedEvent("CheckTime"); }
        }
        private string updatetime;

        public string UpdateTime
        {
            get { return this.updatetime; }
            set { this.updatetime = value; this.RaisePropertyChangedEvent("UpdateTime"); }
        }
        private string ishandover;

        public string IsHandOver
        {
            get { return this.ishandover; }
            set { this.ishandover = value; this.RaisePropertyChangedEvent("IsHandOver"); }
        }
        private string privilegename;

        public string PrivilegeName
        {
            get { return this.privilegename; }
            set { this.privilegename = value; this.RaisePropertyChangedEvent("PrivilegeName"); }
        }
        /// <summary>
        /// ServerCOrderId is a separate string from ID, and this class does not keep the two in
        /// step.
        /// </summary>
        private string servercorderid;

        public string ServerCOrderId
        {
            get { return this.servercorderid; }
            set { this.servercorderid = value; this.RaisePropertyChangedEvent("ServerCOrderId"); }
        }
        /// <summary>
        /// RealState is free text, and no allowed values are enforced.
        /// </summary>
        private string realstate;

        public string RealState
        {
            get { return this.realstate; }
            set { this.realstate = value; this.RaisePropertyChangedEvent("RealState"); }
        }
    }
}
