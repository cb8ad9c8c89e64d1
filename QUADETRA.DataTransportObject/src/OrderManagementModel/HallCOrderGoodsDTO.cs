/*
 * Carries one line of an open hall bill between client and server. HallCOrderGoodsDTO pairs the
 * order-line record (HallCOrderGoodItemsDTO) with the dish data (HallCGoodDTO) and an employee
 * object, under the wire names "COrderGood", "CGood" and "Employee". Each wire field is bound by
 * its DataMember Name, not by the property name, so a property can be renamed freely but changing
 * a Name breaks the contract. Prices and quantities travel as strings and must be parsed before
 * any arithmetic. OperationType and SubTotal have no DataMember, so they live only on the client
 * and are never written or read.
 */
using System.Xml.Serialization;
using System.ComponentModel.DataAnnotations;
using LorveZo.DataTransportObject;
using System.Runtime.Serialization;
namespace LorveZo.DataTransportObject.OrderManagementModel
{
    /// <summary>
    /// 营业中账单的菜品容器模型
    /// </summary>
    [DataContract]
    public class HallCOrderGoodsDTO
    {
        #region DataMember
        /// <summary>
        /// 营业订单的菜品项目包含一些属性
        /// </summary>
        [DataMember(Name = "COrderGood")]
        public HallCOrderGoodItemsDTO COrderGoodItems { get; set; }

        /// <summary>
        /// 菜品基本信息
        /// </summary>
        [DataMember(Name = "CGood")]
        public HallCGoodDTO CGood { get; set; }

        /// <summary>
        /// 客显端赠菜操作人员
        /// </summary>
        [DataMember(Name = "Employee")]
        public HallCGoodEmployeeDTO CEmployee { get; set; }

        /// <summary>
        /// 客显移动支付付加属性：菜品的类型（加菜,赠菜,退菜）
        /// </summary>
        public string OperationType { get; set; }
        #endregion
    }

    /// <summary>
    /// 营业菜品订单项目
    /// </summary>
    [DataContract]
    public class HallCOrderGoodItemsDTO
    {
        /// <summary>
        /// The line's own identifier under "id", separate from GoodsID, which points at the dish.
        /// </summary>
        [DataMember(Name = "id")]
        public string ID { get; set; }

        /// <summary>
        /// 菜品ID
        /// </summary>
        [DataMember(Name = "goods_id")]
        public string GoodsID { get; set; }

        /// <summary>
        /// 方案ID(目前不确定)
        /// </summary>
        [DataMember(Name = "kinds_id")]
        public string KindsID { get; set; }

        /// <summary>
        /// 是否是赠菜
        /// </summary>
        [DataMember(Name = "is_give")]
        public bool IsGive { get; set; }

        /// <summary>
        /// 绑定价格
        /// </summary>
        [DataMember(Name = "price")]
        public string Price { get; set; }

        /// <summary>
        /// 账单价格
        /// </summary>
        [DataMember(Name = "retail_price")]
        public string RetailPrice { get; set; }

        /// <summary>
        /// 点菜数量
        /// </summary>
        [DataMember(Name = "goods_num")]
        public string GoodsNum { get; set; }

        /// <summary>
        /// 估计是外卖会使用到的菜品数量
        /// </summary>
        [DataMember(Name = "retail_number")]
        public string RetailNumber { get; set; }

        /// <summary>
        /// 是否使用临时价
        /// </summary>
        [DataMember(Name = "is_temp_change_price")]
        public string IsTempChangePrice { get; set; }

        /// <summary>
        /// 备注
        /// </summary>
        [DataMember(Name = "remark")]
        public string ReMark { get; set; }

        /// <summary>
        /// 菜品重量
        /// </summary>
        [DataMember(Name = "weight")]
        public string Weight { get; set; }

        /// <summary>
        /// 表示当前菜品项目的状态常规（normal），
        /// 当菜品追加之后处于等待默认状态（appending_goods）
        /// 当确认追加之后为追加状态（append_goods）
        /// </summary>
        [DataMember(Name = "goods_type")]
        public string GoodsType { get; set; }
        /// <summary>
        /// 未知三属性(历史遗留：单品打印、整单打印、取餐提示)
        /// </summary>
        [DataMember(Name = "reminder_status")]
        public string Reminder_Status { get; set; }

        /// <summary>
        /// Line total under "total_price", kept as text like the other amounts; nothing in this
        /// class recomputes it when RetailPrice or GoodsNum change.
        /// </summary>
        [DataMember(Name = "total_price")]
        public string Total_Price { get; set; }
        /// <summary>
        /// 菜品是否处于被删除状态
        /// </summary>
        [DataMember(Name = "is_delete")]
        public bool Is_Delete { get; set; }
    }

    /// <summary>
    /// Dish master data for one order line, nested under "CGood"; only the five members marked
    /// DataMember cross the wire.
    /// </summary>
    [DataContract]
    public class HallCGoodDTO
    {
        #region DataMember
        [DataMember(Name = "id")]
        public string ID { get; set; }

        [DataMember(Name = "name")]
        public string Name { get; set; }

        [DataMember(Name = "unit")]
        public string Unit { get; set; }

        [DataMember(Name = "retail_total")]
        public string RetailTotal { get; set; }

        /// <summary>
        /// 菜单分方案三索引
        /// </summary>
        [DataMember(Name = "category_id")]
        public string CategoryID { get; set; }
        #endregion

        /// <summary>
        /// SubTotal is a client-only double: IgnoreDataMember keeps it out of serialization, so it
        /// reads 0 after a response is loaded until code sets it, and a value set here is never
        /// sent back.
        /// </summary>
        [IgnoreDataMember]
        public double SubTotal { get; set; }
    }
}
