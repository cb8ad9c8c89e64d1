/*
 * Applies dish changes to an order inside one database transaction. After the commit it recomputes
 * the order total, syncs sales counts, and hands kitchen printing and change logging to a
 * background task. Callers reach one shared instance through Instance, whose constructor registers
 * the AutoMapper self-map that both change methods use to take one print copy per action. Each
 * change method groups the incoming goods by their Action text and sends each group to the
 * matching OrderGoodsService call on one context. It then saves once and commits or rolls back.
 * The read methods open a context per call and pass through to OrderService.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using AutoMapper;

using LorveZo.Service.Repository;

using MiviDor.PrintHelper;
using LorveZo.DataTransportObject.FastFood;
using LorveZo.DataTransportObject.Hall;
using LorveZo.Service.Core.Dto;

using LorveZo.DataTransportObject.Print;
using System.Data.SqlClient;
using System.Configuration;
using System.Diagnostics;
using LorveZo.Tool.TraceManager;
using LorveZo.Tool.Common;

using LorveZo.SqlServiceHelper.Services;
using LorveZo.SqlServiceHelper.Model;


namespace LorveZo.Service.Business.Logic
{
    public class KCOrderServiceLogic
    {
        /// <summary>
        /// Guards creation of _instance; every read of Instance takes this lock, not only the first
        /// one.
        /// </summary>
        private static readonly object _lockObj = new object();

        private static KCOrderServiceLogic _instance;

        private KCOrderServiceLogic()
        {
            // Registers a same-type map so Mapper.Map<Order>(order) yields a separate Order object
            // whose Action, OrderType and Goods can be set without reassigning those members on
            // the caller's order. It uses the static Mapper, so the registration is process-wide.
            // It runs once, because the lazily created instance is built once.
            Mapper.CreateMap<DataTransportObject.Print.Order, DataTransportObject.Print.Order>();
        }

        public static KCOrderServiceLogic Instance
        {
            get
            {
                lock (_lockObj)
                {
                    // Checking and creating under the same lock keeps two first callers from each
                    // building an instance.
                    if (_instance == null)
                    {
                        _instance = new KCOrderServiceLogic();
                    }
                }

                return _instance;
            }
        }

        //获取快餐指定订单信息
        public RespondGetHistoryGoodDTO GetKcOrderGoodInfoByOrderId(int orderId, bool includeDelete = false)
        {
            // Returns the service result only when the service answered and reported success. A
            // null response and a failed one both come back as null, so callers cannot tell them
            // apart. includeDelete is passed through unchanged.
            using (var dbContext = DbContextFactory.Instance.CreateContext(LorveZo.Service.Core.Helpers.EnumSqlName.defaultConnectDB))
            {
                var orderService = ServiceHelper<OrderService>.GetService(dbContext);

                var respServiceDto = orderService.KcGetOrderGoodInfoByOrderId(orderId, includeDelete);

                if (respServiceDto != null && respServiceDto.IsSuccess)
                {
                    return respServiceDto.Result;
                }
                else
                {
                    return null;
                }
            }
        }

        public LorveZo.DataTransportObject.FastFood.KCOrderInfo GetKCOrderInfo(int orderId)
        {
            // Same unwrap as above: the KCOrderInfo on success, otherwise null. The context is
            // disposed when the method returns.
            using (var dbContext = DbContextFactory.Instance.CreateContext(LorveZo.Service.Core.Helpers.EnumSqlName.defaultConnectDB))
            {
                var orderService = ServiceHelper<OrderService>.GetService(dbContext);

                var respServiceDto = orderService.KCGetOrderInfo(orderId);

                if (respServiceDto != null && respServiceDto.IsSuccess)
                {
                    return respServiceDto.Result;
                }
                else
                {
                    return null;
                }
            }
        }

        //快餐修改菜品数量（添加，减少）
        public BaseDto<int> KcChangeOrderGoods(DataTransportObject.Print.Order order)
        {
            // Starts as failed, so the early return and the catch path report failure unless the
            // commit branch sets it.
            var baseDto = new BaseDto<int> { IsSuccess = false };
            // A null order or null Goods is rejected before any parsing or database work. An empty
            // Goods list passes, saves nothing, commits and still runs the total update and the
            // log task.
            if (order == null || order.Goods == null)
            {
                baseDto.Message = "订单或菜品不能为空！";
                return baseDto;
            }
            var listPrintOrder = new List<DataTransportObject.Print.Order>();
            // OrderId must be numeric text. int.Parse throws here, outside the try below, so a bad
            // id reaches the caller as an exception rather than as a failed BaseDto.
            int orderId = int.Parse(order.OrderId);
            var goodsArray = new List<int>();

            #region 解析对象

            // Groups goods by upper-cased Action, so "add", "Add" and "ADD" land in one list and
            // reach the service in one call. A null Action throws at ToUpper, also outside the
            // try.
            Dictionary<string, List<OrderGoods>> dictOrderGoods=new Dictionary<string,List<OrderGoods>>();
            foreach (var item in order.Goods)
            {
                if (dictOrderGoods.ContainsKey(item.Action.ToUpper()))
                {
                    dictOrderGoods[item.Action.ToUpper()].Add(item);
                }
                else
                {
                    dictOrderGoods.Add(item.Action.ToUpper(),new List<OrderGoods>{item});
                }
            }

            #endregion

            using (var dbContext = DbContextFactory.Instance.CreateContext(LorveZo.Service.Core.Helpers.EnumSqlName.defaultConnectDB))
            {
                var orderGoodsService = ServiceHelper<OrderGoodsService>.GetService(dbContext);
                // These three settings change only this context instance, which lives until the
                // using block ends.
                dbContext.Configuration.LazyLoadingEnabled = false;
                dbContext.Configuration.ProxyCreationEnabled = false;
                dbContext.Configuration.ValidateOnSaveEnabled = false;

                // All action groups go through one context and one transaction, so a throw from
                // any service call rolls back every group handled so far.
                using (var tran = dbContext.Database.BeginTransaction())
                {
                    try
                    {
                        foreach (var itemAction in dictOrderGoods)
                        {
                            // Keys other than the six cases are skipped without error; their goods
                            // still appear in the change log, which serializes all of order.Goods.
                            switch (itemAction.Key)
                            {
                                //减菜
                                case "SUB":                      
                                    {
                                        var respOrderSubGoods = orderGoodsService.DeleteOrderGoods(itemAction.Value, false);
                                        if (respOrderSubGoods.IsSuccess && respOrderSubGoods.Result != null)
                                        {
                                            // Union merges returned goods ids with earlier ones
                                            // and drops duplicates: [3,5] from SUB, then [5,7]
                                            // from ADD, gives [3,5,7].
                                            goodsArray = goodsArray.Union(respOrderSubGoods.Result).ToList();
                                        }
                                        // Sets the print direction for the kitchen ticket. Sub
                                        // marks removed dishes and Add marks added ones. Each
                                        // action prints its own copy of the order, so the order
                                        // keeps all its goods for the log.
                                        var printOrder = Mapper.Map<DataTransportObject.Print.Order>(order);
                                        printOrder.Action = PrintActionEnum.Sub;
                                        printOrder.OrderType = OrderTypeEnum.Snack;
                                        printOrder.Goods = itemAction.Value;
                                        listPrintOrder.Add(printOrder);
                                    }
                                    break;
                                //加菜
                                case "ADD":                               
                                    {
                                        // Only the SUB and ADD branches read a service result or
                                        // make a print copy. The other four calls ignore what the
                                        // service returns.
                                        var respOrderAddGoods = orderGoodsService.AddOrderGoods(itemAction.Value, true);
                                        if (respOrderAddGoods.IsSuccess && respOrderAddGoods.Result != null)
                                        {
                                            goodsArray = goodsArray.Union(respOrderAddGoods.Result).ToList();
                                        }
                                        var printOrder = Mapper.Map<DataTransportObject.Print.Order>(order);
                                        printOrder.Action = PrintActionEnum.Add;
                                        printOrder.OrderType = OrderTypeEnum.Snack;
                                        printOrder.Goods = itemAction.Value;
                                        listPrintOrder.Add(printOrder);
                                    }
                                    break;
                                //赠菜
                                case "GIVE":
                                    {
                                        // Give, cancel-give, price and weight changes reach only
                                        // the database and the change log; they add no print copy.
                                        orderGoodsService.GiveGoods(itemAction.Value, false);
                                    }
                                    break;
                                //取消赠送
                                case "CANCELGIVE":
                                    {
                                        orderGoodsService.CancelGiveGoods(itemAction.Value, false);
                                    }
                                    break;
                                //修改菜品价格
                                case "ALERTPRICE":
                                    {
                                        orderGoodsService.AlterPrice(itemAction.Value, false);
                                    }
                                    break;
                                //改称重
                                case "WEIGHT":
                                    {
                                        orderGoodsService.SetWeight(itemAction.Value, false);
                                    }
                                    break;
                                default:
                                    {
                                    }
                                    break;
                            }
                        }

                        // One save after all groups. The commit branch below is the only place
                        // that sets success.
                        var result = dbContext.SaveChanges();

                        if (result >= 0)
                        {
                                tran.Commit();
                                baseDto.IsSuccess = true;
                        }
                        else
                        {
                            tran.Rollback();
                            baseDto.IsSuccess = false;
                            baseDto.Message = "操作失败！";
                        }
                    }
                    catch (Exception ex)
                    {
                        // Logs the exception, rolls back and returns its message. Clearing the
                        // print list leaves nothing queued, and since IsSuccess stays false the
                        // post-commit block below is skipped.
                        SysLogsManager.Instance.AddLogs(ex, "KcChangeOrderGoods");

                        tran.Rollback();
                        baseDto.IsSuccess = false;
                        baseDto.Message = ex.Message;
                        if (listPrintOrder != null)
                        {
                            listPrintOrder.Clear();
                        }
                    }
                }
            }

            // Everything below runs after the commit and outside the transaction. A throw from the
            // total update or the sales sync is not rolled back and is not caught here.
            if (baseDto.IsSuccess)
            {
                Stopwatch watch = new Stopwatch();
                watch.Start();
                // Recomputes the order's stored total from the committed goods. The elapsed time
                // goes only to Trace output.
                ServiceFactory.Intance.OrderServiceObj.UpdateTotalPrice(orderId, true, true);
                watch.Stop();
                Trace.WriteLine(string.Format("EF UpdateTotalPrice耗时:{0}ms", watch.ElapsedMilliseconds));

                // Sales sync receives the distinct ids that SUB and ADD returned. Nothing is sent
                // when neither returned ids.
                if (goodsArray != null && goodsArray.Any())
                {
                    //同步快吗帮销量
                    CommonServices.GoodsSaleSync(goodsArray, false);
                }

                // Printing and logging run on a pool task that is not awaited. The method returns
                // before they finish, and their exceptions never reach baseDto.
                Task.Factory.StartNew(() =>
                {
                    // Copies print only when the request asked for kitchen printing, one after
                    // another in list order; the log is written either way. Example key: OrderId
                    // "42" gives change_order_goods_42.
                    if (listPrintOrder.Any()&&order.IsPrintKitchen)
                    {
                        //快餐点餐后厨打印
                        //同步执行打印
                        foreach (var item in listPrintOrder)
                        {
                            PrintManager.Instance.OrderPrint(item);
                        }
                    }

                    //日志b 用ef方式插入日志
                    ServiceFactory.Intance.LogServiceObj.InsertLog(new LogDto
                    {
                        Key = string.Format("change_order_goods_{0}",order.OrderId),
                        Content = LorveZo.Tool.JsonConvertTool.SingleJsonConvertHelper.Instance.ConvertToJsonString(order.Goods),
                        Created = DatetimeHelper.ConvertDateTimeInt(DateTime.Now)
                    },true);
                });
            }

            return baseDto;
        }

        //修改菜品数量（添加，减少）
        public BaseDto<int> GeneralChangeOrderGoods(DataTransportObject.Print.Order order)
        {
            // Starts as failed, so only the commit branch below reports success.
            var baseDto = new BaseDto<int> { IsSuccess = false };
            if (order == null || order.Goods == null)
            {
                baseDto.Message = "订单或菜品不能为空！";
                return baseDto;
            }
            var listPrintOrder = new List<DataTransportObject.Print.Order>();
            // Parsed before the transaction opens; non-numeric text throws here and reaches the
            // caller as an exception.
            int orderId = int.Parse(order.OrderId);
            var goodsArray = new List<int>();

            using (var dbContext = DbContextFactory.Instance.CreateContext(LorveZo.Service.Core.Helpers.EnumSqlName.defaultConnectDB))
            {
                // The transaction sits outside a using block; the commit or rollback below is what
                // ends it.
                var tran = dbContext.Database.BeginTransaction();//当前环境采用事物
                try
                {
                    //取出订单菜品的行为，按照不同行为分开处理,可以按照型号分割
                    var query = from p in order.Goods
                                group p by p.Action
                                    into m
                                    select m;
                    var orderGoodsService = ServiceHelper<OrderGoodsService>.GetService(dbContext);

                    // GroupBy on the raw Action is case-sensitive, so "add" and "ADD" form two
                    // groups. The switch upper-cases each key, so both run as ADD, in separate
                    // service calls with separate print copies. A null Action forms its own group
                    // and throws at ToUpper inside the try, which rolls everything back.
                    foreach (var item in query)
                    {
                        switch (item.Key.ToUpper())
                        {
                            //减菜
                            case "SUB":
                                {
                                    var respOrderSubGoods = orderGoodsService.DeleteOrderGoods(item.ToList(), false);
                                    if (respOrderSubGoods.IsSuccess && respOrderSubGoods.Result != null)
                                    {
                                        // AddRange keeps duplicates, unlike the Union in
                                        // KcChangeOrderGoods: [3,5] then [5,7] gives [3,5,5,7].
                                        goodsArray.AddRange(respOrderSubGoods.Result);
                                    }
                                    // Unlike KcChangeOrderGoods, this method keeps the request's
                                    // OrderType, which decides below whether the takeaway fees
                                    // apply and whether print times are updated. The order keeps
                                    // the last action and its goods, which the caller prints; each
                                    // action prints and marks its own copy.
                                    order.Action = PrintActionEnum.Sub;
                                    order.Goods = item.ToList();
                                    // The mapped copy takes order's Action and Goods as they are
                                    // at this point. Later reassignments of order.Action and
                                    // order.Goods do not change copies already in the list.
                                    listPrintOrder.Add(Mapper.Map<DataTransportObject.Print.Order>(order));
                                }
                                break;
                            //加菜
                            case "ADD":
                                {
                                    var respOrderAddGoods = orderGoodsService.AddOrderGoods(item.ToList(), true);
                                    if (respOrderAddGoods.IsSuccess && respOrderAddGoods.Result != null)
                                    {
                                        goodsArray.AddRange(respOrderAddGoods.Result);
                                    }
                                    order.Action = PrintActionEnum.Add;
                                    order.Goods = item.ToList();
                                    listPrintOrder.Add(Mapper.Map<DataTransportObject.Print.Order>(order));
                                }
                                break;
                            //赠菜
                            case "GIVE":
                                {
                                    // As in KcChangeOrderGoods, these four actions make no print
                                    // copy and ignore service results.
                                    orderGoodsService.GiveGoods(item.ToList(), false);
                                }
                                break;
                            //取消赠送
                            case "CANCELGIVE":
                                {
                                    orderGoodsService.CancelGiveGoods(item.ToList(), false);
                                }
                                break;
                            //修改菜品价格
                            case "ALERTPRICE":
                                {
                                    orderGoodsService.AlterPrice(item.ToList(), false);
                                }
                                break;
                            //改称重
                            case "WEIGHT":
                                {
                                    orderGoodsService.SetWeight(item.ToList(),false);
                                }
                                break;
                            default:
                                {
                                }
                                break;
                        }
                    }


                    // One save after all groups. Success is set only when the commit runs.
                    var result = dbContext.SaveChanges();

                    if (result >= 0)
                    {
                        tran.Commit();
                        baseDto.IsSuccess = true;
                    }
                    else
                    {
                        tran.Rollback();
                        baseDto.IsSuccess = false;
                        baseDto.Message = "操作失败！";
                    }
                }
                catch (Exception ex)
                {
                    // Logs the exception, rolls back and returns its message. Clearing the print
                    // list and leaving IsSuccess false skips all printing, sales sync and logging
                    // below.
                    SysLogsManager.Instance.AddLogs(ex, "GeneralChangeOrderGoods");

                    tran.Rollback();
                    baseDto.IsSuccess = false;
                    baseDto.Message = ex.Message;
                    if (listPrintOrder != null)
                    {
                        listPrintOrder.Clear();
                    }
                }
            }

            if (baseDto.IsSuccess)
            {
                // The recomputed total is kept for the takeaway sum below.
                var totalPrice = ServiceFactory.Intance.OrderServiceObj.UpdateTotalPrice(orderId, true, true);

                //修改订单外卖价格
                if (order.OrderType == OrderTypeEnum.Takeaway)
                {
                    //更新省餐包装费外送费
                    ServiceFactory.Intance.TakeawayOrderServiceObj.UpdateTakeawayInfo(orderId, order.TakeawayInfo.PackagePrice, order.TakeawayInfo.DeliverPrice);

                    //外卖订单：需要加上外送费和包装费
                    //要保证菜的总价一定是加上：包装和外送费的价格(注意，不要放在修改外卖订单的方法updateordertotal里面，会导致无限死循环)
                    order.FinalPrice = totalPrice + order.TakeawayInfo.PackagePrice + order.TakeawayInfo.DeliverPrice;
                }

                // Sends the touched goods ids, duplicates included, on the calling thread before
                // the background task starts.
                if (goodsArray != null && goodsArray.Any())
                {
                    //同步么得app 销量
                    CommonServices.PhpGoodsSaleSync(goodsArray, "0");
                }

                //后台线程打印，线程是单独的数据连接
                Task.Factory.StartNew(() =>
                {
                    // Runs on a pool task that this method does not await. A fresh context is
                    // opened because the request's context was disposed when its using block
                    // ended. With an empty print list no context is opened, but the log is still
                    // written.
                    if (listPrintOrder.Any())
                    {
                        using (var dbContext = DbContextFactory.Instance.CreateContext(LorveZo.Service.Core.Helpers.EnumSqlName.defaultConnectDB))
                        {
                            var orderGoodsService = ServiceHelper<OrderGoodsService>.GetService(dbContext);
                            foreach (var item in listPrintOrder)
                            {
                                        // Each copy prints before its goods' print time is
                                        // updated. Only Snack and Takeaway copies get that update;
                                        // copies of other order types print without it.
                                        PrintManager.Instance.OrderPrint(item);

                                        //最好是等打印完成再更新最后打印tiem，这里不再取返回值，降低耦合
                                        if (item.OrderType == OrderTypeEnum.Snack ||
                                            item.OrderType == OrderTypeEnum.Takeaway)
                                        {
                                            orderGoodsService.UpdatePrintKitchen(item.Goods);
                                        }
                            }
                        }
                    }

                    //日志b 用ef方式插入日志
                    ServiceFactory.Intance.LogServiceObj.InsertLog(new LogDto
                    {
                        Key = string.Format("change_order_goods_{0}", order.OrderId),
                        Content = LorveZo.Tool.JsonConvertTool.SingleJsonConvertHelper.Instance.ConvertToJsonString(order.Goods),
                        Created = DatetimeHelper.ConvertDateTimeInt(DateTime.Now)
                    },true);
                });
            }

            return baseDto;
        }

        /// <summary>
        /// 获取结账订单信息
        /// </summary>
        /// <param name="orderId"></param>
        /// <returns></returns>
        public BaseDto<CheckoutInitOrder> KcGetCheckoutOrderInfo(int orderId)
        {
            using (var dbContext = DbContextFactory.Instance.CreateContext(LorveZo.Service.Core.Helpers.EnumSqlName.defaultConnectDB))
            {
                // Unlike the two getters above, this returns the service's BaseDto unchanged, so
                // IsSuccess and Message reach the caller.
                var orderService = ServiceHelper<OrderService>.GetService(dbContext);

                return orderService.KcGetCheckoutOrderInfo(orderId);
            }
        }
    }
}
