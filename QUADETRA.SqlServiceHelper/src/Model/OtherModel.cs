/*
 * Defines the data shapes this module uses for orders, payment records, third-party platform
 * status, vouchers, online pay results and weighed goods, along with a few enums and view-callback
 * interfaces. Most classes only hold properties, and their wire names come from DataMember or
 * JsonProperty attributes. Some also carry SerializerJosn or DataField attributes with their own
 * key. Apart from a constructor that creates an empty list, only Voucher and WeightModel contain
 * logic: both derive from NotificationObject so bound views refresh, and WeightModel's weight
 * setter works out a status and an amount from Price. WeightGoodsModel wraps a collection of
 * JsonWeightModel items, the serialized form of weighed goods.
 */
using System;
using System.Runtime.Serialization;
using System.Collections;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using Microsoft.Practices.Prism.ViewModel;
using Newtonsoft.Json;
using LorveZo.DataTransportObject;
using LorveZo.Tool.Common;

namespace LorveZo.SqlServiceHelper.Model
{
    /// <summary>
    /// Each DataMember name matches its property name exactly. Every field is a string except
    /// anti_checkout, which is a bool, so amounts and times such as value and created reach callers
    /// as text and must be parsed before any arithmetic or comparison.
    /// </summary>
    [DataContract]
    public class COrderPriceRecordItem
    {
        /// <summary>
        /// 编号
        /// </summary>
        [DataMember(Name = "id")]
        public string id { get; set; }
        /// <summary>
        /// 订单编号
        /// </summary>
        [DataMember(Name = "order_id")]
        public string order_id { get; set; }
        /// <summary>
        /// 支付类型
        /// </summary>
        [DataMember(Name = "pay_type")]
        public string pay_type { get; set; }
        /// <summary>
        /// 支付方式编号
        /// </summary>
        [DataMember(Name = "payment_id")]
        public string payment_id { get; set; }
        /// <summary>
        /// 消费的数值
        /// </summary>
        [DataMember(Name = "value")]
        public string value { get; set; }
        /// <summary>
        /// 动作 1、支付 2、反结账
        /// </summary>
        [DataMember(Name = "action")]
        public string action { get; set; }
        /// <summary>
        /// 发生时间
        /// </summary>
        [DataMember(Name = "created")]
        public string created { get; set; }
        /// <summary>
        /// 调取表名
        /// </summary>
        [DataMember(Name = "table")]
        public string table { get; set; }
        /// <summary>
        /// 调取表编号
        /// </summary>
        [DataMember(Name = "primary_id")]
        public string primary_id { get; set; }
        /// <summary>
        /// 日志
        /// </summary>
        [DataMember(Name = "log")]
        public string log { get; set; }
        /// <summary>
        /// 收银员
        /// </summary>
        [DataMember(Name = "cashier_id")]
        public string cashier_id { get; set; }
        /// <summary>
        /// 服务员
        /// </summary>
        [DataMember(Name = "user_id")]
        public string user_id { get; set; }
        /// <summary>
        /// 退款单号
        /// </summary>
        [DataMember(Name = "refund_num")]
        public string refund_num { get; set; }
        /// <summary>
        /// 反结账
        /// </summary>
        [DataMember(Name = "anti_checkout")]
        public bool anti_checkout { get; set; }
        /// <summary>
        /// 优惠券密码
        /// </summary>
        [DataMember(Name = "vcode")]
        public string vcode { get; set; }
        /// <summary>
        /// 付款单号
        /// </summary>
        [DataMember(Name = "pay_num")]
        public string pay_num { get; set; }
        /// <summary>
        /// 系统生成时间 
        /// </summary>
        [DataMember(Name = "sys_created")]
        public string sys_created { get; set; }
    }

    //COrder的扩充
    [DataContract]
    public class TakeawayDetail
    {
        /// <summary>
        /// 外卖详情
        /// </summary>
        [DataMember(Name = "CTakeaway")]
        public CTakeaway CTakeaway { get; set; }

        /// <summary>
        /// 订单详情
        /// </summary>
        [DataMember(Name = "COrder")]
        public TakeoutCOrder COrder { get; set; }

        /// <summary>
        /// 会员
        /// </summary>
        [DataMember(Name = "CMember")]
        public string CMember { get; set; }

        /// <summary>
        /// 商品明细
        /// </summary>
        [DataMember(Name = "COrderProduct")]
        public List<COrderProductItem> COrderProduct { get; set; }

        /// <summary>
        /// 支付记录
        /// </summary>
        [DataMember(Name = "COrderPriceRecord")]
        public List<COrderPriceRecordItem> COrderPriceRecord { get; set; }
    }

