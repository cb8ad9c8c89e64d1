/*
 * Holds one order as private fields behind plain get/set properties, with no logic. Every price,
 * rate, flag and status code is stored exactly as given; nothing is recomputed, cross-checked or
 * validated. Unlike the push models, no property carries a JsonProperty attribute, so how JSON
 * keys reach these properties depends on the serializer's own name matching. Newtonsoft.Json, for
 * example, matches a key such as order_id to Order_id without regard to case when reading, while
 * DataContractJsonSerializer needs the exact name. Money values are floats, status values are
 * ints, and the parsed detail and the raw detail sit in separate properties.
 */
using ElemeLib.Models.Enums;
using System;

namespace ElemeLib.Models
{
    /// <summary>
    /// 订单Model
    /// 
    /// ** CONSTANT PROPERTY accept **
    ///
    /// ACCEPTED_ACCEPT 接受
    /// ACCEPTED_REJECT 拒绝
    ///
    ///  **   CONSTANT PROPERTY cancel_code    **
    ///
    /// 取消冻结订单的原因代码:
    /// 
    /// Code	Meaning
    /// 23	    产品已售完
    /// 24	    订单配送超出服务范围
    /// 25	    无法联系上用户
    /// 26	    用户恶意下单
    /// 27	    未在规定时间内确认订单,订单关闭
    /// 31	    未按送达时间要求下单
    /// 32	    店内忙，暂不能接单
    /// 34	    配送员无法及时配送
    /// 36	    订单已无法配送
    /// 37	    餐厅物料不足（食品材料
    /// 38	    缺少打包餐盒
    /// 39	    缺少纸巾、吸管等配餐物料
    /// 10	    创建订单失败
    /// Cancel_(Enum):BUSINESS_CANCELED: 商家取消配送订单
    /// 
    /// ** CONSTANT PROPERTY deliver_status **
    ///
    /// DELIVER_STATUS_WAIT_CONFIRM 待确认
    /// DELIVER_STATUS_WAIT_SEND 待送出
    /// DELIVER_STATUS_WAIT_ACCEPT 待接单
    /// DELIVER_STATUS_WAIT_DELIVER 待配送
    /// DELIVER_STATUS_DELIVERING 配 送 中
    /// DELIVER_STATUS_SENDING_BACK 退回中
    /// DELIVER_STATUS_SENT 已送达
    /// DELIVER_STATUS_CANCELED 已取消(饿了么发起的配送取消,只有
    /// DELIVER_STATUS_WAIT_DELIVER 在    和
    /// DELIVER_STATUS_WAIT_HIBORN DELIVER_STATUS_WAIT_HIBORN
    /// 才有发起取消的权限)
    /// 
    /// --> CONSTANT PROPERTY online_payment <--
    /// PAYMENT_STATUS_COD  0 货到付款
    /// PAYMENT_STATUS_ONLINE  1 已在线支付
    ///
    /// --> CONSTANT PROPERTY status <--
    ///STATUS_VALIDATING 0 正在校验
    ///STATUS_UNPROCESSED 1 未处理
    ///STATUS_ACCEPTED 2 已接受
    ///STATUS_REJECT 3 已拒单
    ///STATUS_ZHIPEISHANGDUIQUEREN 4 等待配送(配送商待确认)
    ///STATUS_ZHIPEISHANGQUEREN 5 等待配送(配送商已接受)
    ///STATUS_PEISONGYUANZHAOLINZHONG 6 配送员招领中
    ///STATUS_PEISONGYUANDAODIAN 7 配送员到店
    ///STATUS_PEISONGYUANJAICAN 8 配送员就餐
    ///STATUS_PEISONGYUANSONGCAN 9 配送员送餐中
    ///STATUS_DELIVERED 10 完成
    ///STATUS_CANCELED 11 已取消(顾客取消)
    ///STATUS_TIMEOUT_CANCELED 12 已取消(超时未支付自动取消)
    ///STATUS_REJECT_BY_SYS 13 已拒单(超时系统拒单)
    ///STATUS_REFUNDING 14 已退款待商家同意(顾客申请退款)
    ///STATUS_SYSTEM_AUTO_REFUND 15 下单后，商家未确认退单,15分钟后系统自动退款
    ///STATUS_INVALID 16 异常订单
    /// </summary>
    public class Order
    {
        /// <summary>
        /// Holds a parsed detail object of type OrderDetail.Detail. It is filled independently of
        /// the untyped Detail property further down, so setting one leaves the other unchanged.
        /// </summary>
        private OrderDetail.Detail orderDetail;

