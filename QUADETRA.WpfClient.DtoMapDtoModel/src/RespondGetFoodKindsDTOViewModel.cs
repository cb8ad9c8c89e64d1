/*
 * Returns the flavour kinds of a dish as a list, created empty in the constructor.
 */
using System.Collections.Generic;
using LorveZo.DataTransportObject;

namespace DtoMapDtoModel
{
	/// <summary>
	/// 返回菜品口味信息视图模型:RespondGetFoodKindsDTOViewModel...
	/// </summary>
	public class RespondGetFoodKindsDTOViewModel : NotifyObject
	{
		private object viewtag = null;
		public object ViewTag
		{
			get { return viewtag; }
			set { viewtag = value; RaisePropertyChangedEvent("ViewTag"); }
		}

		/// <summary>
		///构造函数
		/// </summary>
		public RespondGetFoodKindsDTOViewModel()
		{
			ViewTag = new DynamicViewModel();
			list = new List<KindDTOViewModel>();
		}
		/// <summary>
		/// Changes inside this List&lt;T&gt; raise nothing; only assigning a new list raises
		/// "List".
		/// </summary>
		private List<KindDTOViewModel> list = null;
		public List<KindDTOViewModel> List
		{
			get { return list; }
			set { list = value;RaisePropertyChangedEvent("List"); }
		}
	}
}
