/*
 * Maps OrderWaiterRelationEntity to the c_order_waiter_relation table for Entity Framework 6 by
 * registering each property and naming the table.
 */
using System.Data.Entity.ModelConfiguration;
using LorveZo.Service.Core.Entity;

namespace LorveZo.Service.EntityMaps
{
	public class OrderWaiterRelationEntityMap : EntityTypeConfiguration<OrderWaiterRelationEntity>
	{
		public OrderWaiterRelationEntityMap()
		{
			// Each call passes only a property selector, so column name, type and nullability come
			// from conventions or from configuration made elsewhere.
			this.Property(x => x.Id);//id
			this.Property(x => x.COrderGoodsId);//c_order_goods_id
			this.Property(x => x.OrderId);//order_id
			this.Property(x => x.GoodsId);//goods_id
			this.Property(x => x.GoodsName);//goods_name
			this.Property(x => x.GoodsPrice);//goods_price
			this.Property(x => x.TotalPrice);//total_price
			this.Property(x => x.OperNum);//oper_num
			this.Property(x => x.Unit);//unit
			this.Property(x => x.OperType);//oper_type
			this.Property(x => x.Worker_num);//员工工号
			this.Property(x => x.OperTime);//oper_time
			this.Property(x => x.Mark);//mark
			this.Property(x => x.SeatName);//seat_name
			this.Property(x => x.StuffName);//stuff_name

			ToTable("c_order_waiter_relation");
		}
	}
}