        public OrderDetail.Detail OrderDetail
        {
            get { return orderDetail; }
            set { orderDetail = value; }
        }

        /// <summary>
        /// 地址,本地的配送地址信息
        /// </summary>
        private string address;
        /// <summary>
        /// Kept apart from Delivery_poi_address and Delivery_geo. The class never copies one into
        /// another, so code that needs the delivery location must choose which field it reads.
        /// </summary>
        public string Address
        {
            get
            {
                return address;
            }
            set
            {
                address = value;
            }
        }

        /// <summary>
        /// 下单时间
        /// </summary>
        private DateTime created_at;
        /// <summary>
        /// DateTime is a value type, so an order whose time was never set reads as
        /// DateTime.MinValue rather than null. The Kind of the value is whatever the deserializer
        /// produced.
        /// </summary>
        public DateTime Created_at
        {
            get
            {
                return created_at;
            }
            set
            {
                created_at = value;
            }
        }

        /// <summary>
        /// 该值与created_at相等
        /// </summary>
        private DateTime active_at;
        /// <summary>
        /// Nothing here copies Created_at into this field; if the two must be equal, the code that
        /// fills the order has to set both.
        /// </summary>
        public DateTime Active_at
        {
            get
            {
                return active_at;
            }
            set
            {
                active_at = value;
            }
        }

        /// <summary>
        /// 配送费金额
        /// </summary>
        private float deliver_fee;
        /// <summary>
        /// Stored as sent and not added into Total_price by this class.
        /// </summary>
        public float Deliver_fee
        {
            get
            {
                return deliver_fee;
            }
            set
            {
                deliver_fee = value;
            }
        }

        /// <summary>
        /// 配送时间，为空代表立即送出
        /// </summary>
        private DateTime? deliver_time;
        /// <summary>
        /// Null is the meaningful value for an immediate order. Test HasValue before reading Value,
        /// which throws InvalidOperationException when there is no value.
        /// </summary>
        public DateTime? Deliver_time
        {
            get
            {
                return deliver_time;
            }
            set
            {
                deliver_time = value;
            }
        }


        /// <summary>
        /// 配送状态
        /// </summary>
        private int deliver_status;
        /// <summary>
        /// Kept as a raw int with no range check. The class summary names the delivery states but
        /// gives no numbers for them, and this field accepts any integer.
        /// </summary>
        public int Deliver_status
        {
            get
            {
                return deliver_status;
            }
            set
            {
                deliver_status = value;
            }
        }

        ///配送备注
        private string description;
        public string Description
        {
            get
            {
                return description;
            }
            set
            {
                description = value;
            }
        }

        /// <summary>
        /// 商品详情
        /// </summary>
        private object detail;
        /// <summary>
        /// Typed as object, so whatever the deserializer produces for the item list lands here
        /// unconverted; with Newtonsoft.Json a JSON array or object becomes a JArray or JObject.
        /// Callers must cast or re-parse it.
        /// </summary>
        public object Detail
        {
            get
            {
                return detail;
            }
            set
            {
                detail = value;
            }
        }

        /// <summary>
        /// 发票
        /// </summary>
        private string invoice;
        /// <summary>
        /// Held as a plain string and not tied to the Invoiced flag; it may be null even when
        /// Invoiced is 1.
        /// </summary>
        public string Invoice
        {
            get
            {
                return invoice;
            }
            set
            {
                invoice = value;
            }
        }


