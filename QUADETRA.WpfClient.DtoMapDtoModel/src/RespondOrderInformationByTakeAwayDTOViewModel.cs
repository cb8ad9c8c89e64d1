/*
 * Holds one order's detail for binding: an OrderInfo header and a COrderGoods list of order lines,
 * each line pairing an item with a goods record. The constructor creates both, so a new instance
 * has a header with empty collections and an empty line list. Button texts and the Model1 to
 * Model3 flags sit alongside, with the flags starting false and the texts null.
 */
using System.Collections.ObjectModel;

namespace DtoMapDtoModel
{
    public class RespondOrderInformationByTakeAwayDTOViewModel : NotifyObject
    {
        private object viewtag;

        public object ViewTag
        {
            get { return this.viewtag; }
            set { this.viewtag = value; this.RaisePropertyChangedEvent("ViewTag"); }
        }
        public RespondOrderInformationByTakeAwayDTOViewModel()
        {
            ViewTag = new DynamicViewModel();
            this.orderinfo = new COrderInfoDTOViewModel();
            this.cordergoods = new ObservableCollection<COrderGoodsDTOViewModel>();
        }
        
        private COrderInfoDTOViewModel orderinfo;

        public COrderInfoDTOViewModel OrderInfo
        {
            get { return this.orderinfo; }
            set { this.orderinfo = value; this.RaisePropertyChangedEvent("OrderInfo"); }
        }
        /// <summary>
        /// Assigning a new list raises a notification for COrderGoods, while lines added to the
        /// existing list do not go through this setter.
        /// </summary>
        private ObservableCollection<COrderGoodsDTOViewModel> cordergoods;

        public ObservableCollection<COrderGoodsDTOViewModel> COrderGoods
        {
            get { return this.cordergoods; }
            set { this.cordergoods = value; this.RaisePropertyChangedEvent("COrderGoods"); }
        }
        private string btn1content;

        public string Btn1Content
        {
            get { return this.btn1content; }
            set { this.btn1content = value; this.RaisePropertyChangedEvent("Btn1Content"); }
        }
        private string btn2content;

        public string Btn2Content
        {
            get { return this.btn2content; }
            set { this.btn2content = value; this.RaisePropertyChangedEvent("Btn2Content"); }
        }
        /// <summary>
        /// Model1, Model2 and Model3 are separate bools, and nothing here keeps them mutually
        /// exclusive, so any mix can be true at once.
        /// </summary>
        private bool model1;

        public bool Model1
        {
            get { return this.model1; }
            set { this.model1 = value; this.RaisePropertyChangedEvent("Model1"); }
        }
        private bool model2;

        public bool Model2
        {
            get { return this.model2; }
            set { this.model2 = value; this.RaisePropertyChangedEvent("Model2"); }
        }
        private bool model3;

        public bool Model3
        {
            get { return this.model3; }
            set { this.model3 = value; this.RaisePropertyChangedEvent("Model3"); }
        }
    }
}
