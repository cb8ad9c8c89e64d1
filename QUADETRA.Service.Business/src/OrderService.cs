/*
 * Reads, pages, writes and deletes rows of the c_order table, and assembles the order, goods and
 * payment data that kitchen-display and checkout screens show. Plain queries turn OrderEntity rows
 * into OrderDto objects through AutoMapper maps that the constructor registers. Most public
 * methods catch their own errors, log them and report failure through BaseDto.IsSuccess and
 * Message instead of throwing. The three checkout builders share two helpers: _GetOrderInfo
 * supplies prices and recorded amounts, and _GetOrderGoods supplies goods lists grouped by
 * category. The hall builder first fills in a missing order or seat id from the other, and may
 * merge several orders of a combined table. UpdateTotalPrice recomputes an order's total and gift
 * discount from its goods rows in a context of its own, then writes both back with one SQL update.
 */
using AutoMapper;
using PagedList;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Linq.Expressions;
using LorveZo.DataTransportObject;
using LorveZo.DataTransportObject.FastFood;
using LorveZo.DataTransportObject.Hall;
using LorveZo.DataTransportObject.Hall.Order;
using LorveZo.Service.Core;
using LorveZo.Service.Core.Condto;
using LorveZo.Service.Core.Dto;
using LorveZo.Service.Core.Entity;
using LorveZo.Service.Repository;
using LorveZo.SqlServiceHelper.Model;
using LorveZo.Tool;
using System.Data.Entity;
using LorveZo.Tool.TraceManager;
using LorveZo.Tool.Config;
using MySql.Data.MySqlClient;

namespace LorveZo.Service.Business
{
    public partial class OrderService : BaseService<OrderEntity>
    {
        /// <summary>
        /// 初始化
        /// </summary>
        /// <param name="dbContext">连接上下文上下文为空时，会创建新的连接</param>
        public OrderService(System.Data.Entity.DbContext dbContext = null)
            : base(dbContext)
        {
            // Registers both mapping directions, which every Mapper.Map call in this class relies
            // on. The maps go into AutoMapper's static configuration, so all instances share them,
            // and they are registered again each time a service is built.
            Mapper.CreateMap<OrderEntity, OrderDto>();//添加映射关系
            Mapper.CreateMap<OrderDto, OrderEntity>();
        }


        /// <summary>
        /// 获取数据表实体
        /// </summary>
        public DbSet<OrderEntity> GetDbSet(System.Data.Entity.DbContext dbContext)
        {
            // Uses the context passed in, not the one this service was built with, so the returned
            // set belongs to the caller's context.
            return RepositoryFactory<OrderEntity>.GetRepository(dbContext).GetDbSet();
        }
      

        /// <summary>
        /// 查询C_Order
        /// </summary>
        public BaseDto<PageDto<OrderDto>> QueryOrder(OrderCondDto orderCondDto, Func<IQueryable<OrderEntity>, IOrderedQueryable<OrderEntity>> orderBy = null)
        {
            // If orderCondDto is null, the result comes back with IsSuccess at its default and
            // Result null, because the whole query sits inside the null check.
            BaseDto<PageDto<OrderDto>> result = new BaseDto<PageDto<OrderDto>>();
            try
            {
                if (orderCondDto != null)
                {
                    IPagedList<OrderEntity> orderList = null;
                    // Filters are added to one IQueryable and only run in SQL when ToPagedList
                    // executes. A condition whose value is 0 or less is left out, so a condition
                    // object with all four at 0 pages over every order.
                    var where = Repository.Query();
                    if (orderCondDto.Id > 0)
                    {
                        where = where.Where(q => q.Id == orderCondDto.Id);
                    }
                    if (orderCondDto.MemberId > 0)
                    {
                        where = where.Where(q => q.Member_id == orderCondDto.MemberId);
                    }
                    if (orderCondDto.ServerId > 0)
                    {
                        where = where.Where(q => q.Server_id == orderCondDto.ServerId);
                    }
                    if (orderCondDto.Sn >0)
                    {
                        where = where.Where(q => q.Sn == orderCondDto.Sn);
                    }
                    // A caller-supplied ordering replaces the default one. PagedList needs an
                    // ordered source to skip rows, which is why the fallback branch orders by
                    // Check_time.
                    if (orderBy != null)
                    {
                        // AsNoTracking keeps the page's entities out of the context. ToPagedList
                        // counts the filtered rows and then reads one page, with page numbers
                        // counted from 1.
                        orderList = orderBy(where).AsNoTracking().ToPagedList(orderCondDto.CurrentPageIndex, orderCondDto.PageSize);
                    }
                    else
                    {
                        orderList = where.AsNoTracking().OrderBy(o => o.Check_time).ToPagedList(orderCondDto.CurrentPageIndex, orderCondDto.PageSize);
                    }
                    result.IsSuccess = true;
                    // The paging figures come from the IPagedList itself, so they describe what
                    // was actually read. For example, 45 matching rows with PageSize 20 give
                    // ToalPage 3.
                    var data = new PageDto<OrderDto>
                    {
                        ToalPage = orderList.PageCount,
                        CurrentPageIndex = orderList.PageNumber,
                        PageSize = orderList.PageSize,
                        TotalItem = orderList.TotalItemCount,
                        Items = new List<OrderDto>()//需遍历订单实体，把数据映射到OrderDto中
                    };
                    // Each entity is mapped one by one with the map registered in the constructor.
                    // An empty page leaves Items as an empty list, not null.
                    orderList.ToList().ForEach(c => data.Items.Add(Mapper.Map<OrderDto>(c)));
                    result.Result = data;
                }
            }
            catch (Exception e)
            {
                // Any failure ends here, including a page index below 1 rejected by ToPagedList.
                // The error is logged, and the caller gets IsSuccess false with this fixed
                // message.
                var msg = "查询c_order列表出错";
                LogHelper.Instance.LogError(msg, e);
                result.IsSuccess = false;
                result.Message = msg;
            }
            return result;
        }