        /// <summary>
        /// 订单类型,1-预订单，0-及时单
        /// </summary>
        private bool is_book;
        /// <summary>
        /// Held as bool, so true stands for 1 (booked ahead) and false for 0 (deliver now). A
        /// default-constructed order therefore reads as an immediate one.
        /// </summary>
        public bool Is_book
        {
            get
            {
                return is_book;
            }
            set
            {
                is_book = value;
            }
        }


        /// <summary>
        /// 是否是在线支付
        /// PAYMENT_STATUS_COD  0 货到付款
        /// PAYMENT_STATUS_ONLINE  1 已在线支付
        /// </summary>
        private bool is_online_paid;
        /// <summary>
        /// true corresponds to PAYMENT_STATUS_ONLINE (1) and false to PAYMENT_STATUS_COD (0), so an
        /// order never filled in reads as cash on delivery.
        /// </summary>
        public bool Is_online_paid
        {
            get
            {
                return is_online_paid;
            }
            set
            {
                is_online_paid = value;
            }
        }


        /// <summary>
        /// 饿了么订单号
        /// </summary>
        private long order_id;
        /// <summary>
        /// A 64-bit id, so it compares directly with the long Eleme_order_id of the push models.
        /// NewOrdersPush and NewOrderIdsRsp carry ids as strings, which need long.Parse before
        /// comparing.
        /// </summary>
        public long Order_id
        {
            get
            {
                return order_id;
            }
            set
            {
                order_id = value;
            }
        }

        /// <summary>
        /// 电话列表,第n项是订餐时的电话
        /// </summary>
        private string[] phone_list;
        /// <summary>
        /// The array may be null or empty and nothing here picks out an entry, so callers must
        /// check bounds before indexing.
        /// </summary>
        public string[] Phone_list
        {
            get
            {
                return phone_list;
            }
            set
            {
                phone_list = value;
            }
        }

        /// <summary>
        /// 本地的餐馆ID
        /// </summary>
        private int restaurant_id;
        /// <summary>
        /// An int while Tp_restaurant_id is a string, so matching them needs a conversion, and a
        /// mismatch between them is an expected case rather than an error.
        /// </summary>
        public int Restaurant_id
        {
            get
            {
                return restaurant_id;
            }
            set
            {
                restaurant_id = value;
            }
        }


        /// <summary>
        /// 店铺名称
        /// </summary>
        private string restaurant_name;
        public string Restaurant_name
        {
            get
            {
                return restaurant_name;
            }
            set
            {
                restaurant_name = value;
            }
        }

        
        
        /// <summary>
        /// 推送给饿了么商户ID。
        /// 此值为推单时记录的饿了么店铺ID，可能会出现与restaurant_id不一致的现象(第一次授权店铺或顾客修改商品后)。
        /// </summary>
        private string tp_restaurant_id;
        public string Tp_restaurant_id
        {
            get
            {
                return tp_restaurant_id;
            }
            set
            {
                tp_restaurant_id = value;
            }
        }



        /// <summary>
        /// 本条订单在饿了么的订餐流水号
        /// </summary>
        private int restaurant_number;
        /// <summary>
        /// A per-restaurant sequence number kept as an int; it is separate from Order_id and not
        /// unique across restaurants on its own.
        /// </summary>
        public int Restaurant_number
        {
            get
            {
                return restaurant_number;
            }
            set
            {
                restaurant_number = value;
            }
        }


