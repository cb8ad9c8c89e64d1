/*
 * Holds one merchant's profile and settings as a flat set of fields: name and owner, payment
 * fields and switches, takeaway prices and fees, audit and point options, address ids and QR
 * strings. Every property reads and writes its own private field directly, so nothing is derived,
 * validated or shared between fields, and they can be filled in any order. Flags are ints rather
 * than bools, so values other than 0 and 1 are stored as given. Amounts mix int and decimal types,
 * which matters when values are copied or compared.
 */
namespace LorveZo.Service.Core.Entity
{
    public class MerchantsEntity
    {
        #region 字段
        private int _id;

        public int Id
        {
            get { return _id; }
            set { _id = value; }
        }
        private int _user_id;

        public int User_id
        {
            get { return _user_id; }
            set { _user_id = value; }
        }
        private string _name;

        public string Name
        {
            get { return _name; }
            set { _name = value; }
        }
        private int _ticket;

        public int Ticket
        {
            get { return _ticket; }
            set { _ticket = value; }
        }
        /// <summary>
        /// Takeway_earnest_ratio is an int and holds whole numbers only. Converting 2.7m with (int)
        /// gives 2, because the cast truncates toward zero, while Crevertion_earnest_ratio below is
        /// decimal and keeps the fraction.
        /// </summary>
        private int _takeway_earnest_ratio;

        public int Takeway_earnest_ratio
        {
            get { return _takeway_earnest_ratio; }
            set { _takeway_earnest_ratio = value; }
        }
        private decimal _crevertion_earnest_ratio;

        public decimal Crevertion_earnest_ratio
        {
            get { return _crevertion_earnest_ratio; }
            set { _crevertion_earnest_ratio = value; }
        }
        /// <summary>
        /// Pay_seller_email, Pay_partner and Pay_key are plain strings with no format check. They
        /// start null, so a merchant filled in without them reads null, not an empty string.
        /// </summary>
        private string _pay_seller_email;

        public string Pay_seller_email
        {
            get { return _pay_seller_email; }
            set { _pay_seller_email = value; }
        }
        private string _pay_partner;

        public string Pay_partner
        {
            get { return _pay_partner; }
            set { _pay_partner = value; }
        }
        private string _pay_key;

        public string Pay_key
        {
            get { return _pay_key; }
            set { _pay_key = value; }
        }
        /// <summary>
        /// Pay_is_open, like the other int switches here, is not limited to 0 and 1.
        /// </summary>
        private int _pay_is_open;

        public int Pay_is_open
        {
            get { return _pay_is_open; }
            set { _pay_is_open = value; }
        }
        private int _industry_id;

        public int Industry_id
        {
            get { return _industry_id; }
            set { _industry_id = value; }
        }
        private int _is_yd;

        public int Is_yd
        {
            get { return _is_yd; }
            set { _is_yd = value; }
        }
        private int _is_wm;

        public int Is_wm
        {
            get { return _is_wm; }
            set { _is_wm = value; }
        }
        /// <summary>
        /// Count_unit, Count_type and Sn_type are free text with no parsing here and are compared
        /// as strings.
        /// </summary>
        private string _count_unit;

        public string Count_unit
        {
            get { return _count_unit; }
            set { _count_unit = value; }
        }
        private string _count_type;

        public string Count_type
        {
            get { return _count_type; }
            set { _count_type = value; }
        }
        /// <summary>
        /// Logo and Logo_key are kept as separate strings, so setting one leaves the other
        /// unchanged.
        /// </summary>
        private string _logo;

        public string Logo
        {
            get { return _logo; }
            set { _logo = value; }
        }
        private string _logo_key;

        public string Logo_key
        {
            get { return _logo_key; }
            set { _logo_key = value; }
        }
        private int _is_free;

        public int Is_free
        {
            get { return _is_free; }
            set { _is_free = value; }
        }
        /// <summary>
        /// Created and Updated are plain ints that no setter here touches, so they change only when
        /// assigned directly.
        /// </summary>
        private int _created;

        public int Created
        {
            get { return _created; }
            set { _created = value; }
        }
        private int _updated;

        public int Updated
        {
            get { return _updated; }
            set { _updated = value; }
        }
        private string _sn_type;

        public string Sn_type
        {
            get { return _sn_type; }
            set { _sn_type = value; }
        }
        /// <summary>
        /// Takeaway_price, Allow_takeaway_price and Free_takeaway_price are independent decimals
        /// with no ordering checked among them, so a combination such as 0, 50 and 20 is stored as
        /// given.
        /// </summary>
        private decimal _takeaway_price;

        public decimal Takeaway_price
        {
            get { return _takeaway_price; }
            set { _takeaway_price = value; }
        }
        private decimal _allow_takeaway_price;

        public decimal Allow_takeaway_price
        {
            get { return _allow_takeaway_price; }
            set { _allow_takeaway_price = value; }
        }
        private decimal _free_takeaway_price;