    //外卖详情SqlHelper
    [DataContract]
    public class SqlTakeawayOrderDto
    {
        /// <summary>
        /// None of these DataMember attributes sets a Name, so data-contract serialization uses the
        /// property names as written, capitals and underscores included (for example Id_server or
        /// Deliver_Price), unlike the snake_case names used by the contracts above.
        /// </summary>
        [DataMember]
        public int Id { get; set; }
        [DataMember]
        public int Id_server { get; set; }
        [DataMember]
        public int User_id { get; set; }
        [DataMember]
        public int Order_id { get; set; }
        [DataMember]
        public int Member_id { get; set; }
        [DataMember]
        public String Contact_name { get; set; }
        [DataMember]
        public String Contact_phone { get; set; }
        [DataMember]
        public DateTime Ontime { get; set; }
        [DataMember]
        public String Address { get; set; }
        [DataMember]
        public String Mark { get; set; }
        [DataMember]
        public DateTime Created { get; set; }
        [DataMember]
        public decimal Earnest { get; set; }
        [DataMember]
        public int Is_pay { get; set; }
        [DataMember]
        public String Cancel_reason { get; set; }
        [DataMember]
        public String Come_from { get; set; }
        [DataMember]
        public Decimal Takeaway_price { get; set; }
        [DataMember]
        public int Print_times { get; set; }
        [DataMember]
        public int Active_arr { get; set; }
        [DataMember]
        public String Pay_type { get; set; }
        [DataMember]
        public int At_once { get; set; }
        [DataMember]
        public String Thirdpart_id { get; set; }
        [DataMember]
        public String Thirdpart_serial { get; set; }
        [DataMember]
        public decimal Thirdpart_price { get; set; }
        [DataMember]
        public decimal Deliver_Price { get; set; }
        [DataMember]
        public string Deliver_Type { get; set; }
    }

    //第三方外卖平台状态开启或关闭
    [DataContract]
    public class ThridpartEnableQueryModel
    {
        /// <summary>
        /// DataMember has no Name here, so data-contract serialization writes Token and DeviceSid,
        /// while the SerializerJosn attribute on the same property carries the lowercase keys token
        /// and device_sid.
        /// </summary>
        [DataMember]
        [SerializerJosn("token", true)]
        public string Token { get; set; }
        [DataMember]
        [SerializerJosn("device_sid", true)]
        public string DeviceSid { get; set; }
    }

    /// <summary>
    /// Mapped only with Newtonsoft JsonProperty and not marked as a data contract. Result is a
    /// string here, whereas the voucher and pay responses below declare result as a bool, so the
    /// two shapes are not interchangeable.
    /// </summary>
    public class OpenPlatformStatusQuery
    {
        [JsonProperty("msg")]
        public string Msg { get; set; }
        [JsonProperty("result")]
        public string Result { get; set; }
        [JsonProperty("data")]
        public OpenStatusModel Data { get; set; }
    }

    public class OpenStatusModel
    {
        [JsonProperty("status")]
        public string Status { get; set; }
    }

    /// <summary>
    /// Id, Name, SellPrice and CateNo come from the payload. Number and IsSelected have no
    /// DataMember, so a serializer that follows the data contract leaves them out; they exist only
    /// as screen state.
    /// </summary>
    [DataContract]
    public class Voucher : NotificationObject
    {
        [IgnoreDataMember]
        private int _number;
        [IgnoreDataMember]
        private bool _isSelected;

        [DataMember(Name = "id")]
        public int Id { get; set; }

        [DataMember(Name = "name")]
        public string Name { get; set; }

        [DataMember(Name = "sell_price")]
        public string SellPrice { get; set; }

        /// <summary>
        /// The setter exits early when the value is unchanged, so PropertyChanged fires only on a
        /// real change, for example 2 to 3 but not 3 to 3.
        /// </summary>
        public int Number
        {
            get { return _number; }
            set
            {
                if (_number == value) return;
                _number = value;
                RaisePropertyChanged(() => Number);
            }
        }

        public bool IsSelected
        {
            get { return _isSelected; }
            set
            {
                if (_isSelected == value) return;
                _isSelected = value;
                RaisePropertyChanged(() => IsSelected);
            }
        }

        /// <summary>
        /// SellPrice and CateNo are kept as strings, so any price maths has to parse SellPrice
        /// first.
        /// </summary>
        [DataMember(Name = "cate_no")]
        public string CateNo { get; set; }

    }

    /// <summary>
    /// Result is a bool and Data is typed as IList, so code reading the response should check
    /// Result before it walks Data, which may be null when the payload omits it.
    /// </summary>
    [DataContract]
    public class VoucherModel
    {
        [DataMember(Name = "result")]
        public bool Result { get; set; }
        [DataMember(Name = "data")]
        public IList<Voucher> Data { get; set; }
        [DataMember(Name = "msg")]
        public string Msg { get; set; }
        [DataMember(Name = "action")]
        public string Action { get; set; }
    }

