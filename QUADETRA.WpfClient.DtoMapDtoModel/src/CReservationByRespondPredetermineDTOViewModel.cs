using System;
using System.Linq;
using LorveZo.DataTransportObject;
using LorveZo.DataTransportObject.PredetermineModel;
using LorveZo.DataTransportObject.GoodsModel;

namespace DtoMapDtoModel
{
	/// <summary>
	/// VM顾客预订表视图模型:CReservationByRespondPredetermineDTOViewModel...
	/// </summary>
	public class CReservationByRespondPredetermineDTOViewModel : NotifyObject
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
		public CReservationByRespondPredetermineDTOViewModel()
		{
			// The tag is created per instance so it is never null.
			ViewTag = new DynamicViewModel();
		}
		///<summary>
		///预订ID
		///</summary>
		private string id = null;
		public string ID
		{
			get { return id; }
			set { id = value;RaisePropertyChangedEvent("ID"); }
		}

		///<summary>
		///手机号
		///</summary>
		private string mobile = null;
		public string Mobile
		{
			get { return mobile; }
			set { mobile = value;RaisePropertyChangedEvent("Mobile"); }
		}

		///<summary>
		///预订人姓名
		///</summary>
		private string name = null;
		public string Name
		{
			get { return name; }
			set { name = value;RaisePropertyChangedEvent("Name"); }
		}

		///<summary>
		///就餐时间--是由日期和小时组成的时间表示法
		///</summary>
		private string ontime = null;
		/// <summary>
		/// OnTime is kept as a string combining date and hour, so sorting or comparing it is
		/// text-based unless parsed.
		/// </summary>
		public string OnTime
		{
			get { return ontime; }
			set { ontime = value;RaisePropertyChangedEvent("OnTime"); }
		}

		///<summary>
		///1生效,0不生效
		///</summary>
		private string active = null;
		/// <summary>
		/// Active is "1" for in effect and "0" for not, held as text.
		/// </summary>
		public string Active
		{
			get { return active; }
			set { active = value;RaisePropertyChangedEvent("Active"); }
		}

		///<summary>
		///WEB
		///1-->Web微信订餐
		///5-->WAITE排队点餐
		///2-->第三方
		///3-->呼叫中心
		///4-->网上第三方
		///
		///3.手机微餐-键盘下单
		///集中式主要：0-->系统自助点餐
		///分布式主要：0-->客户端程序点餐
		///
		///集中式SMALl：1-->wait点餐
		///分布式SMALL：1-->资源条件点餐
		///
		///2-->顾客自助(桌台扫描完成)
		///4-->掌柜台订 2014-02-22
		///6--》掌柜扫描大厅二维码
		///</summary>
		private string from = null;
		/// <summary>
		/// From is a text code whose meaning depends on the deployment mode, as listed in the
		/// comment above; the same digit can mean different channels, so don't map it to a single
		/// label.
		/// </summary>
		public string From
		{
			get { return from; }
			set { from = value;RaisePropertyChangedEvent("From"); }
		}

		///<summary>
		///已取消 0
		///已预订 1
		///已经到店 2
		///设置座位为 4
		///客户端点菜 5
		///点菜成功 6
		///点菜失败 7
		///打印成功 8
		///打印失败 9
		///
		///手机微餐:
		///RESERVED_FAIL = '0'        预订失败                      #
		///RESERVED_SUCCESS = '1'     已预订                        # √
		///RESERVED_ARRIVED =  '2'       已到店                    # √
		///RESERVED_SEATED = '4'        已做座位                      # √         
		///RESERVED_ORDERED = '5'       已点菜                        # √
		///RESERVED_RESERVED = '6'      已预订  √
		///ORDER_FAIL  = '7'          点菜失败
		///RESERVED_PRINTED = '8'       已打印                        # √    
		///RESERVED_PRINT_FAIL = '9'    打印失败
		///</summary>
		private string use = null;
		/// <summary>
		/// Use is the status code as text; "3" is not listed, and "6" is documented both as
		/// ordering succeeded and as reserved, so read the values in context.
		/// </summary>
		public string Use
		{
			get { return use; }
			set { use = value;RaisePropertyChangedEvent("Use"); }
		}

		///<summary>
		///用餐人数
		///</summary>
		private string number = null;
		/// <summary>
		/// Number is text here but Earnest is decimal, so converting between this and the request
		/// model needs parsing.
		/// </summary>
		public string Number
		{
			get { return number; }
			set { number = value;RaisePropertyChangedEvent("Number"); }
		}

		///<summary>
		///座位名称
		///</summary>
		private string seatname = null;
		public string SeatName
		{
			get { return seatname; }
			set { seatname = value;RaisePropertyChangedEvent("SeatName"); }
		}

		///<summary>
		///备注
		///</summary>
		private string mark = null;
		public string Mark
		{
			get { return mark; }
			set { mark = value;RaisePropertyChangedEvent("Mark"); }
		}

		///<summary>
		///订金金额
		///</summary>
		private decimal earnest = 0m;
		/// <summary>
		/// Earnest is decimal to avoid rounding in money, unlike the string deposit in the request
		/// model.
		/// </summary>
		public decimal Earnest
		{
			get { return earnest; }
			set { earnest = value;RaisePropertyChangedEvent("Earnest"); }
		}

		///<summary>
		///预约下单时间
		///</summary>
		private string created = null;
		public string Created
		{
			get { return created; }
			set { created = value;RaisePropertyChangedEvent("Created"); }
		}

		///<summary>
		///序号
		///</summary>
		private int index = 0;
		/// <summary>
		/// Index is a display sequence number and defaults to 0 until it is set.
		/// </summary>
		public int Index
		{
			get { return index; }
			set { index = value;RaisePropertyChangedEvent("Index"); }
		}
	}
}
