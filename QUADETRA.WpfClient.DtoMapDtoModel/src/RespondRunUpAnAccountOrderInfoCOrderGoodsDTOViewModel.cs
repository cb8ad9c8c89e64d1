/*
 * Holds one goods line of an order's details. It composes four view models (a category, the
 * order's good items, the good itself and the employee) plus an operation type string. The
 * constructor creates all four, so their properties can be reached without null checks until one
 * is replaced with null. Each setter stores the value and calls RaisePropertyChangedEvent with the
 * property name. RespondRunUpAnAccountOrderInfoDTOViewModel keeps these in its COrderGoods
 * collection.
 */
namespace DtoMapDtoModel
{
    /// <summary>
    /// UI 显示视图
    /// </summary>
    public class RespondRunUpAnAccountOrderInfoCOrderGoodsDTOViewModel : NotifyObject
    {
        private object viewtag;
        private RespondRunUpAnAccountOrderInfoCGoodsCategoryDTOViewModel cgoodscategory;
        private HallCOrderGoodItemsDTOViewModel cordergooditems;
        private HallCGoodDTOViewModel cgood;
        private HallCGoodEmployeeDTOViewModel cemployee;
        /// <summary>
        /// OperationType is free text and is not checked against any set of values.
        /// </summary>
        private string operationtype;
        public object ViewTag
        {
            get
            {
                return viewtag;
            }
            set
            {
                viewtag = value;
                RaisePropertyChangedEvent("ViewTag");
            }
        }

        public RespondRunUpAnAccountOrderInfoCOrderGoodsDTOViewModel()
        {
            ViewTag = new DynamicViewModel();
            cgoodscategory = new RespondRunUpAnAccountOrderInfoCGoodsCategoryDTOViewModel();
            cordergooditems = new HallCOrderGoodItemsDTOViewModel();
            cgood = new HallCGoodDTOViewModel();
            // Fields are assigned directly, so no change events fire during construction apart
            // from ViewTag's.
            cemployee = new HallCGoodEmployeeDTOViewModel();
        }

        public RespondRunUpAnAccountOrderInfoCGoodsCategoryDTOViewModel CGoodsCategory
        {
            get
            {
                return cgoodscategory;
            }
            set
            {
                cgoodscategory = value;
                RaisePropertyChangedEvent("CGoodsCategory");
            }
        }

        public HallCOrderGoodItemsDTOViewModel COrderGoodItems
        {
            get
            {
                return cordergooditems;
            }
            set
            {
                cordergooditems = value;
                RaisePropertyChangedEvent("COrderGoodItems");
            }
        }

        public HallCGoodDTOViewModel CGood
        {
            get
            {
                return cgood;
            }
            set
            {
                cgood = value;
                // Replacing CGood fires this event; changes to Name, SubTotal or the rest inside
                // the current CGood fire on that object only.
                RaisePropertyChangedEvent("CGood");
            }
        }

        public HallCGoodEmployeeDTOViewModel CEmployee
        {
            get
            {
                return cemployee;
            }
            set
            {
                cemployee = value;
                RaisePropertyChangedEvent("CEmployee");
            }
        }

        public string OperationType
        {
            get
            {
                return operationtype;
            }
            set
            {
                operationtype = value;
                RaisePropertyChangedEvent("OperationType");
            }
        }
    }
}