    [DataContract]
    public class WxOrAliPayModel
    {
        [DataMember(Name = "result")]
        public bool Result { get; set; }
        [DataMember(Name = "data")]
        public WeData Data { get; set; }
        [DataMember(Name = "msg")]
        public string Msg { get; set; }
        [DataMember(Name = "action")]
        public string Action { get; set; }
    }

    [DataContract]
    public class WeData
    {
        [DataMember(Name = "status")]
        public string Status { get; set; }
    }


    /// <summary>
    /// Each property carries both attributes with the same snake_case key, so the data-contract
    /// name and the SerializerJosn key match.
    /// </summary>
    [DataContract]
    public class VoucherSearchModel
    {
        [SerializerJosn("token", true)]
        [DataMember(Name = "token")]
        public string Token { get; set; }

        [SerializerJosn("device_sid", true)]
        [DataMember(Name = "device_sid")]
        public string DeviceSid { get; set; }

        [SerializerJosn("voucher_number", true)]
        [DataMember(Name = "voucher_number")]
        public string VoucherNumber { get; set; }
    }

    /// <summary>
    /// Same three keys as VoucherSearchModel plus two integer fields; both integers default to 0
    /// when not set.
    /// </summary>
    [DataContract]
    public class VoucherCheckModel
    {
        [SerializerJosn("token", true)]
        [DataMember(Name = "token")]
        public string Token { get; set; }

        [SerializerJosn("device_sid", true)]
        [DataMember(Name = "device_sid")]
        public string DeviceSid { get; set; }

        [SerializerJosn("voucher_number", true)]
        [DataMember(Name = "voucher_number")]
        public string VoucherNumber { get; set; }

        [SerializerJosn("times", true)]
        [DataMember(Name = "times")]
        public int Times { get; set; }

        [SerializerJosn("debugtest", true)]
        [DataMember(Name = "debugtest")]
        public int DebugTest { get; set; }
    }


    /// <summary>
    /// 称重菜品
    /// </summary>
    public class WeightModel : NotificationObject
    {
        /// <summary>
        /// Price is read inside the GoodsWeight setter, so it has to hold its final value before
        /// GoodsWeight is assigned; CurrentNumber is computed only at that moment and is not
        /// recomputed when Price changes later.
        /// </summary>
        [DataField("id")]
        public string Id { get; set; }

        [DataField("name")]
        public string Name { get; set; }

        [DataField("unit")]
        public string Unit { get; set; }

        [DataField("goods_id")]
        public string GoodsId { get; set; }

        [DataField("kinds_id")]
        public string KindsId { get; set; }

        [DataField("price")]
        public decimal Price { get; set; }

        [DataField("weight")]
        public string GoodsWeight
        {
            get { return _goodsWeight; }
            // The text is parsed with double.TryParse; unparseable, null, zero or negative input
            // leaves weight at 0 or below and takes the second branch.
            set
            {
                double weight;
                double.TryParse(value, out weight);
               
                if (weight > 0)
                {
                    Status = "已称重";
                    _goodsWeight = value;
                    // Example: Price 12.5 with weight "0.8" gives 10.00, formatted "10.00", and
                    // the replace turns it into "10"; Price 12.35 with weight "2" gives "24.70",
                    // which is kept as is.
                    this.CurrentNumber = (Price * Convert.ToDecimal(weight)).ToString("F2").Replace(".00","");
                }
                else
                {
                    Status = "未称重";
                    // Example: "0.000" or "0.0" is stored as typed, while null, "abc" or "-1"
                    // becomes "0". In every case CurrentNumber is reset to "0".
                    _goodsWeight = value != null && value.StartsWith("0.") ? value : "0";
                    this.CurrentNumber = "0";
                }
                // All three notifications fire on every assignment, even when nothing changed.
                // CurrentNumber and Status are plain auto-properties, so setting them directly
                // elsewhere raises no notification.
                RaisePropertyChanged(()=>GoodsWeight);
                RaisePropertyChanged(() => CurrentNumber);
                RaisePropertyChanged(()=>Status);
            }
        }

        private string _goodsWeight;

        public string CurrentNumber { get; set; }

        //状态 已称重、未称重
        public string Status { get; set; }

    }

    [DataContract]
    public class WeightGoodsModel
    {
        [DataMember(Name = "result")]
        public bool Result { get; set; }

        [DataMember(Name = "data")]
        public WeightGoodsListModel Data { get; set; }

        [DataMember(Name = "msg")]
        public string Msg { get; set; }

        [DataMember(Name = "action")]
        public string Action { get; set; }
    }

