/*
 * Holds one restaurant's profile as private fields behind plain get/set properties, with no logic.
 * Every value is stored as received; no time string, bitmap, geometry or rating list is parsed or
 * validated here. No property has a JSON attribute, so key binding relies on the serializer's own
 * name matching. The class is marked [Serializable], and DataContractJsonSerializer, as used in
 * JsonConvertHelper, handles such a type by its fields, so the JSON keys are the private field
 * names such as address_text and busy_level rather than the property names. Flags mix int and
 * bool, so check each field's type before comparing.
 */
using System;
using System.Collections.Generic;
using Newtonsoft.Json;

namespace ElemeLib.Models
{
    /// <summary>
    /// 餐厅实体类
    ///<para>
    ///属性值说明参考
    /// https://open-api-sandbox.shop.ele.me/home/document/document_doc#/api_interface/restaurant
    ///</para> 
    /// </summary>
    [Serializable]
    public class Restaurant
    {
        private string address_text;
        public string Address_text
        {
            get
            {
                return address_text;
            }
            set
            {
                address_text = value;
            }
        }

        /// <summary>
        /// 代理费用比例
        /// </summary>
        private string agent_fee;
        /// <summary>
        /// A ratio held as a string, so any arithmetic first needs a parse with a culture whose
        /// decimal point is '.'.
        /// </summary>
        public string Agent_fee
        {
            get
            {
                return agent_fee;
            }
            set
            {
                agent_fee = value;
            }
        }

        /// <summary>
        /// 忙碌程度,取值:"fully_booked"-超频,"busy"-忙碌,"normal"-空闲,"unknown"-未知
        /// </summary>
        private string busy_level;
        /// <summary>
        /// Any string is accepted. Compare with ordinal equality against the four listed values,
        /// and expect null when the key is absent.
        /// </summary>
        public string Busy_level
        {
            get
            {
                return busy_level;
            }
            set
            {
                busy_level = value;
            }
        }

        /// <summary>
        /// 城市 ID
        /// </summary>
        private int city_id;
        public int City_id
        {
            get
            {
                return city_id;
            }
            set
            {
                city_id = value;
            }
        }


        /// <summary>
        /// 城市的英文缩写
        /// </summary>
        private string city_code;
        /// <summary>
        /// City_code and City_id are set independently; neither is derived from the other here.
        /// </summary>
        public string City_code
        {
            get
            {
                return city_code;
            }
            set
            {
                city_code = value;
            }
        }

        /// <summary>
        /// 为空代表餐厅开放时间内,否则代表关店通知的关闭说明
        /// </summary>
        private string close_description;
        /// <summary>
        /// Test with string.IsNullOrEmpty rather than a null check alone, since either null or an
        /// empty string can mean the restaurant is within its opening hours.
        /// </summary>
        public string Close_description
        {
            get
            {
                return close_description;
            }
            set
            {
                close_description = value;
            }
        }

        /// <summary>
        /// 起送价
        /// </summary>
        private float deliver_amount;
        /// <summary>
        /// The minimum order is stored as a float and is not compared with any order total here.
        /// </summary>
        public float Deliver_amount
        {
            get
            {
                return deliver_amount;
            }
            set
            {
                deliver_amount = value;
            }
        }

        /// <summary>
        /// 配送范围介绍
        /// </summary>
        private string deliver_description;
        public string Deliver_description
        {
            get
            {
                return deliver_description;
            }
            set
            {
                deliver_description = value;
            }
        }


        /// <summary>
        /// 配送范围多边形坐标的geojson字串
        /// </summary>
        private object deliver_geojson;
        /// <summary>
        /// Typed as object, so the geojson arrives in whatever form the deserializer gives an
        /// untyped member; no geometry is parsed or checked here.
        /// </summary>
        public object Deliver_geojson
        {
            get
            {
                return deliver_geojson;
            }
            set
            {
                deliver_geojson = value;
            }
        }


        /// <summary>
        /// 配送耗费时间
        /// </summary>
        private int deliver_spent;
        /// <summary>
        /// Held as an int with no unit attached in this class and not used in any calculation here.
        /// </summary>
        public int Deliver_spent
        {
            get
            {
                return deliver_spent;
            }
            set
            {
                deliver_spent = value;
            }
        }


        /// <summary>
        /// 描述信息
        /// </summary>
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
        /// 特色标签
        /// </summary>
        private string flavors;
        public string Flavors
        {
            get
            {
                return flavors;
            }
            set
            {
                flavors = value;
            }
        }

        /// <summary>
        /// 商家图片
        /// </summary>
        private string image_url;
        public string Image_url
        {
            get
            {
                return image_url;
            }
            set
            {
                image_url = value;
            }
        }