        /// <summary>
        /// 订单状态
        ///    OrderStatus.STATUS_VALIDATING// 0 正在校验
        ///    OrderStatus.STATUS_UNPROCESSED// 1 未处理
        ///    OrderStatus.STATUS_ACCEPTED// 2 已接受
        ///    OrderStatus.STATUS_REJECT// 3 已拒单
        ///   OrderStatus.STATUS_ZHIPEISHANGDUIQUEREN// 4 等待配送(配送商待确认)
        ///   OrderStatus.STATUS_ZHIPEISHANGQUEREN// 5 等待配送(配送商已接受)
        ///   OrderStatus.STATUS_PEISONGYUANZHAOLINZHONG// 6 配送员招领中
        ///   OrderStatus.STATUS_PEISONGYUANDAODIAN// 7 配送员到店
        ///   OrderStatus.STATUS_PEISONGYUANJAICAN// 8 配送员就餐
        ///   OrderStatus.STATUS_PEISONGYUANSONGCAN// 9 配送员送餐中
        ///   OrderStatus.STATUS_DELIVERED// 10 完成
        ///   OrderStatus.STATUS_CANCELED // 11 已取消(顾客取消)
        ///   OrderStatus.STATUS_TIMEOUT_CANCELED // 12 已取消(超时未支付自动取消)
        ///   OrderStatus.STATUS_REJECT_BY_SYS // 13 已拒单(超时系统拒单)
        ///   OrderStatus.STATUS_REFUNDING// 14 已退款待商家同意(顾客申请退款)
        ///   OrderStatus.STATUS_SYSTEM_AUTO_REFUND// 15 下单后，商家未确认退单,15分钟后系统自动退款
        ///    OrderStatus.STATUS_INVALID// 16 异常订单
        /// </summary>
        private int status_code;
        /// <summary>
        /// Accepts any int. Code that switches on it should keep a default branch for values
        /// outside the 0 to 16 listed above.
        /// </summary>
        public int Status_code
        {
            get
            {
                return status_code;
            }
            set
            {
                status_code = value;
            }
        }

        /// <summary>
        /// 顾客ID
        /// </summary>
        private int user_id;
        /// <summary>
        /// User_id, User_name and Consignee are set independently; none is filled from another
        /// here.
        /// </summary>
        public int User_id
        {
            get
            {
                return user_id;
            }
            set
            {
                user_id = value;
            }
        }


        /// <summary>
        /// 顾客名称
        /// </summary>
        private string user_name;
        public string User_name
        {
            get
            {
                return user_name;
            }
            set
            {
                user_name = value;
            }
        }


        /// <summary>
        /// 订单总价
        /// </summary>
        private float total_price;
        /// <summary>
        /// Nothing ties Total_price to Original_price, Deliver_fee, Package_fee or the discount
        /// fields. Each is stored as sent and no sum is checked.
        /// </summary>
        public float Total_price
        {
            get
            {
                return total_price;
            }
            set
            {
                total_price = value;
            }
        }



        /// <summary>
        /// 菜品金额
        /// </summary>
        private float original_price;
        public float Original_price
        {
            get
            {
                return original_price;
            }
            set
            {
                original_price = value;
            }
        }


        /// <summary>
        /// 顾客姓名
        /// </summary>
        private string consignee;
        public string Consignee
        {
            get
            {
                return consignee;
            }
            set
            {
                consignee = value;
            }
        }



        /// <summary>
        /// 配送地点的geohash编码
        /// </summary>
        private string delivery_geo;
        /// <summary>
        /// Kept as the encoded string; nothing here decodes it into coordinates.
        /// </summary>
        public string Delivery_geo
        {
            get
            {
                return delivery_geo;
            }
            set
            {
                delivery_geo = value;
            }
        }


        /// <summary>
        /// 配送地址
        /// </summary>
        private string delivery_poi_address;
        public string Delivery_poi_address
        {
            get
            {
                return delivery_poi_address;
            }
            set
            {
                delivery_poi_address = value;
            }
        }


