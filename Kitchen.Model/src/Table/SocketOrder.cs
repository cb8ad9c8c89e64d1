using System.Collections.Generic;

namespace Kitchen.Model.Table
{
    /// <summary>
    /// scoket 订单的新增或修改
    /// </summary>
    public class SocketOrder
    {
        /// <summary>
        /// COrder
        /// </summary>
        public MOrder COrder { get; set; }
        /// <summary>
        /// 订单菜品
        /// </summary>
        public List<MOrderDishes> COrderGoods { get; set; }
    }
}
