using System;
using System.Collections.Generic;

namespace LorveZo.DataTransportObject.GoodsModel
{
    /// <summary>
    /// 服务员操作日志的实体
    /// </summary>
    public class OrderWaiterRelation
    {
        /// <summary>
        /// Plain backing field; the property adds no logic.
        /// </summary>
        private string _workerNum;

        /// <summary>
        /// Created lazily by the getter.
        /// </summary>
        private List<DishOperRelation> _dishOperTypes;

        /// <summary>
        /// ID
        /// </summary>
        public int Id { get; set; }

        /// <summary>
        /// 订单Id
        /// </summary>
        public string OrderId { get; set; }

        /// <summary>
        /// 操作者(一开始其实是用工号作为条件查询的后来才发现的)
        /// </summary>
        public string WorkerNum 
        {
            get
            {
                return _workerNum;
            }
            set
            {
                _workerNum = value;
            }
        }

        /// <summary>
        /// 操作类型(1:点菜，2:退菜，3:赠菜，4:换菜，5:拆台，6:合台，7:重打，8:落单，9:打包，10：其他,11:挂账,12,:抹零,13会员)
        /// </summary>
        public int OperType { get; set; }

        /// <summary>
        /// 操作列表
        /// </summary>
        public List<DishOperRelation> DishOperTypes 
        {
            // The getter never returns null, so callers can Add without a null check.
            get
            {
                if (_dishOperTypes == null)
                {
                    _dishOperTypes = new List<DishOperRelation>();
                }
                return _dishOperTypes;
            }
            set
            {
                // Setting null is allowed, and the next get swaps in an empty list.
                _dishOperTypes = value;
            }
        }

        /// <summary>
        /// 操作时间
        /// </summary>
        public DateTime OperTime { get; set; }

        /// <summary>
        /// 备注
        /// </summary>
        public string Mark { get; set; }

        /// <summary>
        /// 桌台名字
        /// </summary>
        public string SeatName { get; set; }
    }

    /// <summary>
    /// 菜品的操作数据
    /// </summary>
    public class DishOperRelation
    {
        /// <summary>
        /// 操作者姓名
        /// </summary>
        public string StuffName { get; set; }

        /// <summary>
        /// 商品名称
        /// </summary>
        public string GoodsName { get; set; }

        /// <summary>
        /// 点单商品ID
        /// </summary>
        public int COrderGoodsId { get; set; }

        /// <summary>
        /// 商品ID
        /// </summary>
        public string GoodsId { get; set; }

        /// <summary>
        /// 操作类型
        /// </summary>
        public int OperType { get; set; }

        /// <summary>
        /// 数量
        /// </summary>
        public string OperNum { get; set; }

        /// <summary>
        /// 单价
        /// </summary>
        public string GoodsPrice { get; set; }

        /// <summary>
        /// 总价格
        /// </summary>
        public string TotalPrice { get; set; }

        /// <summary>
        /// 单位
        /// </summary>
        public string Unit { get; set; }
    }
}