        /// <summary>
        /// 是否需要发票 表示需要发票
        /// INVOICE_NEED (1 表示需要发票)
        /// INVOICE_IGNORE (0 表示忽略发票)
        ///  INVOICE_DUMMY (-1表示发票不适用)
        /// </summary>
        private int invoiced;
        /// <summary>
        /// A three-valued int, so test against 1 explicitly: -1 is non-zero yet means not
        /// applicable.
        /// </summary>
        public int Invoiced
        {
            get
            {
                return invoiced;
            }
            set
            {
                invoiced = value;
            }
        }

        /// <summary>
        /// 总收益
        /// 餐厅总收益（已经扣除所有平台服务费）＝“商品总额（原始价格）” –“商家活动” + “顾客红包”；
        ///“餐厅服务费金额” = “餐厅总收益” * “餐厅服务费比例”
        /// </summary>
        private float income;
        /// <summary>
        /// Not computed here. As a worked case of the formula above, dishes worth 100, merchant
        /// activity of 10 and a red packet of 5 give an income of 95; a service rate of 0.1 then
        /// gives a service fee of 9.5.
        /// </summary>
        public float Income
        {
            get
            {
                return income;
            }
            set
            {
                income = value;
            }
        }

        /// <summary>
        /// 饿了么服务费比例
        /// </summary>
        private float service_rate;
        /// <summary>
        /// Used as a multiplier in that formula, so it is a fraction (0.1 for ten percent) rather
        /// than a whole percentage.
        /// </summary>
        public float Service_rate
        {
            get
            {
                return service_rate;
            }
            set
            {
                service_rate = value;
            }
        }


        /// <summary>
        /// 饿了么服务费
        /// </summary>
        private float service_fee;
        /// <summary>
        /// Stored separately from Service_rate and Income; the class does not derive it from them.
        /// </summary>
        public float Service_fee
        {
            get
            {
                return service_fee;
            }
            set
            {
                service_fee = value;
            }
        }


        /// <summary>
        /// 顾客红包
        /// </summary>
        private float hongbao;
        /// <summary>
        /// Added to income in the formula above, but stored only; no total is updated when it is
        /// set.
        /// </summary>
        public float Hongbao
        {
            get
            {
                return hongbao;
            }
            set
            {
                hongbao = value;
            }
        }


        /// <summary>
        /// 打包费
        /// </summary>
        private float package_fee;
        /// <summary>
        /// Non-nullable here, unlike Restaurant.Packing_fee, so a missing value reads as 0.
        /// </summary>
        public float Package_fee
        {
            get
            {
                return package_fee;
            }
            set
            {
                package_fee = value;
            }
        }


        /// <summary>
        /// 商家活动总额
        /// </summary>
        private float activity_total;
        /// <summary>
        /// The amount subtracted in the income formula above; it is not checked against
        /// Original_price.
        /// </summary>
        public float Activity_total
        {
            get
            {
                return activity_total;
            }
            set
            {
                activity_total = value;
            }
        }


        /// <summary>
        /// 商家分摊比例
        /// 每月底结算时，本项格式为"0.78"，代表78%，商家支付企业、商家这部分订单的78%。
        /// </summary>
        private float restaurant_part;
        /// <summary>
        /// Stored as a float, so the "0.78" format in the comment means the value 0.78 here, not
        /// 78.
        /// </summary>
        public float Restaurant_part
        {
            get
            {
                return restaurant_part;
            }
            set
            {
                restaurant_part = value;
            }
        }

        /// <summary>
        /// 饿了么分摊比例
        ///每月底结算时，本项格式为"0.22",代表22%，饿了么支付企业、商家这部分订单的22%。
        ///注：当积分支付订单时，赠送的积分额度在饿了么方出，不在商家出。
        /// </summary>
        private float eleme_part;
        /// <summary>
        /// Not checked against Restaurant_part. In the comments' example 0.78 and 0.22 add up to 1,
        /// but any pair of values is accepted.
        /// </summary>
        public float Eleme_part
        {
            get
            {
                return eleme_part;
            }
            set
            {
                eleme_part = value;
            }
        }
    }
}