        /// <summary>
        /// 是否支持发票
        /// </summary>
        private int invoice;
        /// <summary>
        /// An int, like Is_bookable, Is_phone_hidden, Is_premium and Is_time_ensure, whereas
        /// Is_open and Support_online are bool, so these int flags must be compared against a
        /// number.
        /// </summary>
        public int Invoice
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
        /// 起开发票金额
        /// </summary>
        private float invoice_min_amount;
        /// <summary>
        /// Not enforced against any order; applying this minimum is up to the caller.
        /// </summary>
        public float Invoice_min_amount
        {
            get
            {
                return invoice_min_amount;
            }
            set
            {
                invoice_min_amount = value;
            }
        }


        /// <summary>
        /// 是否可预定
        /// </summary>
        private int is_bookable;
        public int Is_bookable
        {
            get
            {
                return is_bookable;
            }
            set
            {
                is_bookable = value;
            }
        }

        /// <summary>
        /// Kept as an opaque string; nothing in this class decodes its bits.
        /// </summary>
        private string open_time_bitmap;
        public string Open_time_bitmap
        {
            get
            {
                return open_time_bitmap;
            }
            set
            {
                open_time_bitmap = value;
            }
        }

        /// <summary>
        /// Like Open_time_bitmap, stored unparsed and never checked against Open_time_bitmap or
        /// Deliver_time.
        /// </summary>
        private string book_time_bitmap;
        public string Book_time_bitmap
        {
            get
            {
                return book_time_bitmap;
            }
            set
            {
                book_time_bitmap = value;
            }
        }



        /// <summary>
        /// 配送时间 dict 格式，([start, end],[start, end],[start, end]…)这样的3D数组，end代表餐厅服务范围的结束时间，
        /// 如果大于当日24点，则向前加24小时。每天可提前一周订购，通过将当前时间加上7天，与end比较判断可否预订，如果大于，则不可。
        /// 结果格式： [[660, 960], [1260, 1439]]
        /// </summary>
        private List<string> deliver_time;
        /// <summary>
        /// Each element is held as a string. Nothing here parses the start and end values or
        /// applies the 24-hour wrap or the seven-day booking check described above, so any caller
        /// relying on them must do so itself.
        /// </summary>
        public List<string> Deliver_time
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
        /// 店铺是否营业
        /// </summary>
        private bool is_open;
        /// <summary>
        /// Not kept in step with Close_description or Serving_time; each is stored as received.
        /// </summary>
        public bool Is_open
        {
            get
            {
                return is_open;
            }
            set
            {
                is_open = value;
            }
        }

        /// <summary>
        /// 电话号码是否隐藏。美团隐藏电话后，顾客下单时给到饿了么的电话是隔离的手机号，拨打该号码会被直接挂断。
        /// 若该项为1，说明当前餐厅在饿了么后台配置打开了【隐藏电话】。商户侧应尽快判断隔离电话是否可用并做出响应处理。
        /// </summary>
        private int is_phone_hidden;
        /// <summary>
        /// An int flag, so compare it with 1; an absent key leaves it at 0.
        /// </summary>
        public int Is_phone_hidden
        {
            get
            {
                return is_phone_hidden;
            }
            set
            {
                is_phone_hidden = value;
            }
        }

        /// <summary>
        /// 是否是品牌商家
        /// </summary>
        private int is_premium;
        public int Is_premium
        {
            get
            {
                return is_premium;
            }
            set
            {
                is_premium = value;
            }
        }

        /// <summary>
        /// 是否准时达商户
        /// </summary>
        private int is_time_ensure;
        public int Is_time_ensure
        {
            get
            {
                return is_time_ensure;
            }
            set
            {
                is_time_ensure = value;
            }
        }

        /// <summary>
        /// 准时达商家详情
        /// </summary>
        private string time_ensure_full_description;
        /// <summary>
        /// Stored whether or not Is_time_ensure is set; the class does not clear one when the other
        /// changes.
        /// </summary>
        public string Time_ensure_full_description
        {
            get
            {
                return time_ensure_full_description;
            }
            set
            {
                time_ensure_full_description = value;
            }
        }

        /// <summary>
        /// 商家纬度
        /// </summary>
        private float latitude;
        public float Latitude
        {
            get
            {
                return latitude;
            }
            set
            {
                latitude = value;
            }
        }


        /// <summary>
        /// 商家经度
        /// </summary>
        private float longitude;
        public float Longitude
        {
            get
            {
                return longitude;
            }
            set
            {
                longitude = value;
            }
        }


        /// <summary>
        /// 商家电话
        /// </summary>
        private string mobile;
        /// <summary>
        /// Mobile and Phone are separate fields with no fallback between them, and either may be
        /// null.
        /// </summary>
        public string Mobile
        {
            get
            {
                return mobile;
            }
            set
            {
                mobile = value;
            }
        }


