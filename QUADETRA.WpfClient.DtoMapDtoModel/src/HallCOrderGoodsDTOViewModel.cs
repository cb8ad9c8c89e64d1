/*
 * Groups one order goods item with its good and employee records plus an operation type string.
 * The constructor creates a fresh item, good and employee object, so all three nested properties
 * are non-null on a new instance.
 */
namespace DtoMapDtoModel
{
    public class HallCOrderGoodsDTOViewModel : NotifyObject
    {
        #region

        private object viewtag;

        public object ViewTag
        {
            get { return viewtag; }
            set
            {
                viewtag = value;
                RaisePropertyChangedEvent("ViewTag");
            }
        }

        #endregion

        /// <summary>
        /// Only ViewTag goes through its setter. The three nested objects are written straight to
        /// their fields, so no COrderGoodItems, CGood or CEmployee event fires during construction.
        /// </summary>
        public HallCOrderGoodsDTOViewModel()
        {
            ViewTag = new DynamicViewModel();
            cordergooditems = new HallCOrderGoodItemsDTOViewModel();
            cgood = new HallCGoodDTOViewModel();
            cemployee = new HallCGoodEmployeeDTOViewModel();
        }

        private HallCOrderGoodItemsDTOViewModel cordergooditems;

        private HallCGoodDTOViewModel cgood;

        private HallCGoodEmployeeDTOViewModel cemployee;

        private string operationtype;

        /// <summary>
        /// Assigning a new object raises COrderGoodItems, but later changes made inside that object
        /// raise events only on the object itself, not under this name.
        /// </summary>
        public HallCOrderGoodItemsDTOViewModel COrderGoodItems
        {
            get { return cordergooditems; }
            set
            {
                cordergooditems = value;
                RaisePropertyChangedEvent("COrderGoodItems"); 
            }
        }

        public HallCGoodDTOViewModel CGood
        {
            get { return cgood; }
            set
            {
                cgood = value;
                RaisePropertyChangedEvent("CGood"); 
            }
        }

        public HallCGoodEmployeeDTOViewModel CEmployee
        {
            get { return cemployee; }
            set
            {
                cemployee = value;
                RaisePropertyChangedEvent("CEmployee"); 
            }
        }

        public string OperationType
        {
            get { return operationtype; }
            set
            {
                operationtype = value; 
                RaisePropertyChangedEvent("OperationType");
            }
        }
    }
}