    [DataContract]
    public class WeightGoodsListModel
    {
        /// <summary>
        /// Objects built through this constructor start with an empty Goods collection, so adding
        /// items needs no null check.
        /// </summary>
        public WeightGoodsListModel()
        {
            Goods = new ObservableCollection<JsonWeightModel>();
        }
        [DataMember(Name = "goods")]
        public ObservableCollection<JsonWeightModel> Goods { get; set; }
    }

    /// <summary>
    /// 菜品重量的json对象
    /// </summary>
    [DataContract]
    public class JsonWeightModel
    {
        /// <summary>
        /// Carries the same fields as WeightModel, with number mapped to CurrentNumber and an extra
        /// goods_type. GoodsWeight is a plain property here, so no status or amount is derived when
        /// it is set.
        /// </summary>
        [DataMember(Name = "id")]
        public string Id { get; set; }

        [DataMember(Name = "name")]
        public string Name { get; set; }

        [DataMember(Name = "unit")]
        public string Unit { get; set; }

        [DataMember(Name = "goods_id")]
        public string GoodsId { get; set; }

        [DataMember(Name = "kinds_id")]
        public string KindsId { get; set; }

        [DataMember(Name = "price")]
        public decimal Price { get; set; }
        
        [DataMember(Name = "number")]
        public string CurrentNumber { get; set; }

        [DataMember(Name = "status")]
        public string Status { get; set; }

        [DataMember(Name = "goods_type")]
        public string GoodsType { get; set; }

        [DataMember(Name = "weight")]
        public string GoodsWeight { get; set; }
    }

    //优惠券类型
    public enum CouponType
    {
        /// <summary>
        /// No explicit values, so Member is 0, Coupon 1 and Voucher 2, and default(CouponType) is
        /// Member.
        /// </summary>
        Member,
        Coupon,
        Voucher
    }

    //行业类型
    public enum IndustryType
    {
        /// <summary>
        /// The first three values are explicit; Hotel, Retail and Fashion continue from 2 as 3, 4
        /// and 5, and the last two members take 6 and 7.
        /// </summary>
        Hall = 0,
        Takeout = 1,
        Snack = 2,
        // 结账界面按行业区分的其它业态
        Hotel,
        Retail,
        Fashion,
        携程,
        途家
    }

    public enum GetTempGoodKindStatus
    {
       /// <summary>
       /// Unknown is value 0, so a new or default status reads as Unknown until it is set to GetOk
       /// or GetFailed.
       /// </summary>
       Unknown,
        GetOk,
        GetFailed
    }

    /// <summary>
    /// 所有模块返回刷新订单列表按钮的焦点接口
    /// </summary>
    public interface IOrderView
    {
        /// <summary>
        /// Implemented by views so shared code can return keyboard focus to the search box after an
        /// action.
        /// </summary>
        void SetSearchBoxFocus();
    }

    public interface ICouponWindow
    {
        void Shutdown();
        void SetPasswordFocus();
        void SetSearchTextFocus(bool isEnable);
    }

    public interface INetPayWindow
    {
        /// <summary>
        /// rechargeAutoCheckout has no default and must always be passed.
        /// </summary>
        void CloseWindow(bool rechargeAutoCheckout);
        void SetPageStatus(bool isEnable, bool isWeixin);
        /// <summary>
        /// The default of true is taken from this declaration when the call is made through the
        /// interface type, so calling StopCameras() there passes needRestart as true.
        /// </summary>
        void StopCameras(bool needRestart = true);
    }

    public interface IFocusView
    {
        /// <summary>
        /// 包含TextBox的视图焦点处理
        /// </summary>
        void SetViewFocus();
    }

    public interface IWePayWindow
    {
        void CloseWindow();
        void SetPageStatus(bool isEnable);
    }

    public interface IUnitePayWindow
    {
        /// <summary>
        /// Takes the number as a string, so the caller controls its formatting.
        /// </summary>
        void SetKeyboardNum(string num);
    }
}

namespace LorveZo.SqlServiceHelper.Services
{
    /// <summary>
    /// 菜品操作类型，包含7种操作
    /// </summary>
    public enum OperateReasonTypes
    {
        /// <summary>
        /// 退菜
        /// </summary>
        RefundDish = 1,

        /// <summary>
        /// 赠菜
        /// </summary>
        GiveDish = 2,

        /// <summary>
        /// 赠菜取消
        /// </summary>
        CancelGive = 3,

        /// <summary>
        /// 订单取消
        /// </summary>
        CancelOrder = 4,

        /// <summary>
        /// 反结账
        /// </summary>
        AntiCheckout = 5,

        /// <summary>
        /// 换桌
        /// </summary>
        SwitchDesk = 82,

        /// <summary>
        /// 改价
        /// </summary>
        AlterPrice = 83
    }
}
