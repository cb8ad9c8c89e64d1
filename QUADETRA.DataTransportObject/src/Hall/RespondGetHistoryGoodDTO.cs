using System.Collections.ObjectModel;
using System.Runtime.Serialization;








using System.ComponentModel.DataAnnotations;
using Microsoft.Practices.Prism.ViewModel;

namespace LorveZo.DataTransportObject.Hall
{
    /// <summary>
    /// 显示历史选中的商品菜谱
    /// </summary>
    [DataContract]
    public class RespondGetHistoryGoodDTO
    {
        /// <summary>
        /// Starts with an empty goods collection when built in code.
        /// </summary>
        public RespondGetHistoryGoodDTO()
        {
            Goods=new ObservableCollection<HistoryGoodDTO>();
        }

        /// <summary>
        /// 商品列表
        /// </summary>
        [DataMember(Name = "goods")]
        public ObservableCollection<HistoryGoodDTO> Goods { get; set; }
    }

    /// <summary>
    /// An ordered dish line. Members marked IgnoreDataMember are client-side editing state and
    /// never travel on the wire.
    /// </summary>
    [DataContract]
    public class HistoryGoodDTO 
    {
        /// <summary>
        /// 点菜记录表ID
        /// </summary>
        [DataMember(Name = "id")]
        public string Id { get; set; }

        /// <summary>
        /// 商品菜谱ID
        /// </summary>
        [DataMember(Name = "goods_id")]
        public string GoodId { get; set; }

        /// <summary>
        /// 分类ID
        /// </summary>
        [DataMember(Name = "category_id")]
        public int CategoryId { get; set; }

        /// <summary>
        /// 分类厨房排序
        /// </summary>
        [DataMember(Name = "kitchen_sort")]
        public int KitchenSort { get; set; }

        /// <summary>
        /// 分类名称
        /// </summary>
        [DataMember(Name = "category_name")]
        public string CategoryName { get; set; }

        /// <summary>
        /// 菜谱商品名称
        /// </summary>
        [DataMember(Name = "name")]
        public string Name { get; set; }

        /// <summary>
        /// Raw price text as set; the getter reformats it on every read.
        /// </summary>
        private string _price;

        /// <summary>
        /// 菜谱商品单价
        /// </summary>
        [Required(ErrorMessage = "请输入价格")]
        [RegularExpression(@"^(([0-9]+\.[0-9]*[1-9][0-9]*)|([0-9]*[1-9][0-9]*\.[0-9]+)|([0-9]*[1-9][0-9]*))$", ErrorMessage = "请输入小数")]
        [DataMember(Name = "price")]
        public string Price
        {
            // Normalises to two decimals and drops a whole ".00": "12.5" gives "12.50", "12" gives
            // "12". Unparsable or null text becomes 0, which reads back as "0".
            get
            {
                // The validation pattern above accepts only a positive value, so "0" and "0.0"
                // fail validation even though the getter can return "0".
                double result;
                double.TryParse(_price, out result);
                return result.ToString("F2").Replace(".00","");
            }
            set { _price = value; }
        }

        /// <summary>
        /// 菜谱商品重量
        /// </summary>
        [Required(ErrorMessage = "请输入重量")]
        [RegularExpression(@"^\d(\.\d{1,2})$", ErrorMessage = "请输入小数")]
        [DataMember(Name = "weight")]
        public string Weight { get; set; }

        /// <summary>
        /// 选中的份数
        /// </summary>
        [Required(ErrorMessage = "请输入数量")]
        [RegularExpression(@"^[0-9]*[1-9][0-9]*$", ErrorMessage = "请输入数字")]
        [DataMember(Name = "number")]
        public string Number { get; set; }

        /// <summary>
        /// 商品图片URL
        /// </summary>
        [DataMember(Name = "icon")]
        public string Icon { get; set; }

        /// <summary>
        /// 商品打印状态
        /// </summary>
        [DataMember(Name = "status")]
        public string Status { get; set; }

        /// <summary>
        /// 商品状态
        /// </summary>
        [DataMember(Name = "mark")]
        public string Mark { get; set; }

        /// <summary>
        /// 是否能上传画菜
        /// </summary>
        [DataMember(Name = "huacai_state")]
        public int Huacai_State { get; set; }

        /// <summary>
        /// 商品已上传画菜
        /// </summary>
        [DataMember(Name = "is_huacai")]
        public bool IsHuaCai { get; set; }

        /// <summary>
        /// 商品属性ID
        /// </summary>
        [DataMember(Name = "kinds_id")]
        public string KindId { get; set; }

        /// <summary>
        /// 增加字段 区分普通商品Or特价商品   特价特 goods_type =2  普通 1
        /// </summary>
        [DataMember(Name = "goods_type")]
        public string Goods_type { get; set; }
        /// <summary>
        /// 增加字段 厨打状态 1:打印 2：拒绝
        /// </summary>
        [DataMember(Name = "is_print_kitchen")]
        public int IsPrintKitchen { get; set; }

