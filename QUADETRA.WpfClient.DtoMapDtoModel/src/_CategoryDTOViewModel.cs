/*
 * Three bindable classes, for a category, a good and a kind, built the same way on NotifyObject.
 * Each property has a private backing field, and its setter stores the new value and then calls
 * RaisePropertyChangedEvent with the property's name as a literal string. It makes that call even
 * when the value has not changed. Each constructor sets ViewTag through its property, so one
 * RaisePropertyChangedEvent call already runs during construction.
 */
namespace DtoMapDtoModel
{
    public class CategoryDTOViewModel:NotifyObject
    {
        private object viewtag;
        /// <summary>
        /// ViewTag is typed object, so code must cast or use dynamic access to reach members of the
        /// DynamicViewModel stored here, and the setter accepts null or any other type.
        /// </summary>
        public object ViewTag { get { return viewtag; } set { viewtag = value; RaisePropertyChangedEvent("ViewTag"); } }
        public CategoryDTOViewModel()
        {
            this.ViewTag = new DynamicViewModel();
        }
	
        private string id;
        /// <summary>
        /// The literal passed to RaisePropertyChangedEvent must match the property name exactly: if
        /// Id is renamed and "Id" is not, the call reports a name that no longer exists.
        /// </summary>
        public string Id{ get{ return id;}set{ id = value; RaisePropertyChangedEvent("Id") ; } }
	
        private string name;
        public string Name{ get{ return name;}set{ name = value; RaisePropertyChangedEvent("Name") ; } }

       private bool ischecked;
       public bool IsChecked { get { return ischecked; } set { ischecked = value; RaisePropertyChangedEvent("IsChecked"); } }
    }

    public class CGoodDTOViewModel:NotifyObject
    {
        private object viewtag;
        public object ViewTag { get { return viewtag; } set { viewtag = value; RaisePropertyChangedEvent("ViewTag"); } }
        public CGoodDTOViewModel()
        {
            this.ViewTag = new DynamicViewModel();
        }
	
        private string id;
        public string Id{ get{ return id;}set{ id = value; RaisePropertyChangedEvent("Id") ; } }
	
        private string name;
        public string Name{ get{ return name;}set{ name = value; RaisePropertyChangedEvent("Name") ; } }
	
        private string unit;
        public string Unit{ get{ return unit;}set{ unit = value; RaisePropertyChangedEvent("Unit") ; } }
	
        private string retailtotal;
        public string RetailTotal{ get{ return retailtotal;}set{ retailtotal = value; RaisePropertyChangedEvent("RetailTotal") ; } }
	
        private string categoryid;
        /// <summary>
        /// CategoryId is a string here, while HistoryGoodDTOViewModel holds its CategoryId as an
        /// int, so copying between the two needs a conversion.
        /// </summary>
        public string CategoryId{ get{ return categoryid;}set{ categoryid = value; RaisePropertyChangedEvent("CategoryId") ; } }
    }

    public class CGoodsKindDTOViewModel:NotifyObject
    {
        private object viewtag;
        public object ViewTag { get { return viewtag; } set { viewtag = value; RaisePropertyChangedEvent("ViewTag"); } }
        public CGoodsKindDTOViewModel()
        {
            this.ViewTag = new DynamicViewModel();
        }
	
        private string id;
        public string Id{ get{ return id;}set{ id = value; RaisePropertyChangedEvent("Id") ; } }
	
        private string attrname;
        public string AttrName{ get{ return attrname;}set{ attrname = value; RaisePropertyChangedEvent("AttrName") ; } }
    }
}