        /// <summary>
        /// 免配送费起送价
        /// </summary>
        private float no_agent_fee_total;
        /// <summary>
        /// Stored only; no order total is compared with it here.
        /// </summary>
        public float No_agent_fee_total
        {
            get
            {
                return no_agent_fee_total;
            }
            set
            {
                no_agent_fee_total = value;
            }
        }


        /// <summary>
        /// 评分
        /// </summary>
        private List<int> num_ratings;
        /// <summary>
        /// A list that may be null when the key is absent; no total or average is computed here.
        /// </summary>
        public List<int> Num_ratings
        {
            get
            {
                return num_ratings;
            }
            set
            {
                num_ratings = value;
            }
        }


        /// <summary>
        /// 订单模式, 4：订单轧平平台 1：平台轧平订单 5 ： 饿了么在线支付订单必须在线支付
        /// </summary>
        private int order_mode;
        /// <summary>
        /// Stored as a raw int. Only the three listed values have a meaning in the comment, and the
        /// setter accepts any other.
        /// </summary>
        public int Order_mode
        {
            get
            {
                return order_mode;
            }
            set
            {
                order_mode = value;
            }
        }

        /// <summary>
        /// 提供 3 种付款方式
        /// 0 仅线下支付
        /// 1 用户自主选择
        /// 2 仅线上支付
        /// </summary>
        private int online_payment;
        /// <summary>
        /// Three-valued, so 1 does not mean online only. It is independent of the bool
        /// Support_online, and the class keeps no rule between the two.
        /// </summary>
        public int Online_payment
        {
            get
            {
                return online_payment;
            }
            set
            {
                online_payment = value;
            }
        }


        /// <summary>
        /// 店铺电话
        /// </summary>
        private string phone;
        public string Phone
        {
            get
            {
                return phone;
            }
            set
            {
                phone = value;
            }
        }


        /// <summary>
        /// 活动项目
        /// </summary>
        private string promotion_info;
        public string Promotion_info
        {
            get
            {
                return promotion_info;
            }
            set
            {
                promotion_info = value;
            }
        }


        /// <summary>
        /// 最近热门度
        /// </summary>
        private int recent_food_popularity;
        public int Recent_food_popularity
        {
            get
            {
                return recent_food_popularity;
            }
            set
            {
                recent_food_popularity = value;
            }
        }


        /// <summary>
        /// 商家名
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
        /// 饿了么店铺链接
        /// </summary>
        private string restaurant_murl;
        /// <summary>
        /// Kept as received; the class does not build or check the link.
        /// </summary>
        public string Restaurant_murl
        {
            get
            {
                return restaurant_murl;
            }
            set
            {
                restaurant_murl = value;
            }
        }


        /// <summary>
        /// 例子：用来判断当前店铺是否是否超偏
        /// </summary>
        private List<string> serving_time;
        /// <summary>
        /// Held as raw strings and not parsed; no check of the current time against them is made
        /// here.
        /// </summary>
        public List<string> Serving_time
        {
            get
            {
                return serving_time;
            }
            set
            {
                serving_time = value;
            }
        }

        /// <summary>
        /// 是否支持在线支付
        /// </summary>
        private bool support_online;
        public bool Support_online
        {
            get
            {
                return support_online;
            }
            set
            {
                support_online = value;
            }
        }


        /// <summary>
        /// 店铺分类
        /// </summary>
        private int service_category;
        public int Service_category
        {
            get
            {
                return service_category;
            }
            set
            {
                service_category = value;
            }
        }

        /// <summary>
        /// 打包费
        /// </summary>
        private float? packing_fee;
        /// <summary>
        /// Nullable, so an absent fee (null) stays distinct from a fee of 0. Use HasValue or
        /// GetValueOrDefault() before arithmetic, because a null in an arithmetic expression makes
        /// the result null.
        /// </summary>
        public float? Packing_fee
        {
            get
            {
                return packing_fee;
            }
            set
            {
                packing_fee = value;
            }
        }

        /// <summary>
        /// 餐厅id,此id为本次授权获得的input.shopId,即"获取授权码"章节中对应 API 的入参 shop_id。授权绑定多个店铺的情况，每次要确认对应的餐厅 ID
        /// </summary>
        private int restaurant_id;
        /// <summary>
        /// When one authorization covers several shops, match on this id rather than Inner_id,
        /// which by its comment is not unique per restaurant.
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
        /// 内部标识ID。此ID在饿了么开放平台唯一，但在餐厅维度不唯一
        /// </summary>
        private int inner_id;
        /// <summary>
        /// An int like Restaurant_id, but a different id; nothing here maps one to the other.
        /// </summary>
        public int Inner_id
        {
            get
            {
                return inner_id;
            }
            set
            {
                inner_id = value;
            }
        }
    }
}
