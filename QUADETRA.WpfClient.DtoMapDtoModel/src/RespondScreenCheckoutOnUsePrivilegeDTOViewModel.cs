/*
 * Groups the checkout view models: a response wrapper around one DiscountDTOViewModel, plus
 * standalone records for a payment type, a coupon, a cash coupon and a privilege entry. The
 * wrapper's constructor creates its Discount through the backing field, so it is non-null from the
 * start. Each record's constructor only sets ViewTag to a fresh DynamicViewModel. Almost every
 * field is a string that stays null until assigned. The exceptions are PayTypeDTOViewModel's int
 * Id and double KeyValueDouble, which start at zero.
 */
namespace DtoMapDtoModel
{
	public class RespondScreenCheckoutOnUsePrivilegeDTOViewModel : NotifyObject
	{
		#region ViewModel Region
		private object viewtag; public object ViewTag { get { return viewtag; } set { viewtag = value; RaisePropertyChangedEvent("ViewTag"); } }
		#endregion
		#region DTO Resolver Binding
		/// <summary>
		/// Assigning a new DiscountDTOViewModel here calls RaisePropertyChangedEvent with
		/// "Discount". Changes made inside the existing object do not go through this setter.
		/// </summary>
		private DiscountDTOViewModel discount; public DiscountDTOViewModel Discount { get { return discount; } set { discount = value; RaisePropertyChangedEvent("Discount"); } }
		#endregion
		public RespondScreenCheckoutOnUsePrivilegeDTOViewModel()
		{
			ViewTag = new DynamicViewModel();
			discount = new DiscountDTOViewModel();
		}
	}

	public class PayTypeDTOViewModel : NotifyObject
	{
		#region ViewModel Region
		private object viewtag; public object ViewTag { get { return viewtag; } set { viewtag = value; RaisePropertyChangedEvent("ViewTag"); } }
		public PayTypeDTOViewModel() { ViewTag = new DynamicViewModel(); }
		#endregion
		#region DTO Resolver Binding
		private int id; public int Id { get { return id; } set { id = value; RaisePropertyChangedEvent("Id"); } }
		private string name; public string Name { get { return name; } set { name = value; RaisePropertyChangedEvent("Name"); } }
		/// <summary>
		/// KeyValue and KeyValueDouble are separate fields, and setting one does not update the
		/// other. Code that fills one must also fill the other itself if both are read.
		/// </summary>
		private string keyvalue; public string KeyValue { get { return keyvalue; } set { keyvalue = value; RaisePropertyChangedEvent("KeyValue"); } }
		private double keyvaluedouble; public double KeyValueDouble { get { return keyvaluedouble; } set { keyvaluedouble = value; RaisePropertyChangedEvent("KeyValueDouble"); } }
		#endregion
	}

	public class CouponDTOViewModel : NotifyObject
	{
		#region ViewModel Region
		private object viewtag; public object ViewTag { get { return viewtag; } set { viewtag = value; RaisePropertyChangedEvent("ViewTag"); } }
		public CouponDTOViewModel() { ViewTag = new DynamicViewModel(); }
		#endregion
		#region DTO Resolver Binding
		private string name; public string Name { get { return name; } set { name = value; RaisePropertyChangedEvent("Name"); } }
		private string rule; public string Rule { get { return rule; } set { rule = value; RaisePropertyChangedEvent("Rule"); } }
		/// <summary>
		/// StartTime and EndTime are plain strings, so any date comparison requires parsing them
		/// first.
		/// </summary>
		private string starttime; public string StartTime { get { return starttime; } set { starttime = value; RaisePropertyChangedEvent("StartTime"); } }
		private string endtime; public string EndTime { get { return endtime; } set { endtime = value; RaisePropertyChangedEvent("EndTime"); } }
		#endregion
	}

	public class CashCouponDTOViewModel : NotifyObject
	{
		#region ViewModel Region
		private object viewtag; public object ViewTag { get { return viewtag; } set { viewtag = value; RaisePropertyChangedEvent("ViewTag"); } }
		public CashCouponDTOViewModel() { ViewTag = new DynamicViewModel(); }
		#endregion
		#region DTO Resolver Binding
		private string id; public string Id { get { return id; } set { id = value; RaisePropertyChangedEvent("Id"); } }
		private string name; public string Name { get { return name; } set { name = value; RaisePropertyChangedEvent("Name"); } }
		/// <summary>
		/// SellPrice and Number are strings, not numbers, so totals built from them need parsing.
		/// </summary>
		private string sellprice; public string SellPrice { get { return sellprice; } set { sellprice = value; RaisePropertyChangedEvent("SellPrice"); } }
		private string number; public string Number { get { return number; } set { number = value; RaisePropertyChangedEvent("Number"); } }
		#endregion
	}

	public class PrivilegeBeansDTOViewModel : NotifyObject
	{
		#region ViewModel Region
		private object viewtag; public object ViewTag { get { return viewtag; } set { viewtag = value; RaisePropertyChangedEvent("ViewTag"); } }
		public PrivilegeBeansDTOViewModel() { ViewTag = new DynamicViewModel(); }
		#endregion
		#region DTO Resolver Binding
		/// <summary>
		/// Here Discount is a string value, not a DiscountDTOViewModel as on the wrapper class
		/// above. The id property is spelled ID.
		/// </summary>
		private string discount; public string Discount { get { return discount; } set { discount = value; RaisePropertyChangedEvent("Discount"); } }
		private string id; public string ID { get { return id; } set { id = value; RaisePropertyChangedEvent("ID"); } }
		private string desc; public string Desc { get { return desc; } set { desc = value; RaisePropertyChangedEvent("Desc"); } }
		#endregion
	}
}
