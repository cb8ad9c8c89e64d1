/*
 * Models the order-info reply: RespondGetOrderInfoDTO carries a category list and a SeatInfoDTO
 * summary of the table. GoodDTO groups one ordered line into three records, COrderGoodDTO,
 * CGoodDTO and CGoodsKindDTO, each under a key named after its type. Prices and quantities arrive
 * in mixed forms, some double and some string.
 */
using System.Collections.Generic;
using System.Runtime.Serialization;








namespace LorveZo.DataTransportObject.Hall
{
    [DataContract]
    public class RespondGetOrderInfoDTO
    {
        /// <summary>
        /// Both members start non-null, so a reply built in code has a category list and a seat
        /// block ready to fill.
        /// </summary>
        public RespondGetOrderInfoDTO()
        {
            Category = new List<CategoryDTO>();
            SeatInfo = new SeatInfoDTO();
        }
     
        [DataMember(Name = "category")]
        public List<CategoryDTO> Category { get; set; }

        [DataMember(Name = "seat_info")]
        public SeatInfoDTO SeatInfo { get; set; }

    }

    [DataContract]
    public class CategoryDTO
    {
        /// <summary>
        /// 分类Id
        /// </summary>
        [DataMember(Name = "id")]
        public string Id { get; set; }

        /// <summary>
        /// 分类名称
        /// </summary>
        [DataMember(Name = "name")]
        public string Name { get; set; }
        
        /// <summary>
        /// IgnoreDataMember keeps this check state out of the payload, so it is false on every
        /// freshly deserialized category.
        /// </summary>
        [IgnoreDataMember]
        public bool IsChecked { get; set; }
    }

    /// <summary>
    /// One ordered line: Price is a double, while RetailPrice and RetailNumber keep the precise
    /// price and quantity as text alongside it.
    /// </summary>
    [DataContract]
    public class COrderGoodDTO
    {
        /// <summary>
        /// 点菜记录表Id
        /// </summary>
        [DataMember(Name = "id")]
        public string Id { get; set; }

        /// <summary>
        /// 商品菜谱ID
        /// </summary>
        [DataMember(Name = "goods_id")]
        public string GoodsId { get; set; }

        /// <summary>
        /// 商品属性ID
        /// </summary>
        [DataMember(Name = "kinds_id")]
        public string KindsId { get; set; }

        /// <summary>
        /// 是否为赠物
        /// </summary>
        [DataMember(Name = "is_give")]
        public bool IsGive { get; set; }

        /// <summary>
        /// 菜谱商品单价
        /// </summary>
        [DataMember(Name = "price")]
        public double Price { get; set; }

        /// <summary>
        /// 精确价格
        /// </summary>
        [DataMember(Name = "retail_price")]
        public string RetailPrice { get; set; }

        /// <summary>
        /// 商品数量
        /// </summary>
        [DataMember(Name = "goods_num")]
        public string GoodsNum { get; set; }

        /// <summary>
        /// 精确数量
        /// </summary>
        [DataMember(Name = "retail_number")]
        public string RetailNumber { get; set; }

        /// <summary>
        /// 价格是否被临时修改
        /// </summary>
        [DataMember(Name = "is_temp_change_price")]
        public bool IsTempChangePrice { get; set; }

        /// <summary>
        /// 备注
        /// </summary>
        [DataMember(Name = "remark")]
        public string Remark { get; set; }
    }

    /// <summary>
    /// The goods record itself; RetailTotal is text, keeping every digit as sent instead of
    /// converting it to a number.
    /// </summary>
    [DataContract]
    public class CGoodDTO
    {
        /// <summary>
        /// 菜谱商品ID
        /// </summary>
        [DataMember(Name = "id")]
        public string Id { get; set; }

        /// <summary>
        /// 菜谱名称
        /// </summary>
        [DataMember(Name = "name")]
        public string Name { get; set; }

        /// <summary>
        /// 菜谱商品单位
        /// </summary>
        [DataMember(Name = "unit")]
        public string Unit { get; set; }

        /// <summary>
        /// 精确数量 8位
        /// </summary>
        [DataMember(Name = "retail_total")]
        public string RetailTotal { get; set; }

        /// <summary>
        /// 菜谱分类ID
        /// </summary>
        [DataMember(Name = "category_id")]
        public string CategoryId { get; set; }
    }

    /// <summary>
    /// Attribute of an ordered line: its id, with the display name read from attr_name.
    /// </summary>
    [DataContract]
    public class CGoodsKindDTO
    {
        /// <summary>
        /// 商品属性ID
        /// </summary>
        [DataMember(Name = "id")]
        public string Id { get; set; }

        /// <summary>
        /// 商品属性名称
        /// </summary>
        [DataMember(Name = "attr_name")]
        public string AttrName { get; set; }
    }

    /// <summary>
    /// Nests the three records for one line; any of them stays null when the payload omits its key.
    /// </summary>
    [DataContract]
    public class GoodDTO
    {
        [DataMember(Name = "COrderGood")]
        public COrderGoodDTO COrderGood { get; set; }

        [DataMember(Name = "CGood")]
        public CGoodDTO CGood { get; set; }

        [DataMember(Name = "CGoodsKind")]
        public CGoodsKindDTO CGoodsKind { get; set; }
    }

    /// <summary>
    /// Persons and GoodsTotal are strings while TotalPrice is a double, so only the total arrives
    /// numeric.
    /// </summary>
    [DataContract]
    public class SeatInfoDTO
    {
        /// <summary>
        /// 桌位名称
        /// </summary>
        [DataMember(Name = "name")]
        public string Name { get; set; }

        /// <summary>
        /// 用餐人数
        /// </summary>
        [DataMember(Name = "persons")]
        public string Persons { get; set; }

        /// <summary>
        /// 订单总金额
        /// </summary>
        [DataMember(Name = "total_price")]
        public double TotalPrice { get; set; }

        /// <summary>
        /// 订单商品总数量
        /// </summary>
        [DataMember(Name = "goods_total")]
        public string GoodsTotal { get; set; }
    }

}