        /// <summary>
        /// 提醒状态
        /// </summary>
        [DataMember(Name = "reminder_status")]
        public string Reminder_Status { get; set; }


        /// <summary>
        /// 商品编码
        /// </summary>
        [DataMember(Name = "good_sn")]
        public string GoodSn { get; set; }
        
        /// <summary>
        /// 单位
        /// </summary>
        [DataMember(Name = "unit")]
        public string Unit { get; set; }

        
        /// <summary>
        /// 是否为历史商品
        /// </summary>
        [IgnoreDataMember]
        public bool IsNotHistory { get; set; }

        /// <summary>
        /// 是否已修改
        /// </summary>
        [IgnoreDataMember]
        public bool IsModify { get; set; }

        /// <summary>
        /// 状态 add|cancel|give
        /// </summary>
        [IgnoreDataMember]
        public string Action { get; set; }

        /// <summary>
        /// 是否邮走
        /// </summary>
        [IgnoreDataMember]
        public bool IsGive { get; set; }

        /// <summary>
        /// 是否退菜
        /// </summary>
        [IgnoreDataMember]
        public bool IsDelete { get; set; }

        /// <summary>
        /// 已点菜式是否退邮
        /// </summary>
        [IgnoreDataMember]
        public bool IsCancelGive { get; set; }

        /// <summary>
        /// 已点菜是否选中
        /// </summary>
        [IgnoreDataMember]
        public bool IsSelected { get; set; }

        /// <summary>
        /// 是否能修改价格
        /// </summary>
        [IgnoreDataMember]
        public bool AlterPrice { get; set; }

        /// <summary>
        /// 邮菜备注下标
        /// </summary>
        [IgnoreDataMember]
        public int Index { get; set; }

        /// <summary>
        /// retailnumber
        /// </summary>
        [IgnoreDataMember]
        public string RetailNumber { get; set; }

        /// <summary>
        /// 待点菜式数量
        /// </summary>
        [IgnoreDataMember]
        [Required(ErrorMessage = "请输入数量")]
        [RegularExpression(@"^[0-9]*[1-9][0-9]*$", ErrorMessage = "请输入整数")]
        public string CurrentNumber { get; set; }

        /// <summary>
        /// 退菜数量
        /// </summary>
        [IgnoreDataMember]
        [Required(ErrorMessage = "请输入数量")]
        [RegularExpression(@"^[0-9]*[1-9][0-9]*$", ErrorMessage = "请输入整数")]
        public string CurrentCancelNumber { get; set; }
        /// <summary>
        /// 菜谱SN
        /// </summary>
        [IgnoreDataMember]
        public string Sn { get; set; }


        /// <summary>
        /// 多菜组成单菜的列表
        /// </summary>
        [DataMember(Name = "detail_goods")]
        public ObservableCollection<HistoryGoodDetailDTO> Chooses { get; set; }

        /// <summary>
        /// 审核滴单传入
        /// </summary>
        [DataMember(Name = "audit_id")]
        public string AuditId { get; set; }

        /// <summary>
        /// 提醒次数
        /// </summary>
        [DataMember(Name = "reminder_times")]
        public string ReminderTimes { get; set; }

        /// <summary>
        /// 画菜显示提示文字
        /// </summary>
        [DataMember(Name = "operate_from")]
        public string OperateFrom { get; set; }

        /// <summary>
        /// 操作人
        /// </summary>
        [DataMember(Name = "operate_staff_id")]
        public string OperateStaffId { get; set; }

        /// <summary>
        /// 操作人
        /// </summary>
        [DataMember(Name = "operate_user_id")]
        public string OperateUserId { get; set; }

        /// <summary>
        /// 商品操作描述
        /// </summary>
        [DataMember(Name = "operate_remark")]
        public string OperateRemark { get; set; }

        /// <summary>
        /// 记录商品详情
        /// </summary>
        [IgnoreDataMember]
        public ObservableCollection<OrderGoodDetailInfoDTO> ChooseGoodsDetail { get; set; }



        /// <summary>
        /// 加入库存，UWP使用，
        /// 判断减库存时，使用字段
        /// </summary>
        [DataMember(Name = "join_store")]
        public bool JoinStore { get; set; }

        /// <summary>
        /// 判断是否有set_meals组合项 1:是 0：不是
        /// </summary>
        [DataMember]
        public int Has_Component { get; set; }

        /// <summary>
        /// 商品菜谱会员价
        /// </summary>
        [DataMember(Name = "member_price")]
        public decimal MemberPrice { get; set; }

        /// <summary>
        /// 会员价类型
        /// </summary>
        [DataMember(Name = "member_price_type")]
        public string Member_price_type { get; set; }

        /// <summary>
        /// 菜谱分类的会员价折扣类型
        /// </summary>
        public string Kind_Member_Price_Type { get; set; }

        /// <summary>
        /// 单品编辑价格时临时修改单价
        /// </summary>
        public decimal CustomPrice = 0;

        /// <summary>
        /// 是否是临时商品
        /// </summary>
        [DataMember(Name = "is_temp_goods")]
        public bool Is_temp_goods { get; set; }
    }
}