        public decimal Free_takeaway_price
        {
            get { return _free_takeaway_price; }
            set { _free_takeaway_price = value; }
        }
        private int _open_member_password;
        /// <summary>
        /// 否开启会员密码登录
        /// </summary>
        public int Open_member_password
        {
            get { return _open_member_password; }
            set { _open_member_password = value; }
        }
        /// <summary>
        /// Lunchbox_Pre_Fee, Lunchbox_Fee_Type and Distribution_Price capitalise each word, unlike
        /// the other properties. Any case-sensitive name-based mapping, such as reflection by name,
        /// must use this exact spelling.
        /// </summary>
        private decimal _lunchbox_pre_fee;
        /// <summary>
        /// 饭盒费用，固定或梯度
        /// </summary>
        public decimal Lunchbox_Pre_Fee
        {
            get { return _lunchbox_pre_fee; }
            set { _lunchbox_pre_fee = value; }
        }
        /// <summary>
        /// Lunchbox_Fee_Type is stored separately from the fee amount, and the class does not apply
        /// it to Lunchbox_Pre_Fee.
        /// </summary>
        private int _lunchbox_fee_type;
        /// <summary>
        /// 饭盒费类型
        /// </summary>
        public int Lunchbox_Fee_Type
        {
            get { return _lunchbox_fee_type; }
            set { _lunchbox_fee_type = value; }
        }
        private decimal _distribution_price;
        /// <summary>
        /// 配送费
        /// </summary>
        public decimal Distribution_Price
        {
            get { return _distribution_price; }
            set { _distribution_price = value; }
        }
        /// <summary>
        /// On_off is an int, so nothing here restricts it to the two values its comment names; a 2
        /// is stored as given.
        /// </summary>
        private int _on_off;
        /// <summary>
        /// on_off 外卖开启1开启 0 关闭
        /// </summary>
        public int On_off
        {
            get { return _on_off; }
            set { _on_off = value; }
        }
        /// <summary>
        /// Point_cost is not applied here, and no conversion between points and amounts happens in
        /// this class.
        /// </summary>
        private decimal _point_cost;
        /// <summary>
        /// 积分换算
        /// </summary>
        public decimal Point_cost
        {
            get { return _point_cost; }
            set { _point_cost = value; }
        }
        /// <summary>
        /// Order_min_amount and Order_max_pre are separate decimals, with no relation checked
        /// between them or against the takeaway prices.
        /// </summary>
        private decimal _order_min_amount;
        /// <summary>
        /// 起送价
        /// </summary>
        public decimal Order_min_amount
        {
            get { return _order_min_amount; }
            set { _order_min_amount = value; }
        }
        private decimal _order_max_pre;
        /// <summary>
        /// 配送范围
        /// </summary>
        public decimal Order_max_pre
        {
            get { return _order_max_pre; }
            set { _order_max_pre = value; }
        }
        /// <summary>
        /// Pad_order_type is a string, unlike the int switches around it, so its values are
        /// compared as text.
        /// </summary>
        private string _pad_order_type;
        /// <summary>
        /// 预点 支付方式
        /// </summary>
        public string Pad_order_type
        {
            get { return _pad_order_type; }
            set { _pad_order_type = value; }
        }
        /// <summary>
        /// Is_open_alipay, Is_open_wxpay and Is_open_yee_wxpay are separate int flags. Setting one
        /// does not clear the others, so several can be nonzero at once.
        /// </summary>
        private int _is_open_alipay;
        /// <summary>
        /// 是否开启支付宝二维码
        /// </summary>
        public int Is_open_alipay
        {
            get { return _is_open_alipay; }
            set { _is_open_alipay = value; }
        }
        private int _is_open_wxpay;
        /// <summary>
        /// 是否开启微信钱包
        /// </summary>
        public int Is_open_wxpay
        {
            get { return _is_open_wxpay; }
            set { _is_open_wxpay = value; }
        }

        private int _is_open_yee_wxpay;
        /// <summary>
        /// 是否开启易宝微信钱包
        /// </summary>
        public int Is_open_yee_wxpay
        {
            get { return _is_open_yee_wxpay; }
            set { _is_open_yee_wxpay = value; }
        }
        /// <summary>
        /// Takeaway_audit and Order_audit are independent int flags that read 0 on a new object.
        /// </summary>
        private int _takeaway_audit;
        /// <summary>
        /// 外卖审核
        /// </summary>
        public int Takeaway_audit
        {
            get { return _takeaway_audit; }
            set { _takeaway_audit = value; }
        }
        private int _order_audit;
        /// <summary>
        /// 订单审核
        /// </summary>
        public int Order_audit
        {
            get { return _order_audit; }
            set { _order_audit = value; }
        }
        /// <summary>
        /// Open_point is kept apart from Point_cost, and neither property reads the other.
        /// </summary>
        private int _open_point;
        /// <summary>
        /// 积分兑换
        /// </summary>
        public int Open_point
        {
            get { return _open_point; }
            set { _open_point = value; }
        }

        /// <summary>
        /// Province_id, City_id and Distric_id are independent ints, with no check tying a district
        /// to its city or a city to its province.
        /// </summary>
        private int _province_id;

        public int Province_id
        {
            get { return _province_id; }
            set { _province_id = value; }
        }
        private int _city_id;

        public int City_id
        {
            get { return _city_id; }
            set { _city_id = value; }
        }
        private int _distric_id;

        public int Distric_id
        {
            get { return _distric_id; }
            set { _distric_id = value; }
        }
        private string _address;

        public string Address
        {
            get { return _address; }
            set { _address = value; }
        }
        private string _custom_name;

        public string Custom_name
        {
            get { return _custom_name; }
            set { _custom_name = value; }
        }
        /// <summary>
        /// Qr_ticket and Qr_url are stored as plain strings, and nothing here builds one from the
        /// other.
        /// </summary>
        private string _qr_ticket;

        public string Qr_ticket
        {
            get { return _qr_ticket; }
            set { _qr_ticket = value; }
        }
        private string _qr_url;

        public string Qr_url
        {
            get { return _qr_url; }
            set { _qr_url = value; }
        }

        /// <summary>
        /// Mei_takeaway_token is a plain string that is null until assigned and is not checked or
        /// transformed here.
        /// </summary>
        private string _mei_takeaway_token;

        public string Mei_takeaway_token
        {
            get { return _mei_takeaway_token; }
            set { _mei_takeaway_token = value; }
        }
        #endregion
    }

}