        /// <summary>
        /// 查询C_Order优化后Sql方式
        /// </summary>
        public BaseDto<PageDto<OrderDto>> QueryOrderBySql(OrderCondDto orderCondDto)
        {
            BaseDto<PageDto<OrderDto>> result = new BaseDto<PageDto<OrderDto>>();
             
            try
            {
                if (orderCondDto != null)
                {                  
                    // Reads one page of c_order straight from the database with no WHERE clause;
                    // the condition object supplies only the paging values. Nullable money columns
                    // are wrapped in ifnull so they arrive as 0. LIMIT takes an offset and a
                    // count, so page 3 with PageSize 20 becomes limit 40,20. Both values are
                    // integers formatted into the SQL text.
                    var sql = string.Format(@"SELECT
                        c_order.id,
                        c_order.server_id,
                        c_order.member_id,
                        c_order.rebate,
                        c_order.coupon,
                        c_order.created,
                        c_order.updated,
                        ifnull(total_price,0) as  total_price,
                        ifnull(discount,0) as  discount,
                        ifnull(real_price,0) as real_price ,
                        ifnull(final_price,0) as final_price,
                        c_order.is_done,
                        c_order.is_cancel,
                        c_order.check_time,
                        c_order.check_name,
                        c_order.vcode,
                        c_order.is_syn,
                        ifnull(cash_coupon,0) as cash_coupon,
                        ifnull(c_order.member_discount,0) as member_discount,
                        ifnull(c_order.give_discount,0) as give_discount,
                        ifnull(c_order.recharge_discount,0) as recharge_discount,
                        ifnull(c_order.point_discount,0) as point_discount,
                        ifnull(c_order.voucher_discount,0) as voucher_discount,
                        ifnull(c_order.other_discount,0) as other_discount,
                        c_order.staff_id,
                        c_order.anti_action,
                        c_order.remark,
                        c_order.check_type,
                        c_order.feature_discount,
                        c_order.privilege_beans,
                        c_order.sn,
                        c_order.main_order,
                        c_order.is_refund,
                        c_order.persons,
                        c_order.action_discount,
                        c_order.bank,
                        c_order.card,
                        c_order.cash,
                        c_order.invoice,
                        c_order.upload_time,
                        c_order.history_id,
                        c_order.round_price,
                        c_order.cashier_id,
                        c_order.exchange_id,
                        c_order.spec_type,
                        c_order.order_type,
                        c_order.mark,
                        c_order.reservation_id,
                        c_order.order_lock,
                        c_order.custom_pay_id,
                        c_order.server_change_times,
                        c_order.auto_fix,
                        c_order.order_from,
                        c_order.search_member_keyword,
                        c_order.fuck_price,
                        c_order.pre_price,
                        c_order.queue_item_id,
                        IFNULL(c_order.change_price,0) as change_price,
                        IFNULL(c_order.receivable_price,0) as receivable_price,
                        IFNULL(c_order.service_charge,0) as service_charge,
                        c_order.order_audit,
                        c_order.activity_recharge_id,
                        c_order.use_point,
                        c_order.use_point_num
                        FROM
                        c_order limit {0},{1}", (orderCondDto.CurrentPageIndex - 1) * orderCondDto.PageSize,orderCondDto.PageSize);
                    // Database.SqlQuery matches each result column to the OrderEntity property of
                    // the same name, and the context does not track the returned rows.
                    var ELs = Repository.GetDbContext().Database.SqlQuery<OrderEntity>(sql).AsEnumerable();

                    var sql_count = string.Format(@"select count(1) as TotalCount from c_order");

                    // Counts the whole table in a separate query, so the total covers the same
                    // unfiltered rows as the page query above.
                    int total = Repository.GetDbContext().Database.SqlQuery<int>(sql_count).FirstOrDefault();

                    Repository.SaveChanges();

                   
                        result.IsSuccess = true;
                        // The page count is a ceiling division: 45 rows with PageSize 20 give (45
                        // + 19) / 20 = 3. A PageSize of 0 throws DivideByZeroException here, and
                        // the catch turns that into a failed result.
                        var data = new PageDto<OrderDto>
                        {
                            ToalPage = (total + orderCondDto.PageSize - 1) / orderCondDto.PageSize,
                            CurrentPageIndex = orderCondDto.CurrentPageIndex,
                            PageSize = orderCondDto.PageSize,
                            TotalItem = total,
                            Items = new List<OrderDto>()//需遍历订单实体，把数据映射到OrderDto中
                        };

                    if (ELs != null)
                        ELs.ToList().ForEach(c => data.Items.Add(Mapper.Map<OrderDto>(c)));

                    result.Result = data;
                }
            }
            catch (Exception e)
            {
                // Uses the same logged message as QueryOrder, so the log text alone does not tell
                // the two paths apart.
                var msg = "查询c_order列表出错";
                LogHelper.Instance.LogError(msg, e);
                result.IsSuccess = false;
                result.Message = msg;
            }
            return result;
        }

        /// <summary>
        /// 根据服务器orderId查询订单信息
        /// </summary>
        /// <param name="orderId">服务器orderId</param>
        public OrderDto QueryOrderByServerOrderId(int orderId)
        {
            // Stays null both when no row has this server id and when the query throws, so the
            // return value alone cannot tell the two cases apart.
            OrderDto result = null;
            try
            {
                // If several rows share this Server_id, only the first one the database returns is
                // mapped.
                var orderEntity = Repository.Query(q => q.Server_id == orderId).FirstOrDefault();
                if (orderEntity != null)
                    result = Mapper.Map<OrderDto>(orderEntity);
            }
            catch (Exception e)
            {
                LogHelper.Instance.LogError("查询定单是否存在出错", e);
            }
            return result;
        }

        /// <summary>
        /// 修改C_Order
        /// </summary>
        public BaseDto<int> UpdateOrder(OrderDto orderDto)
        {
            // This method never assigns Result, so callers read only IsSuccess and Message.
            BaseDto<int> result = new BaseDto<int>();
            try
            {
                // Builds a new entity from orderDto through the constructor's map and hands it to
                // the repository's Update; no existing row is read first.
                Repository.Update(Mapper.Map<OrderEntity>(orderDto), false);
                // Success means SaveChanges reported at least one affected row. An update that
                // changes nothing comes back with IsSuccess false and no message.
                result.IsSuccess = Repository.SaveChanges() > 0;
            }
            catch (Exception e)
            {
                var msg = "更新c_order出错";
                LogHelper.Instance.LogError(msg, e);
                result.IsSuccess = false;
                result.Message = msg;
            }

            return result;
        }

        /// <summary>
        /// 添加C_Order
        /// </summary>
        public BaseDto<int> InsertOrder(OrderDto orderDto)
        {
            BaseDto<int> result = new BaseDto<int>();
            try
            {
                // Insert only queues the entity on the repository. SaveChanges writes it, and
                // IsSuccess is true only when at least one row was written.
                Repository.Insert(Mapper.Map<OrderEntity>(orderDto));
                result.IsSuccess = Repository.SaveChanges() > 0;
            }
            catch (Exception e)
            {
                var msg = "添加c_order出错";
                LogHelper.Instance.LogError(msg, e);
                result.IsSuccess = false;
                result.Message = msg;
            }

            return result;
        }

        /// <summary>
        /// 删除C_Order
        /// </summary>
        public BaseDto<int> DeleteOrder(int id)
        {
            BaseDto<int> result = new BaseDto<int>();
            try
            {
                // Deletes by key without loading the row: a stub entity carrying only Id goes to
                // the repository, and SaveChanges sends the delete.
                Repository.Delete(new OrderEntity() { Id = id });
                Repository.SaveChanges();
                // IsSuccess is set once SaveChanges returns, whatever row count it reports.
                result.IsSuccess = true;
            }
            catch (Exception e)
            {
                var msg = "删除c_order出错";
                LogHelper.Instance.LogError(msg, e);
                result.IsSuccess = false;
                result.Message = msg;
            }

            return result;
        }

        /// <summary>
        /// 根据服务器订单ID删除订单
        /// </summary>
        /// <param name="serverOrderId">服务器订单ID</param>
        public BaseDto<int> DeleteOrderByServerOrderIdBySql(int serverOrderId)
        {
            BaseDto<int> result = new BaseDto<int>();
            try
            {
                // Sends server_id as a MySQL parameter instead of placing it in the SQL text.
                var param = new MySqlParameter("@server_id", serverOrderId);
                // ExecuteSqlCommand runs at once, outside the change tracker, and Result holds the
                // number of deleted rows. An id with no orders gives IsSuccess true with Result 0.
                result.Result = Repository.GetDbContext().Database.ExecuteSqlCommand("delete from c_order where server_id=@server_id", param);
                Repository.SaveChanges();
                result.IsSuccess = true;
            }
            catch (Exception e)
            {
                var msg = "删除c_order出错";
                LogHelper.Instance.LogError(msg, e);
                result.IsSuccess = false;
                result.Message = msg;
            }

            return result;
        }


        /// <summary>
        /// 删除c_order表中所有订单
        /// </summary>
        public BaseDto<int> DeleteOrderAllBySql()
        {
            BaseDto<int> result = new BaseDto<int>();
            try
            {

                // Removes every row of c_order in one statement. Result holds how many rows were
                // deleted, and 0 on an empty table still counts as success.
                result.Result = Repository.GetDbContext().Database.ExecuteSqlCommand("delete from c_order");
                Repository.SaveChanges();
                result.IsSuccess = true;
            }
            catch (Exception e)
            {
                var msg = "删除c_order出错";
                LogHelper.Instance.LogError(msg, e);
                result.IsSuccess = false;
                result.Message = msg;
            }

            return result;
        }

        /// <summary>
        /// 厨显
        /// </summary>
        public BaseDto<RespondGetHistoryGoodDTO> KcGetOrderGoodInfoByOrderId(int orderId, bool includeDelete = false)
        {
            // There is no try/catch here, so an exception from GetOrderGoodsInfo reaches the
            // caller. IsSuccess is true whenever a value is returned.
            var result = new BaseDto<RespondGetHistoryGoodDTO>() { IsSuccess = true };
            result.Result = GetOrderGoodsInfo(orderId, includeDelete);
            return result;
        }

        /// <summary>
        /// 获取订单的点菜记录，套餐带上所选的组成菜品
        /// </summary>
        /// <param name="orderId">订单id</param>
        /// <param name="includeDelete">是否包括已退的菜品</param>
        /// <returns>点菜记录，按点菜顺序</returns>
        public RespondGetHistoryGoodDTO GetOrderGoodsInfo(int orderId, bool includeDelete)
        {
            var result = new RespondGetHistoryGoodDTO();
            // Selects this order's goods rows without tracking. The query is only built here and
            // runs as part of the join below.
            var orderGoods = CurrentDbContext.Set<OrderGoodsEntity>().AsNoTracking().Where(p => p.Order_id == orderId);
            // Live rows have Is_delete 0, so includeDelete false drops returned dishes from the
            // list.
            if (!includeDelete)
            {
                orderGoods = orderGoods.Where(p => p.Is_delete == 0);
            }
            // The left joins to goods and goods category keep an order row even when its goods or
            // category row is gone. The int? casts let those missing columns come back as null
            // instead of failing materialisation, and the ?? 0 defaults below turn them into 0.
            // Ordering by og.Id returns rows in ascending order-goods id.
            var rows = (from og in orderGoods
                        join g in CurrentDbContext.Set<GoodsEntity>().AsNoTracking() on og.Goods_id equals g.Id into goods
                        from g in goods.DefaultIfEmpty()
                        join c in CurrentDbContext.Set<GoodsCategoryEntity>().AsNoTracking() on g.Category_id equals c.Id into cates
                        from c in cates.DefaultIfEmpty()
                        orderby og.Id
                        select new
                        {
                            OrderGoods = og,
                            g.Name,
                            g.Unit,
                            UnitId = (int?)g.Unit_id,
                            g.Good_sn,
                            JoinStore = (int?)g.Join_store,
                            HasComponent = (int?)g.Has_component,
                            g.Member_price_type,
                            g.Pic_url,
                            CategoryId = (int?)g.Category_id,
                            CategoryName = c.Name,
                            KitchenSort = (int?)c.Kitchen_sort
                        }).ToList();
            // Both helper services are obtained for this service's own context.
            var goodsService = ServiceHelper<GoodsService>.GetService(CurrentDbContext);
            var componentLogService = ServiceHelper<GoodsComponentTransactionLogService>.GetService(CurrentDbContext);
            foreach (var row in rows)
            {
                var og = row.OrderGoods;
                // Flag columns stored as numbers become booleans by comparing with 1, so any
                // stored value other than 1 reads as false.
                var good = new HistoryGoodDTO
                {
                    Id = og.Id.ToString(),
                    GoodId = og.Goods_id.ToString(),
                    CategoryId = row.CategoryId ?? 0,
                    CategoryName = row.CategoryName,
                    KitchenSort = row.KitchenSort ?? 0,
                    Name = row.Name,
                    Price = og.Price.ToString(),
                    Number = og.Goods_num.ToString("0"),
                    // A weighed dish keeps its weight in grams; the client prices it by the
                    // weight converted to the unit of its price.
                    Weight = og.Goods_type == "is_weight"
                        ? goodsService.ConvertWeightToCalcValueWithUnitId(row.UnitId ?? 0, og.Weight).ToString()
                        : "0",
                    Icon = row.Pic_url,
                    Mark = og.Remark,
                    Huacai_State = og.Huacai_state,
                    IsHuaCai = og.Is_huacai == 1,
                    KindId = og.Kinds_id.ToString(),
                    Goods_type = og.Goods_type,
                    IsPrintKitchen = og.Is_print_kitchen,
                    Reminder_Status = og.Reminder_status,
                    ReminderTimes = og.Reminder_times.ToString(),
                    GoodSn = row.Good_sn,
                    Unit = row.Unit,
                    OperateFrom = og.Operate_from,
                    OperateStaffId = og.Operate_staff_id.ToString(),
                    OperateUserId = og.Operate_user_id.ToString(),
                    OperateRemark = og.Operate_remark,
                    JoinStore = row.JoinStore == 1,
                    Has_Component = row.HasComponent ?? 0,
                    MemberPrice = og.Member_price,
                    Member_price_type = row.Member_price_type,
                    IsGive = og.Is_give == 1,
                    IsDelete = og.Is_delete == 1
                };
                // Only package dishes (Has_Component 1) get their chosen components, at one extra
                // lookup per such row. A row whose goods record is missing gets Has_Component 0
                // and so never loads any.
                if (good.Has_Component == 1)
                {
                    // The lookup is keyed by the order-goods row id, so each ordered package row
                    // gets its own component choices.
                    good.Chooses = componentLogService.GetGoodsComponentInfoByOrderGoodsId(og.Id).Result;
                }
                result.Goods.Add(good);
            }
            return result;
        }

        /// <summary>
        /// 厨显
        /// </summary>
        public BaseDto<KCOrderInfo> KCGetOrderInfo(int orderId)
        {
            // Every part of the result starts as an empty object, so if a later step throws, the
            // parts it did not reach are still non-null. OrderInfo can still become null when
            // GetOrderInfoById finds no row.
            var result = new BaseDto<KCOrderInfo>()
            {
                IsSuccess = true,
                Result = new KCOrderInfo()
                {
                    SnacksInfo = new SnacksDto(),
                    OrderInfo = new OrderDto(),
                    RespondGetHistoryGoodInfo = new RespondGetHistoryGoodDTO()
                }
            };
            try
            {
                // The three reads run in this order, and the first exception stops the rest. The
                // result then has IsSuccess false and the exception's own message.
                result.Result.RespondGetHistoryGoodInfo = GetOrderGoodsInfo(orderId, false);

                // The snack record is looked up with the order id as its argument.
                var snackInfo = ServiceFactory.Intance.SnacksServiceObj.GetSnackById(orderId);
                result.Result.SnacksInfo = snackInfo;

                var orderInfo = GetOrderInfoById(orderId);
                result.Result.OrderInfo = orderInfo;
            }
            catch (Exception ex)
            {
                result.IsSuccess = false;
                result.Message = ex.Message;
            }
            return result;
        }

        /// <summary>
        /// 结算
        /// </summary>
        public BaseDto<CheckoutInitOrder> KcGetCheckoutOrderInfo(int orderId)
        {
            // Builds the checkout view for a single snack order: one Info entry, with totals equal
            // to that order's own figures.
            var result = new BaseDto<CheckoutInitOrder>(){ IsSuccess = true };
            var checkoutInitOrder = new CheckoutInitOrder(){ Data = new Data(){Out = new Out()} };
            try
            {
                // Type tells the client which checkout layout the data is for; this method always
                // sends c_snack.
                string out_type = "c_snack";
                var data_out = new Out()
                {
                    Type = out_type,
                    Info = new List<Info>(),
                    Total = new Total() { Record = new Dictionary<object, decimal>() }
                };
                decimal hisPrice = 0;
                // _GetOrderInfo returns null both for a missing order and for any error it logged,
                // and both cases end here with the same message.
                var order_info = _GetOrderInfo(orderId);
                if (order_info == null)
                {
                    result.Message = "没找到订单信息";
                    result.IsSuccess = false;
                    return result;
                }
                // TotalPrice is already a string, built by _GetOrderInfo from total_price plus the
                // service charge.
                var orderTotalPrice = order_info.Order.TotalPrice;
                if (order_info != null && order_info.Record != null)
                {
                    data_out.Total.Record = order_info.Record;
                    // YiShou is the sum of all recorded amounts. For example, records of 50 and 30
                    // give 80, sent as "80.00".
                    foreach (var item in order_info.Record)
                    {
                        hisPrice += item.Value;
                    }
                }

                string serial_code = "";
                // The snack row's serial code for this order is sent as the receipt's order
                // number. It is null when the order has no snack row.
                serial_code = CurrentDbContext.Set<SnacksEntity>().Where(p => p.Order_id == orderId).Select(p => p.Serial_code).FirstOrDefault();
                // The seat_check print template decides whether added dishes are marked and
                // whether package components are listed.
                var orderGoods = _GetOrderGoods(orderId, "seat_check");

                data_out.Info.Add(new Info()
                    {
                        Snack = new Snack() { Serial = serial_code }, //结算时的本单号，直接打印即可
                        Order = order_info.Order,
                        Record = order_info.Record,
                        GoodsInfo = orderGoods
                    });
                data_out.Total.TotalPrice = orderTotalPrice;
                data_out.Total.Record = order_info.Record;
                data_out.Total.YiShou = hisPrice.ToString("0.00");
                checkoutInitOrder.Data.Out = data_out;

                result.Result = checkoutInitOrder;
            }
            catch (Exception ex)
            {
                // Errors return the raw exception message, not a fixed text as the query methods
                // above do.
                result.IsSuccess = false;
                result.Message = ex.Message;
            }
            return result;
        }

        /// <summary>
        /// 外卖结算
        /// </summary>
        public BaseDto<CheckoutInitOrder> TakeawayGetCheckoutOrderInfo(int orderId)
        {
            // Follows the same flow as the snack checkout, but tagged c_takeaway, with no serial
            // code and with packing and delivery prices attached.
            var result = new BaseDto<CheckoutInitOrder>() { IsSuccess = true };
            var checkoutInitOrder = new CheckoutInitOrder() { Data = new Data() { Out = new Out() } };
            try
            {
                string out_type = "c_takeaway";
                var data_out = new Out()
                {
                    Type = out_type,
                    Info = new List<Info>(),
                    Total = new Total() { Record = new Dictionary<object, decimal>() }
                };
                decimal hisPrice = 0;
                var order_info = _GetOrderInfo(orderId);
                if (order_info == null)
                {
                    result.Message = "没找到订单信息";
                    result.IsSuccess = false;
                    return result;
                }
                var orderTotalPrice = order_info.Order.TotalPrice;

                if (order_info != null && order_info.Record != null)
                {
                    data_out.Total.Record = order_info.Record;
                    foreach (var item in order_info.Record)
                    {
                        hisPrice += item.Value;
                    }
                }

                data_out.Total.TotalPrice = orderTotalPrice;
                data_out.Total.Record = order_info.Record;
                data_out.Total.YiShou = hisPrice.ToString("0.00");

                // Uses the takeaway_check print template, so the added-dish marks and package
                // lines follow that template's switches.
                var orderGoods = _GetOrderGoods(orderId, "takeaway_check");
                // Computes both charges again from one read of the order row. Item1 is the packing
                // price and Item2 the delivery price, each formatted to two decimals below.
                var price = GetTakeawayPriceAndDeliverPrice(orderId);

                data_out.Info.Add(new Info()
                {
                    Order = order_info.Order,
                    Record = order_info.Record,
                    GoodsInfo = orderGoods,
                    Takeaway = new Takeaway() {
                        TakeawayPrice = price.Item1.ToString("0.00"),
                        DeliverPrice = price.Item2.ToString("0.00")
                    }
                });
                checkoutInitOrder.Data.Out = data_out;

                result.Result = checkoutInitOrder;
            }
            catch (Exception ex)
            {
                result.IsSuccess = false;
                result.Message = ex.Message;
            }
            return result;
        }

        /// <summary>
        /// 桌位结算
        /// </summary>
        public BaseDto<CheckoutInitOrder> HallGetCheckoutOrderInfo(int orderId,int seatId=0)
        {
            // Builds the checkout view for a table order, merging every order of a combined table
            // into one result.
            var result = new BaseDto<CheckoutInitOrder>(){ IsSuccess = true };
            try
            {
                if (orderId < 1 && seatId < 0)
                {
                    result.IsSuccess = false;
                    result.Message = "参数错误！";
                    return result;
                }
                var checkoutInitOrder = new CheckoutInitOrder() { Data = new Data() { Out = new Out() } };
                if (orderId < 1)//桌位id不为空，订单id为空，去桌位表里找
                {
                    // The order id found for the seat replaces the missing one.
                    orderId = ServiceFactory.Intance.SeatServiceObj.SearchOrderIdBySeatId(seatId);
                }

                if (seatId < 1)//订单id不为空，桌位id为空，去桌位订单表里查
                {
                    // Only the seat is looked up here. When both ids are passed, neither lookup
                    // runs and both are used as given.
                    seatId = ServiceFactory.Intance.SeatOrderServiceObj.SearchSeatIdByOrderId(orderId);
                }

                string out_type = "c_seat_order";
                // Reads only Is_done and Check_type; together they decide whether the table's
                // combined orders are consulted.
                var queryOrderResult = this.Repository.GetDbSet().Where(p => p.Id == orderId)
                    .Select(p => new
                    {
                        p.Is_done,
                        p.Check_type
                    }).FirstOrDefault();

                if (queryOrderResult == null)
                {
                    result.IsSuccess = false;
                    result.Message = "没有找到订单信息！";
                    return result;
                }

                //查找该桌台的整单
                var seatModels = new List<QuerySeatModel>();
                // A finished ious order is checked out on its own: the combined-table lookup is
                // skipped, and the branch below then adds just this order.
                if (queryOrderResult.Is_done == 1 && queryOrderResult.Check_type == "ious")
                {
                    seatModels = new List<QuerySeatModel>();
                }
                else
                {
                    // Returns the seat list of the table's combine, or an empty list when the seat
                    // has no combine.
                    seatModels = _SearchCombineOrderBySeat(seatId);
                }

                // Any combined seats switch the layout to c_combine, and every listed order is
                // then included.
                if (seatModels != null && seatModels.Any())
                {
                    out_type = "c_combine";
                }
                else//已完成订单，c_seat里的combine_id未置0
                {
                    // An unfinished order at a seat with no combine adds nothing here. The result
                    // then has no Info entries and every total is 0.00.
                    if(queryOrderResult.Is_done == 1)
                    {
                        // The reset runs inside its own try with an empty catch, so a failure here
                        // does not stop the checkout view from being built.
                        try
                        {
                            // The order and seat changes are made on entities fetched through
                            // repositories, and the SaveChanges call below writes them.
                            var order_entity = Repository.GetById(orderId);
                            if (order_entity != null)
                            {
                                order_entity.Order_type = "c_seat_order";
                            }

                            if (seatId > 0)
                            {
                                var seat_entity = ServiceFactory.Intance.SeatServiceObj.Repository.GetById(seatId);
                                if (seat_entity != null)
                                {
                                    seat_entity.Combine_id = 0;
                                }
                            }
                            Repository.SaveChanges();
                        }
                        catch { }
                        
                         // The finished order is then listed as the only entry, labelled with the
                         // seat's number and room. If the seat cannot be found, the list stays
                         // empty.
                         var seatInfo = ServiceFactory.Intance.SeatServiceObj.SearchSeatInfoBySeatId(seatId);
                         if(seatInfo!=null)
                         {
                            seatModels.Add(new QuerySeatModel()
                            {
                                OrderId = orderId,
                                SeatId = seatId,
                                SeatNo = seatInfo.SeatNo,
                                RoomName = seatInfo.RoomName
                            }); 
                         }
                    }
                }
               
                if (seatModels == null)
                {
                    result.IsSuccess = false;
                    result.Message = "没有找到桌位信息！";
                    return result;
                }

                var data_out = new Out()
                {
                    Type = out_type,
                    Info = new List<Info>(),
                    Total = new Total() { Record = new Dictionary<object, decimal>() }
                };
                // These are running sums over all included orders. TotalPrice, gift discount and
                // service charge come from each order's Order fields, and YiShou comes from its
                // recorded amounts.
                decimal giveDiscount = 0;
                decimal totalYishou = 0;
                decimal totalRecord = 0;
                decimal totalServicePrice = 0;

                // Merges recorded amounts by key across orders. For example, {cash:100} and
                // {cash:50, card:20} become {cash:150, card:20}, and YiShou becomes 170.00.
                Dictionary<object, decimal> totalOrderNameRecord = new Dictionary<object, decimal>();
                foreach (var item in seatModels)
                {
                    // One missing or failing order aborts the whole checkout view instead of
                    // dropping just that seat.
                    var order_info = _GetOrderInfo(item.OrderId);
                    if (order_info == null)
                    {
                        result.IsSuccess = false;
                        result.Message = "没有找到订单信息！";
                        return result;
                    }

                    // These strings were produced by decimal.ToString in _GetOrderInfo under the
                    // same current culture, so Parse reads them back.
                    totalYishou += decimal.Parse(order_info.Order.TotalPrice);
                    giveDiscount += decimal.Parse(order_info.Order.GiveDiscount);
                    totalServicePrice += decimal.Parse(order_info.Order.ServicePrice);
                    if (order_info != null && order_info.Record != null)
                    {
                        foreach (var it in order_info.Record)
                        {
                            if (totalOrderNameRecord.ContainsKey(it.Key))
                            {
                                totalOrderNameRecord[it.Key] += it.Value;
                            }
                            else
                            {
                                totalOrderNameRecord.Add(it.Key, it.Value);
                            }

                            totalRecord += it.Value;
                        }
                    }

                    // Each seat's goods use the seat_check template and stay with their own order
                    // in a separate Info entry, labelled with the room and seat from the seat
                    // list.
                    var orderGoods = _GetOrderGoods(item.OrderId, "seat_check");

                    data_out.Info.Add(new Info()
                        {
                            Room = new Room() { Name = item.RoomName},
                            Seat = new Seat() { No = item.SeatNo},
                            Order = order_info.Order,
                            Record = order_info.Record,
                            GoodsInfo = orderGoods
                        });
                }

                // Totals are formatted to two decimals only after all orders are summed.
                data_out.Total.TotalPrice = totalYishou.ToString("0.00");
                data_out.Total.Record = totalOrderNameRecord;
                data_out.Total.YiShou = totalRecord.ToString("0.00");
                data_out.Total.ServicePrice = totalServicePrice.ToString("0.00");
                data_out.Total.GiveDiscount = giveDiscount.ToString("0.00");
                checkoutInitOrder.Data.Out = data_out;

                result.Result = checkoutInitOrder;
            }
            catch (Exception ex)
            {
                result.IsSuccess = false;
                result.Message = ex.Message;
            }
            return result; 
        }

        /// <summary>
        /// Reads only the seat's Combine_id. A missing seat or a Combine_id of 0 gives an empty
        /// list, and a null list from CombineService is replaced by an empty one, so callers always
        /// get a non-null list.
        /// </summary>
        private List<QuerySeatModel> _SearchCombineOrderBySeat(int seat_id)
        {
            var result = CurrentDbContext.Set<SeatEntity>().AsNoTracking().Where(p => p.Id == seat_id).Select(s => new SeatDto
            {
                Id = s.Id,
                Combine_id = s.Combine_id,
            }).FirstOrDefault();
            if (result != null && result.Combine_id > 0)
            {
                var temp = ServiceHelper<CombineService>.GetService(CurrentDbContext)
                    .GetSeatList(result.Combine_id);
                if (temp == null)
                {
                    return new List<QuerySeatModel>();
                }
                else
                    return temp;
            }
            return new List<QuerySeatModel>();
        }


        private Info _GetOrderInfo(int orderId)
        {
            // Locks on the service instance, so concurrent calls to _GetOrderInfo on the same
            // OrderService run one at a time.
            lock (this)
            {
                // Ids below 1 return null at once, which callers treat as order not found.
                if (orderId < 1)
                {
                    return null;
                }
                try
                {
                    var orders = CurrentDbContext.Set<OrderEntity>().AsNoTracking().Where(p => p.Id == orderId);

                    // Reads just the columns the header needs, in one untracked query.
                    var result = orders.Select(o => new
                    {
                        o.Sn,
                        o.Created,
                        o.Order_type,
                        o.Check_type,
                        o.Service_charge,
                        o.Is_done,
                        o.Total_price,
                        o.Give_discount
                    }).FirstOrDefault();
                    if (result == null)
                    {
                        return null;
                    }
                    var totalYishou = result.Total_price;
                    //外卖单价格包括包装费，配送费
                    decimal packingPrice = GetTakeawayPrice(orderId);
                    // Packing and delivery prices go into the TakeawayPrice and DeliverPrice
                    // fields; they are not added to TotalPrice.
                    decimal deliverPrice = GetDeliverPrice(orderId);

                    // For a finished ious order, the stored service_charge is used; subtracting it
                    // and adding it back leaves TotalPrice equal to the stored total_price. For
                    // example, 86 with a charge of 5 stays 86, while ServicePrice shows 5.
                    // Otherwise TotalPrice is total_price plus the value from
                    // GetCurrentServicePrice.
                    decimal serviceCharge = GetCurrentServicePrice(orderId);
                    //买单后，折扣为服务费
                    if (result.Check_type == "ious" && result.Is_done == 1)
                    {
                        // A null stored charge counts as 0.
                        serviceCharge = result.Service_charge ?? 0;
                        totalYishou -= serviceCharge;
                    }
                    totalYishou += serviceCharge;

                    var info = new Info();
                    // All figures are turned into strings with the current culture's default
                    // format; Created, for example, follows that culture's date pattern.
                    var order = new LorveZo.SqlServiceHelper.Model.Order()
                    {
                        Sn = result.Sn.ToString(),
                        Created = result.Created.ToString(),
                        OrderType = result.Order_type,
                        TakeawayPrice = packingPrice.ToString(),
                        DeliverPrice = deliverPrice.ToString(),
                        ServicePrice = serviceCharge.ToString(),
                        TotalPrice = totalYishou.ToString(),
                        GiveDiscount = result.Give_discount != null ? result.Give_discount.Value.ToString() : "0"
                    };
                    info.Order = order;

                    // Record starts empty and is replaced only by a non-null result, so callers
                    // can always iterate it.
                    info.Record = new Dictionary<object, decimal>();

                    var orderNameRecord = ServiceHelper<OrderPriceRecordService>.GetService(CurrentDbContext)
                        .GetOrderNameRecordInfo(orderId);
                    if (orderNameRecord != null)
                    {
                        info.Record = orderNameRecord;
                    }
                    return info;
                }
                catch (Exception ex)
                {
                    // Errors are logged and reported as null, the same value as a missing order.
                    SysLogsManager.Instance.AddLogs(ex, "_GetOrderInfo()");
                    return null;
                }
            }
        }

        /// <summary>
        /// Builds the goods section of a checkout: one group per category with its live dishes and
        /// totals, then one returned-dishes group when any dish was returned. The print template
        /// named by order_type switches the added-dish mark and the package component lines.
        /// </summary>
        private List<LorveZo.SqlServiceHelper.Model.GoodsInfo> _GetOrderGoods(int order_id, string order_type = "seat_check")
        {
            // Returns null for an id below 1 or when no goods list comes back, and the checkout
            // builders store that null in GoodsInfo as is.
            if (order_id < 1)
            {
                return null;
            }
            var resultGoodsInfo = new List<LorveZo.SqlServiceHelper.Model.GoodsInfo>();
            var service = ServiceHelper<OrderGoodsService>.GetService(CurrentDbContext);
            // Loads this order's goods rows with the "all" option. Deleted rows in this list are
            // what end up in the returned-dishes group.
            var orderGoods = service.GetSpecialByOrderId(order_id, "all");
            if (orderGoods == null)
            {
                return null;
            }
            // gTime is the reference time for marking added dishes. Rows updated after it get the
            // [加] prefix when the template allows it.
            var gTime = service.GetTime(orderGoods, "min");

            // A template row must exist for this alias, because its Is_add and Is_package are read
            // straight away.
            var platt = ServiceHelper<PrintTemplateService>.GetService(CurrentDbContext).GetPrintTemplateByAlias(order_type);
            var isAdd = true;
            // Only a stored value of 1 turns a switch on; any other value leaves it off.
            if (platt.Is_add != 1)
            {
                isAdd = false;
            }
            var isPacked = true;
            if (platt.Is_package != 1)
            {
                isPacked = false;
            }
            // Returned dishes from every category are collected here and shown together at the
            // end, not inside their own categories.
            var goodsRefund = new List<LorveZo.SqlServiceHelper.Model.Good>();
            decimal refundNum = 0;
            decimal refundPrice = 0;

            //然后是菜品，如果点菜成功时保存的数据,则跳过
            var goodsService = ServiceHelper<GoodsService>.GetService(CurrentDbContext);
            var goodsComponentService = ServiceHelper<GoodsComponentService>.GetService(CurrentDbContext);
            // Groups by category name, so two categories that share a name end up in one group.
            foreach (var goodItem in orderGoods.GroupBy(p => p.CategoryName))
            {
                var item = new LorveZo.SqlServiceHelper.Model.GoodsInfo()
                {
                    Goods = new List<LorveZo.SqlServiceHelper.Model.Good>()
                };
                // These hold the count and amount of live dishes in this category only; returned
                // dishes are summed separately.
                decimal normalsNum = 0;
                decimal normalsPrice = 0;

                //遍历点菜订单的时候要计算该分类下的总价和总分量
                foreach (LorveZo.Service.Core.Dto.QueryOrderGoodsModel good in goodItem)
                {
                    // Rows whose category id is not above 0 are left out of both the category list
                    // and the returned list.
                    if (good.CategoryId < 1)
                    {
                        continue;
                    }

                    decimal goodNumChange = 0;
                    string name = good.GoodsName;
                    // A dish with a kind name is shown as Name(Kind).
                    if (!string.IsNullOrEmpty(good.KindName))
                    {
                        name = string.Format("{0}({1})", name, good.KindName);
                    }
                    // For a weighed dish, the quantity used in all sums is its weight converted
                    // for its unit id. Goods_num is then set to 1, so the category count adds one
                    // per weighed row. Other dishes use Goods_num as the quantity, so 2 portions
                    // at 18.00 give a line total of 36.00.
                    if (good.Goods_type == "is_weight") //特惠称
                    {
                        goodNumChange = goodsService.ConvertWeightToCalcValueWithUnitId(good.UnitId, good.Weight);
                        good.Goods_num = 1;
                    }
                    else
                    {
                        goodNumChange = good.Goods_num;
                    }

                    #region 套餐

                    var components = new List<LorveZo.SqlServiceHelper.Model.Component>();
                    // Component lines are listed only for package dishes, and only when the
                    // template's Is_package switch is 1.
                    if (good.HasComponent == 1 && isPacked)
                    {
                        var goodsChoose = goodsComponentService.GetOrderChooseGoods(good.Id, "");
                        if (goodsChoose != null)
                        {
                            foreach (LorveZo.Service.Core.Dto.QueryGoodsComponentDto detail in goodsChoose)
                            {
                                // Each component's count starts from the configured count for this
                                // package, goods kind and component. If that count is positive and
                                // the component is marked chosen, it is multiplied by the chosen
                                // row's own Goods_num when that is positive. Otherwise the chosen
                                // row's Goods_num is used alone. For example, configured 2 and
                                // chosen 3 give 6.
                                int num = goodsComponentService.GetGoodComponentNum(good.Goods_id, detail.Id, detail.Kinds_id);
                                if (num > 0 && detail.Is_choose == 1)
                                {
                                    if (detail.Goods_num > 0)
                                    {
                                        num = num * detail.Goods_num;
                                    }
                                }
                                else
                                {
                                    num = detail.Goods_num;
                                }
                                // The component count is scaled by the package quantity, so 6 per
                                // package with 2 packages ordered shows "12". Component lines
                                // always carry the price "0".
                                components.Add(new LorveZo.SqlServiceHelper.Model.Component
                                {
                                    Name = string.Format("{0}{1}", detail.Name,
                                    string.IsNullOrEmpty(detail.KindName) ? "" : "(" + detail.KindName + ")"),
                                    Number = (num * goodNumChange).ToString("0"),
                                    Price = "0",
                                    Unit = detail.Unit
                                });
                            }
                        }
                    }
                    #endregion
                    // The line total is quantity times unit price, using the converted weight for
                    // weighed dishes.
                    decimal total = goodNumChange * good.Price;

                    if (good.Is_delete != 1)
                    {
                        // normalsNum adds Goods_num, not the converted quantity, so a weighed dish
                        // counts as 1 while its amount uses its weight.
                        normalsNum += good.Goods_num;
                        normalsPrice += total;
                        // The added-dish mark needs both an Update_time later than gTime and the
                        // template's Is_add switch.
                        string addPrefix = good.Update_time > gTime &&
                            isAdd ?
                            "[加]" : "";
                        // Live lines show the full decimal quantity and a prefixed remark.
                        // Returned lines below round the quantity to a whole number and keep the
                        // remark as stored.
                        item.Goods.Add(new LorveZo.SqlServiceHelper.Model.Good()
                        {
                            Name = addPrefix + name,
                            Price = good.Price.ToString("0.00"),
                            Number = goodNumChange.ToString(),
                            TotalPrice = total.ToString("0.00"),
                            Unit = good.Unit,
                            Remark = string.IsNullOrEmpty(good.Remark)
                                ? "" : string.Format("※备注:{0}", good.Remark),
                            IsGive = good.Is_give == 1,
                            Component = components
                        });
                    }
                    else
                    {
                        refundNum += good.Goods_num;
                        refundPrice += total;
                        // Returned dishes get the [退] prefix and go to the shared refund list.
                        goodsRefund.Add(new LorveZo.SqlServiceHelper.Model.Good()
                        {
                            Name = "[退]" + name,
                            Price = good.Price.ToString("0.00"),
                            Number = goodNumChange.ToString("0"),
                            TotalPrice = total.ToString("0.00"),
                            Unit = good.Unit,
                            Remark = good.Remark,
                            IsGive = good.Is_give == 1,
                            Component = components
                        });
                    }
                }
                // Every group is added, so a category whose dishes were all returned still appears
                // with Number 0, Price 0.00 and no goods.
                item.Category = new LorveZo.SqlServiceHelper.Model.Category()
                { Name = goodItem.Key, Number = normalsNum.ToString("0"), Price = normalsPrice.ToString("0.00") };
                resultGoodsInfo.Add(item);
            }

            // The returned-dishes group is appended last, with its count and amount summed over
            // all categories.
            if (goodsRefund.Any())
            {
                resultGoodsInfo.Add(new LorveZo.SqlServiceHelper.Model.GoodsInfo()
                {
                    Category = new LorveZo.SqlServiceHelper.Model.Category() { Name = "退菜" + "", Number = refundNum.ToString("0"), Price = refundPrice.ToString("0.00") },
                    Goods = goodsRefund
                });
            }
            return resultGoodsInfo;
        }

        private decimal FindTotalPrice(List<int> ids)
        {
            decimal errormsg = 0;

            if (null == ids)
            {
                return errormsg;
            }

            return errormsg;
        }

        /// <summary>
        /// Works out the packing and delivery charges of a takeaway order, returned as (packing,
        /// delivery). Orders that are not c_takeaway, and ids with no order, give (0, 0).
        /// </summary>
        private System.Tuple<decimal, decimal> GetTakeawayPriceAndDeliverPrice(int orderId)
        {
            var data = new System.Tuple<decimal, decimal>(0, 0);
            decimal takeawayPrice = 0;
            decimal deliverPrice = 0;
            // Order_from separates takeaway orders taken in the shop from those that came in
            // through the three listed outside sources.
            var order = CurrentDbContext.Set<OrderEntity>().Where(p => p.Id == orderId).Select(o =>
                new
                {
                    o.Order_type,
                    o.Order_from //避免外卖订单查询商家的打包费，接入门店点餐设置时的订单来自标记
                }).FirstOrDefault();
            if (order == null)
            {
                return data;
            }
            //从商家设置取值
            List<string> takeawaySource = new List<string>() { "ele", "meituan", "baidu" };
            // Takeaway orders from any other source are priced from the merchant settings held by
            // MerchantsService.
            if (order.Order_type == "c_takeaway" && !takeawaySource.Contains(order.Order_from))
            {
                var totalPrice = FindTotalPrice(new List<int> { orderId });
                MerchantsService merchantsService = ServiceHelper<MerchantsService>.GetService(CurrentDbContext);
                takeawayPrice = merchantsService.TakeawayPrice(totalPrice, orderId);
                deliverPrice = merchantsService.DeliverPrice(orderId);
            }
            //外卖从订单表t_order读取
            if (order.Order_type == "c_takeaway" && takeawaySource.Contains(order.Order_from))
            {
                // Takeaway orders from a listed source use the charges stored in their takeaway
                // order row; without such a row, both charges stay 0.
                var tOrder = CurrentDbContext.Set<TakeawayOrderEntity>().FirstOrDefault(p => p.Order_id == orderId);
                if (tOrder != null)
                {
                    takeawayPrice = tOrder.Takeaway_price;
                    deliverPrice = tOrder.Deliver_Price;
                }
            }
            return new Tuple<decimal, decimal>(takeawayPrice, deliverPrice);
        }

        /// <summary>
        /// Returns only the packing charge, using the same source split as
        /// GetTakeawayPriceAndDeliverPrice and its own read of the order row.
        /// </summary>
        private decimal GetTakeawayPrice(int orderId)
        {
            var order = CurrentDbContext.Set<OrderEntity>().Where(p => p.Id == orderId).Select(o =>
                new
                {
                    o.Order_type,
                    o.Order_from //避免外卖订单查询商家的打包费，接入门店点餐设置时的订单来自标记
                }).FirstOrDefault();
            if (order == null)
                return 0;
            //从商家设置取值
            List<string> takeawaySource = new List<string>() { "ele", "meituan", "baidu" };
            if (order.Order_type == "c_takeaway" && !takeawaySource.Contains(order.Order_from))
            {
                var totalPrice = FindTotalPrice(new List<int>() { orderId });
                MerchantsService merchantsService = ServiceHelper<MerchantsService>.GetService(CurrentDbContext);
                return merchantsService.TakeawayPrice(totalPrice, orderId);
            }
            //外卖从订单表t_order读取
            if (order.Order_type == "c_takeaway" && takeawaySource.Contains(order.Order_from))
            {
                var tOrder = CurrentDbContext.Set<TakeawayOrderEntity>().FirstOrDefault(p => p.Order_id == orderId);
                if (tOrder != null)
                {
                    return tOrder.Takeaway_price;
                }
            }
            return 0;
        }

        /// <summary>
        /// Returns only the delivery charge, using the same source split. Together with
        /// GetTakeawayPrice, this reads the order row twice for one _GetOrderInfo call.
        /// </summary>
        private decimal GetDeliverPrice(int orderId)
        {
            var order = CurrentDbContext.Set<OrderEntity>().Where(p => p.Id == orderId).Select(o =>
                new
                {
                    o.Order_type,
                    o.Order_from //避免接入门店点餐设置时的订单来自标记
                }).FirstOrDefault();
            if (order == null)
                return 0;
            //从商家设置取值
            List<string> takeawaySource = new List<string>() { "ele", "meituan", "baidu" };
            if (order.Order_type == "c_takeaway" && !takeawaySource.Contains(order.Order_from))
            {
                MerchantsService merchantsService = ServiceHelper<MerchantsService>.GetService(CurrentDbContext);
                return merchantsService.DeliverPrice(orderId);
            }
            //外卖从订单表t_order读取
            if (order.Order_type == "c_takeaway" && takeawaySource.Contains(order.Order_from))
            {
                var tOrder = CurrentDbContext.Set<TakeawayOrderEntity>().FirstOrDefault(p => p.Order_id == orderId);
                if (tOrder != null)
                {
                    return tOrder.Deliver_Price;
                }
            }
            return 0;
        }

        private decimal GetCurrentServicePrice(int order_id)
        {
            return 0;
        }

        /// <summary>
        /// 得到订单数据
        /// </summary>
        public OrderDto GetOrderInfoById(int orderId)
        {
            // Copies a fixed set of columns into a new OrderDto without AutoMapper. OrderDto
            // fields outside this list, such as the check time, remark and service charge, keep
            // their default values.
            try
            {
                var orders = CurrentDbContext.Set<OrderEntity>().AsNoTracking().
                    Where(it => it.Id == orderId).
                    Select(it => new
                    {
                        it.Action_discount,
                        it.Activity_recharge_id,
                        it.Anti_action,
                        it.Cash,
                        it.Cashier_id,
                        it.Cash_coupon,
                        it.Change_price,
                        it.Check_name,
                        it.Coupon,
                        it.Created,
                        it.Custom_pay_id,
                        it.Discount,
                        it.Exchange_id,
                        it.Feature_discount,
                        it.Final_price,
                        it.Fuck_price,
                        it.Give_discount,
                        it.Id,
                        it.Invoice,
                        it.Is_cancel,
                        it.Is_done,
                        it.Is_refund,
                        it.Member_discount,
                        it.Member_id,
                        it.Order_audit,
                        it.Order_from,
                        it.Order_type,
                        it.Other_discount,
                        it.Persons,
                        it.Pre_price,
                        it.Privilege_beans,
                        it.Real_price,
                        it.Rebate,
                        it.Receivable_price,
                        it.Recharge_discount,
                        it.Round_price,
                        it.Server_id,
                        it.Sn,
                        it.Staff_id,
                        it.Total_price,
                        it.Use_point,
                        it.Use_point_num,
                        it.Vcode,
                        it.Voucher_discount,
                    });
                var query = orders.FirstOrDefault();

                // No row with this id gives null, and KCGetOrderInfo passes that null on as its
                // OrderInfo.
                if (query == null)
                {
                    return null;
                }

                var order = new OrderDto()
                {
                    Action_discount = query.Action_discount,
                    Activity_recharge_id = query.Activity_recharge_id,
                    Anti_action = query.Anti_action,
                    Cash = query.Cash,
                    Cashier_id = query.Cashier_id,
                    Cash_coupon = query.Cash_coupon,
                    Change_price = query.Change_price,
                    Check_name = query.Check_name,
                    Coupon = query.Coupon,
                    Created = query.Created,
                    Custom_pay_id = query.Custom_pay_id,
                    Discount = query.Discount,
                    Exchange_id = query.Exchange_id,
                    Feature_discount = query.Feature_discount,
                    Final_price = query.Final_price,
                    Fuck_price = query.Fuck_price,
                    Give_discount = query.Give_discount,
                    Id = query.Id,
                    Invoice = query.Invoice,
                    Is_cancel = query.Is_cancel,
                    Is_done = query.Is_done,
                    Is_refund = query.Is_refund,
                    Member_discount = query.Member_discount,
                    Member_id = query.Member_id,
                    Order_audit = query.Order_audit,
                    Order_from = query.Order_from,
                    Order_type = query.Order_type,
                    Other_discount = query.Other_discount,
                    Persons = query.Persons,
                    Pre_price = query.Pre_price,
                    Privilege_beans = query.Privilege_beans,
                    Real_price = query.Real_price,
                    Rebate = query.Rebate,
                    Receivable_price = query.Receivable_price,
                    Recharge_discount = query.Recharge_discount,
                    Round_price = query.Round_price,
                    Server_id = query.Server_id,
                    Sn = query.Sn,
                    Staff_id = query.Staff_id,
                    Total_price = query.Total_price,
                    Use_point = query.Use_point,
                    Use_point_num = query.Use_point_num,
                    Vcode = query.Vcode,
                    Voucher_discount = query.Voucher_discount,
                };

                return order;
            }
            catch (Exception ex)
            {
                // Errors are recorded with the stack trace and message and reported as null, the
                // same value as a missing order.
                LorveZo.Tool.Config.SystemValue.RecordAlertInfoLog(ex.StackTrace, ex.Message);
                return null;
            }
        }


        /// <summary>
        /// 按单位换算重量
        /// </summary>
        /// <param name="unit">单位</param>
        /// <param name="weight">重量</param>
        private decimal GetWeight(string unit, decimal weight)
        {
            decimal result = 0;
            switch (unit)
            {
                case "克":
                    result = weight / 1000;
                    break;

                //一两
                case "两":
                    result = (weight / 1000) / 50;
                    break;

                //五百克
                case "斤":
                    result = (weight / 1000) / 500;
                    break;

                //一公斤
                case "公斤":
                    result = (weight / 1000) / 1000;
                    break;
                default:
                    break;
            }

            return result;
        }

        /// <summary>
        /// 计算总价并更新到订单信息
        /// </summary>
        public decimal UpdateTotalPrice(int order_id, bool up_total_price = true, bool isSave = false)
        {
            // Recomputes the order's goods total and gift discount from its live goods rows and
            // writes both to c_order. The returned value is the goods total, without the stored
            // service charge.
            decimal? totalPrice = 0;
            try
            {
                // Works in a context of its own, opened from the defaultConnectDB connection and
                // disposed at the end, so changes pending in this service's context are neither
                // seen nor saved here.
                using (var kc = DbContextFactory.Instance.CreateContext("defaultConnectDB"))
                {
                    kc.Configuration.AutoDetectChangesEnabled = false;//关闭自动的变更监测，否则当实体关联多时，查询时很耗时

                    // One read loads the live rows with only the columns the sums need; the sums
                    // below run in memory on that list.
                    var orderGoods = kc.Set<OrderGoodsEntity>().AsNoTracking().Where(p => p.Order_id == order_id && p.Is_delete == 0).
                        Select(p => new { p.Order_id, p.Is_delete, p.Goods_type, p.Price, p.Goods_num, p.Retail_number, p.Retail_price, p.Weight, p.Goods_id, p.Is_give }).ToList();
                    // Retail_number * Retail_price is a nullable product. If either side is null
                    // the retail part counts as 0, so the row still adds its dish price to the
                    // total.
                    var normalPrice = orderGoods.Where(p => p.Order_id == order_id && p.Is_delete == 0 && p.Goods_type != "is_weight").Sum(p =>
                    {
                        decimal price = p.Goods_num * p.Price;
                        decimal? retailPrice = p.Retail_number * p.Retail_price;
                        return price + (retailPrice ?? 0);
                    });//仅处理非称重商品，称重商品只支持前场点菜，后面再加也只保存称重值，不保存总价
                    // The gift amount uses the same formula, limited to rows with Is_give 1, so a
                    // given non-weighed dish counts in both the total and the gift discount.
                    var givePrice = orderGoods.Where(p => p.Order_id == order_id && p.Is_delete == 0 && p.Goods_type != "is_weight" && p.Is_give == 1).Sum(p =>
                    {
                        decimal price = p.Goods_num * p.Price;
                        decimal? retailPrice = p.Retail_number * p.Retail_price;
                        return price + (retailPrice ?? 0);
                    });//赠菜金额

                    var weightGoods = orderGoods.Where(p => p.Order_id == order_id && p.Is_delete == 0 && p.Goods_type == "is_weight").Select(p => new
                    {
                        p.Price,
                        p.Weight,
                        p.Goods_id,
                        p.Is_give
                    }).ToList();
                    decimal giveDiscount = givePrice;
                    decimal totalWeightPrice = 0;
                    if (weightGoods != null && weightGoods.Any())
                    {
                        GoodsService goodsService = ServiceHelper<GoodsService>.GetService(kc);
                        foreach (var item in weightGoods)
                        {
                            // A weighed row's amount is its price times the weight converted for
                            // its goods id. Given weighed rows also add that amount to the gift
                            // discount.
                            var weight = goodsService.ConvertWeightToCalcValueWithGoodsId(item.Goods_id, item.Weight);
                            totalWeightPrice += item.Price * weight;

                            if (item.Is_give == 1)//处理称重赠菜
                            {
                                giveDiscount += item.Price * weight;
                            }
                        }
                    }

                    decimal lastTotalWeightPrice = normalPrice;
                    // For example, non-weighed rows worth 36 plus one weighed row at 30 with a
                    // converted weight of 1.5 give 36 + 45 = 81. The update that follows stores
                    // total_price as this value plus service_charge, with a null charge counting
                    // as 0, so a charge of 5 stores 86. It stores give_discount as computed, and
                    // the {n} placeholders are sent as parameters.
                    totalPrice = lastTotalWeightPrice + totalWeightPrice;
                    //更新总价和赠菜折扣

                    int num = kc.Database.ExecuteSqlCommand("update c_order set total_price={0}+(case when ISNULL(service_charge) then 0 else service_charge end),give_discount={1} where id={2}", totalPrice, giveDiscount, order_id);

                    if (num < 0)
                    {
                        throw new Exception("更新订单价格失败");
                    }
                }
            }
            catch (Exception ex)
            {
                // A failure is logged and not rethrown. The method then returns the total computed
                // so far: 0 when the failure came before the sums, or the computed total even if
                // the update itself failed.
                SysLogsManager.Instance.AddError(ex, "EF UpdateTotalPrice");
            }

            return totalPrice.Value;
        }

        /// <summary>
        /// 用另类扣点击抹数按钮
        /// </summary>
        public BaseDto<bool> UseWipeDiscountClick(RequestScreenCheckoutOnUseOtherDiscountClickDTO data)
        {
            var result = new BaseDto<bool>() { IsSuccess = false };
            decimal wipeValue = 0;
            // A WipeValue that does not parse leaves 0.
            decimal.TryParse(data.WipeValue, out wipeValue);

            if (wipeValue > 0 && data.From != "hxe")
            {
            }
            int order_id = 0;
            int seat_id = 0;
            // Ids that do not parse stay 0, which the checks below treat as not given.
            int.TryParse(data.OrderId, out order_id);
            int.TryParse(data.SeatId, out seat_id);
            // For IndustryType 0, an order id without a seat id finds its seat in the seat-order
            // table. Otherwise a given seat id replaces the order id with the one found for that
            // seat, even when an order id was passed.
            if (data.IndustryType == 0 && order_id > 0 && seat_id < 1)//订单id不为空，桌位id为空，去桌位订单表里查
            {
                seat_id = ServiceHelper<SeatOrderService>.GetService(CurrentDbContext).SearchSeatIdByOrderId(order_id);
            }
            else if (seat_id > 0)//桌位id不为空，去桌位表里找
            {
                order_id = ServiceHelper<SeatService>.GetService(CurrentDbContext).SearchOrderIdBySeatId(seat_id);
            }

            // If the order id is still below 1 after the lookups, the call ends with this message.
            if (order_id < 1)
            {
                result.Message = "订单不存在";
                return result;
            }

            //查找该桌台的整单
            if (seat_id > 0 && data.IndustryType == 0 )
            {
                // For a table order, the combined seats of the table are looked up; this list is
                // never null.
                var seatModels = _SearchCombineOrderBySeat(seat_id);
                if (seatModels != null)
                {
                    foreach (var item in seatModels)
                    {
                    }
                }
            }
            return result;
        }

        protected void _onUseOtherDiscountClick(int order_id, decimal value, string from = "pc")
        {
            if (value > 0 && from != "hxe")
            {
            }
        }
    }
}
