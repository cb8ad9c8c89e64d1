/*
 * Holds a goods kind as an ID and an attribute name, both strings that start null.
 */
using LorveZo.DataTransportObject;
using LorveZo.DataTransportObject.PredetermineModel;
using LorveZo.DataTransportObject.GoodsModel;

namespace DtoMapDtoModel
{
	/// <summary>
	/// 商品类型视图模型:RespondReserveOrderInfoCGoodsKindDTOViewModel...
	/// </summary>
	public class RespondReserveOrderInfoCGoodsKindDTOViewModel : NotifyObject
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
		public RespondReserveOrderInfoCGoodsKindDTOViewModel()
		{
			ViewTag = new DynamicViewModel();
		}
		///<summary>
		///属性值参考:1/2/3/4
		///商品类型ID
		///</summary>
		private string id = null;
		/// <summary>
		/// Kept as text, so a kind such as 2 is stored as "2".
		/// </summary>
		public string ID
		{
			get { return id; }
			set { id = value;RaisePropertyChangedEvent("ID"); }
		}

		///<summary>
		///属性名参考:赠/飘(赠送)/普通/按位置/挂/热饮(热饮)/外带/跑菜(跑菜)/备注
		///</summary>
		private string attrname = null;
		/// <summary>
		/// Stored as given; nothing here checks the name against a fixed list or pairs it with ID.
		/// </summary>
		public string AttrName
		{
			get { return attrname; }
			set { attrname = value;RaisePropertyChangedEvent("AttrName"); }
		}
	}
}
