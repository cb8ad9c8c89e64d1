/*
 * Creates, changes and reads order item rows (OrderGoodsEntity), each holding a count of one goods
 * entry in an order. The simple insert, update, delete and paged query wrappers catch, log and
 * report their own exceptions. Adding, returning, giving, cancelling a gift, changing price,
 * weighing and print marking work on tracked rows. When only part of a row's count is affected,
 * they split it by shrinking the original row and adding a new row for the affected part. Most
 * defer saving to an isSave flag, so a caller can join several steps in one SaveChanges, and stock
 * counts are adjusted through GoodsService.UpdateNumber.
 */
#region using ..

using System;
using System.Collections.Generic;
using System.Linq;
using System.Linq.Expressions;
using AutoMapper;
using PagedList;
using LorveZo.DataTransportObject.Print;
using LorveZo.Service.Core;
using LorveZo.Service.Core.Condto;
using LorveZo.Service.Core.Dto;
using LorveZo.Service.Core.Entity;
using LorveZo.Service.Repository;
using LorveZo.SqlServiceHelper;
using LorveZo.SqlServiceHelper.Model;
using LorveZo.Tool.Common;
using System.Data.Entity;

#endregion

namespace LorveZo.Service.Business
{
    public partial class OrderGoodsService : BaseService<OrderGoodsEntity>
    {
        /// <summary>
        /// Builds the service on the given context (null is passed through to the base) and
        /// registers AutoMapper maps in both directions between the entity and OrderGoodsDto. These
        /// go through the static Mapper, so each construction registers them again.
        /// </summary>
        public OrderGoodsService(DbContext dbContext = null)
            : base(dbContext)
        {
            //api DTO mapping
            Mapper.CreateMap<OrderGoodsEntity, OrderGoodsDto>();
            Mapper.CreateMap<OrderGoodsDto, OrderGoodsEntity>();
        }

        #region public functions
        /// <summary>
        /// Returns the entity set from a repository built for the context passed in, not for this
        /// service's own context, so entities added through it are saved by that context.
        /// </summary>
        public DbSet<OrderGoodsEntity> GetDbSet(DbContext dbContext)
        {
            return RepositoryFactory<OrderGoodsEntity>.GetRepository(dbContext).GetDbSet();
        }
        #region 查询订单菜的列表
        /// <summary>
        /// Pages all order item rows by Id and maps each one to a DTO. The condition object
        /// supplies only the page index and size; no filtering is applied to the query.
        /// </summary>
        public BaseDto<PageDto<OrderGoodsDto>> QueryOrderGoods(OrderGoodsCondDto ordergoodsCondDto)
        {
            var groupBaseDto = new BaseDto<PageDto<OrderGoodsDto>>();
            try
            {
                // A null condition skips the query, so the caller gets the new BaseDto back with
                // no Result and no message.
                if (ordergoodsCondDto != null)
                {
                    var queryFix = Repository.Query();   //筛选条件
                    // ToPagedList runs a count query and a page query. The OrderBy is needed
                    // because Entity Framework will not Skip over an unordered query. PagedList
                    // page numbers start at 1, so with index 2 and size 10, items 11 to 20 come
                    // back.
                    var queryEnd = queryFix.OrderBy(o => o.Id).ToPagedList(ordergoodsCondDto.CurrentPageIndex, ordergoodsCondDto.PageSize); //IPagedList<TEntity>			
                    groupBaseDto.IsSuccess = true;
                    var pageGroupDto = new PageDto<OrderGoodsDto>()
                    {
                        ToalPage = queryEnd.PageCount,
                        CurrentPageIndex = queryEnd.PageNumber,
                        PageSize = queryEnd.PageSize,
                        TotalItem = queryEnd.TotalItemCount,
                        Items = new List<OrderGoodsDto>()
                    };
                    // Mapping happens in memory over the page already loaded, because AutoMapper
                    // calls cannot be translated into SQL.
                    queryEnd.ToList().ForEach(c => pageGroupDto.Items.Add(Mapper.Map<OrderGoodsDto>(c)));
                    groupBaseDto.Result = pageGroupDto;
                }
            }
            catch (Exception ex)
            {
                // Any failure in the query or mapping is logged with the exception and turned into
                // IsSuccess false plus a fixed message; nothing is rethrown to the caller.
                var errMsg = "查询c_order_goods列表出错";
                LogHelper.Instance.LogError(errMsg, ex);
                groupBaseDto.IsSuccess = false;
                groupBaseDto.Message = errMsg;
            }
            return groupBaseDto;
        }
        #endregion

        #region 更新c_order_goods

        /// <summary>
        /// Maps the DTO to a new entity and hands it to the repository as an update. Result is left
        /// unset; success only reflects whether SaveChanges wrote at least one row.
        /// </summary>
        public BaseDto<int> UpdateOrderGoods(OrderGoodsDto ordergoodsDto)
        {
            var retDtoGroup = new BaseDto<int>();
            try
            {
                Repository.Update(Mapper.Map<OrderGoodsEntity>(ordergoodsDto), false);
                // A save that affects zero rows counts as failure, but no message is set in that
                // case; only exceptions fill Message.
                retDtoGroup.IsSuccess = Repository.SaveChanges() > 0;
            }
            catch (Exception ex)
            {
                var errMsg = "更新c_order_goods出错";
                LogHelper.Instance.LogError(errMsg, ex);
                retDtoGroup.IsSuccess = false;
                retDtoGroup.Message = errMsg;
            }
            return retDtoGroup;
        }
        #endregion


        #region 新增c_order_goods

        /// <summary>
        /// Maps the DTO to a new entity, inserts and saves it. As with the update, success means at
        /// least one row was written, and exceptions are logged and reported rather than thrown.
        /// </summary>
        public BaseDto<int> InsertOrderGoods(OrderGoodsDto ordergoodsDto)
        {
            var retDtoGroup = new BaseDto<int>();
            try
            {
                Repository.Insert(Mapper.Map<OrderGoodsEntity>(ordergoodsDto));
                retDtoGroup.IsSuccess = Repository.SaveChanges() > 0;
            }
            catch (Exception ex)
            {
                var errMsg = "添加c_order_goods出错";
                LogHelper.Instance.LogError(errMsg, ex);
                retDtoGroup.IsSuccess = false;
                retDtoGroup.Message = errMsg;
            }
            return retDtoGroup;
        }

        #endregion

        #region 根据id删除

        /// <summary>
        /// Deletes by key without loading the row first: the repository receives a new entity
        /// carrying only the Id.
        /// </summary>
        public BaseDto<int> DeleteOrderGoodsById(int id)
        {
            var retDtoGroup = new BaseDto<int>();
            try
            {
                // Only Id is set on this entity, so any logic in Delete that reads other fields
                // sees default values.
                Repository.Delete(new OrderGoodsEntity() { Id = id });
                retDtoGroup.IsSuccess = Repository.SaveChanges() > 0;
            }
            catch (Exception ex)
            {
                var errMsg = "删除c_order_goods出错";
                LogHelper.Instance.LogError(errMsg, ex);
                retDtoGroup.IsSuccess = false;
                retDtoGroup.Message = errMsg;
            }
            return retDtoGroup;
        }

        #endregion

        #region 单个或多个删除订单商品

        /// <summary>
        /// 
        /// </summary>
        /// <param name="orderGoodsList">订单商品信息</param>
        /// <param name="isSave">是否保存数据库</param> 
        public BaseDto<List<int>> DeleteOrderGoods(List<OrderGoods> orderGoodsList, bool isSave = false)
        {
            // Returns ordered items, fully or partly. Rows not already deleted are loaded, and
            // each request is matched by Id. A smaller count splits the row into a kept part and a
            // new deleted part, and an equal or larger count marks the whole row deleted.
            // Afterwards stock is adjusted with "+", and the context is saved when isSave is true.
            // The Result carries what UpdateNumber returned.
            BaseDto<List<int>> retDto = new BaseDto<List<int>>
               {
                   IsSuccess = true,
                   Message = ""
               };
            // A null or empty list fails at once with a message, before any query runs.
            if (orderGoodsList == null || !orderGoodsList.Any())
            {
                retDto.IsSuccess = false;
                retDto.Message = "没有找到该菜品或者菜品已经划菜";
                return retDto;
            }
            // The set comes from CurrentDbContext, the same context used by the
            // EFExtensions.Update calls, the SaveChanges calls and the services fetched below.
            var dbset = CurrentDbContext.Set<OrderGoodsEntity>();

            var alist = new List<int>();//退菜ID(没有划菜的)
            // int.Parse throws FormatException on a non-numeric Id and ArgumentNullException on a
            // null one, and nothing here catches them, so bad input ends the call with an
            // exception.
            alist = orderGoodsList.Select(p => int.Parse(p.Id)).ToList();
            if (alist == null)
            {
                retDto.IsSuccess = false;
                retDto.Message = "退菜数据有问题";
                return retDto;
            }

            // Only the needed columns are projected into anonymous objects. These are not tracked
            // entities, so every change to an existing row below goes through EFExtensions.Update
            // with a predicate on Id. Rows with Is_delete set are excluded, so a row already
            // returned is never matched again.
            var orderGoods = (from p in dbset
                              where alist.Contains(p.Id) && p.Is_delete == 0
                              select new
                              {
                                  p.Id,
                                  p.Goods_num,
                                  p.Kinds_id,
                                  p.Retail_number,
                                  p.Remark,
                                  p.Goods_id,
                                  p.Order_id,
                                  p.Goods_type,
                                  p.Price,
                                  p.Dish_kitchen_status,
                                  p.Reminder_status
                              }).ToList();
            // If none of the requested Ids match a live row, the call fails with a message and no
            // stock change happens.
            if (orderGoods == null || !orderGoods.Any())
            {
                retDto.IsSuccess = false;
                retDto.Message = "没有找到该菜品或者菜品已经划菜";
                return retDto;
            }

            // Each request is handled on its own. Ids of zero or below, and Ids that matched no
            // live row, are skipped without any error.
            foreach (var p in orderGoodsList)
            {
                var id = int.Parse(p.Id);
                if (id <= 0)
                {
                    continue;
                }
                var firstGoods = orderGoods.FirstOrDefault(og => og.Id.Equals(id));
                if (firstGoods == null)
                {
                    continue;
                }
                // Partial return. For example, a row holding 5 with a request for 2 is updated to
                // hold 3 with Update_number 2. A new deleted row holding 2 is added for the
                // returned part.
                if (p.Number < firstGoods.Goods_num)
                {
                    //修改并添加
                    if (firstGoods != null)
                    {
                        var num = firstGoods.Goods_num - p.Number;
                        // The new count is captured in num before the expression is built, so the
                        // update writes the value computed from the loaded row.
                        EFExtensions.Update<OrderGoodsEntity>(CurrentDbContext, t => new OrderGoodsEntity { Goods_num = num, Update_number = p.Number }, t => t.Id == id);
                    }
                    // The new row copies the order, goods, type, price, kitchen status and
                    // reminder status from the loaded row and stamps the operator fields. It is
                    // created with Is_delete 1, so it only records the returned amount. Retail and
                    // other flags are set to zero.
                    var item = dbset.Add(new OrderGoodsEntity
                        {
                            Goods_num = p.Number,
                            Is_delete = 1,
                            Remark = p.Mark,
                            Update_time = DatetimeHelper.ConvertDateTimeInt(DateTime.Now),
                            Update_number = p.Number,
                            Operate_from = p.OperateFrom,
                            Operate_staff_id = String.IsNullOrEmpty(p.OperateStaffId) ? 0 : int.Parse(p.OperateStaffId),
                            Operate_remark = p.OperateRemark,
                            Operate_user_id = String.IsNullOrEmpty(p.OperateUserId) ? 0 : int.Parse(p.OperateUserId),
                            Goods_type = firstGoods.Goods_type,
                            Retail_price = 0,
                            Goods_id = firstGoods.Goods_id,
                            Is_huacai = 0,
                            Kinds_id = 0,
                            Weight = 0,
                            Is_chuancai = 0,
                            Seat_id = 0,
                            Dish_kitchen_status = firstGoods.Dish_kitchen_status,
                            Event_id = 0,
                            Is_give = 0,
                            Is_passed = 0,
                            Huacai_state = 0,
                            Reminder_status = firstGoods.Reminder_status,
                            Is_print_kitchen = 0,
                            Is_temp_change_price = 0,
                            Order_id = firstGoods.Order_id,
                            Price = firstGoods.Price,
                            Reminder_times = 0,
                            Window_id = 0,
                            Retail_number = 0
                        });
                    //存储组件信息
                    if (p.ChooseDetail != null && p.ChooseDetail.Any())
                    {
                        // Saving here lets the database assign item.Id, which the component log
                        // needs. This save also writes every other change pending in the context
                        // at this point.
                        var num = CurrentDbContext.SaveChanges();
                        if (num > 0)
                        {
                            //添加子菜品记录
                            ServiceHelper<GoodsComponentTransactionLogService>.GetService(CurrentDbContext)
                                .AddGoodsComponentTransactionLog(item.Id, p.ChooseDetail, p.Number);
                        }
                    }
                }
                else if (p.Number == firstGoods.Goods_num)
                {
                    // Whole row returned: the row is marked deleted, and the request's mark is
                    // appended to its existing remark. The gift flag is cleared and the operator
                    // fields are stamped.
                    if (firstGoods != null)
                    {
                        //先删除的
                        EFExtensions.Update<OrderGoodsEntity>(CurrentDbContext, t => new OrderGoodsEntity
                            {
                                Is_delete = 1,
                                Update_number = p.Number,
                                Remark = firstGoods.Remark + p.Mark,
                                Is_give = 0,
                                Operate_staff_id = String.IsNullOrEmpty(p.OperateStaffId) ? 0 : int.Parse(p.OperateStaffId),
                                Operate_user_id = String.IsNullOrEmpty(p.OperateUserId) ? 0 : int.Parse(p.OperateUserId),
                                Operate_from = p.OperateFrom,
                                Operate_remark = p.OperateRemark
                            }, t => t.Id == id);
                    }
                }
                else
                {
                    // A request larger than the row's count marks the whole row deleted in the
                    // same way. Update_number records the requested number, not the row's count.
                    EFExtensions.Update<OrderGoodsEntity>(CurrentDbContext, t => new OrderGoodsEntity
                        {
                            Is_delete = 1,
                            Update_number = p.Number,
                            Remark = firstGoods.Remark + p.Mark,
                            Is_give = 0,
                            Operate_staff_id = String.IsNullOrEmpty(p.OperateStaffId) ? 0 : int.Parse(p.OperateStaffId),
                            Operate_user_id = String.IsNullOrEmpty(p.OperateUserId) ? 0 : int.Parse(p.OperateUserId),
                            Operate_from = p.OperateFrom,
                            Operate_remark = p.OperateRemark
                        }, p1 => p1.Id == id);
                }
            }
            // Stock is adjusted for the whole input list with the "+" sign, including requests
            // skipped above. The add methods pass "-" to the same call.
            var updateResult = ServiceHelper<GoodsService>.GetService(CurrentDbContext).UpdateNumber(orderGoodsList, "+");
            if (updateResult.IsSuccess && updateResult.Result != null)
            {
                retDto.Result = updateResult.Result;
            }
            // With isSave false, the changes pending in the context stay for the caller to save.
            // Changes already written by an early save for component items remain written either
            // way.
            if (isSave)
            {
                var del = CurrentDbContext.SaveChanges();
                if (del < 0)
                {
                    throw new Exception("更新失败");
                }
            }
            return retDto;
        }
        #endregion

        #region 单个或多个添加订单商品

        /// <summary>
        /// 
        /// </summary>
        /// <param name="orderGoods">订单商品信息</param>
        /// <param name="isSave">是否保存数据库</param> 
        public BaseDto<List<int>> AddOrderGoods(OrderGoods orderGoods, bool isSave = false)
        {
            // Adds one order item. It first asks GoodsService.CheckNumber about this item; if that
            // fails, it returns IsSuccess false and adds nothing. Otherwise it adds a new row and
            // writes component logs when present. Stock is adjusted with "-", and IsSuccess is set
            // true only when isSave is true and the save does not report a negative count.
            try
            {
                var retDto = new BaseDto<List<int>>
                {
                    IsSuccess = false
                };
                //订单id
                string orderId = orderGoods.OrderId;
                //商品id
                int goods_id = int.Parse(orderGoods.GoodsId);
                //商品数量
                decimal number = orderGoods.Number;
                //更新时间
                long update_time = DatetimeHelper.GetTimeStamp(DateTime.Now);
                //重量
                int weight = ServiceFactory.Intance.GoodsServiceObj.ConvertWeightToDBValue(goods_id, orderGoods.Weight);
                //价格
                decimal price = orderGoods.Price;
                //价格
                decimal retail_price = default(decimal);
                // GoodsService.CheckNumber gets a one-item list. Its result alone decides whether
                // anything is added or any stock is touched.
                if (ServiceFactory.Intance.GoodsServiceObj.CheckNumber(new List<OrderGoods> { orderGoods }))
                {
                    // adId holds SaveChanges counts. In the row added next, Retail_price is always
                    // 0, Reminder_status defaults to "ji_qi", Goods_type defaults to "normal",
                    // Operate_from is "window" and Is_print_kitchen is 1.
                    int adId = 0;
                    //增加订单对应的商品数据
                    var entity = Repository.GetDbSet().Add(new OrderGoodsEntity()
                         {
                             Order_id = int.Parse(orderId),
                             Goods_id = goods_id,
                             Kinds_id = !String.IsNullOrEmpty(orderGoods.KindsId) ? int.Parse(orderGoods.KindsId) : 0,
                             Goods_num = number,
                             Retail_number = int.Parse(orderGoods.RetailNumber),
                             Price = price,
                             Retail_price = retail_price,
                             Is_give = orderGoods.IsGive ? 1 : 0,
                             Is_temp_change_price = orderGoods.IsAlertPrice ? 1 : 0,
                             Remark = orderGoods.Mark,
                             Update_time = update_time,
                             Weight = weight,
                             Reminder_status = string.IsNullOrEmpty(orderGoods.Reminder_Status) ? "ji_qi" : orderGoods.Reminder_Status,
                             Is_chuancai = 0,
                             Seat_id = 0,
                             Dish_kitchen_status = 1,
                             Huacai_state = 0,
                             Operate_staff_id = !String.IsNullOrEmpty(orderGoods.OperateStaffId) ? int.Parse(orderGoods.OperateStaffId) : 0,
                             Event_id = 0,
                             Goods_type = !String.IsNullOrEmpty(orderGoods.GoodType) ? orderGoods.GoodType : "normal",
                             Is_delete = 0,
                             Is_huacai = 0,
                             Is_passed = 0,
                             Is_print_kitchen = 1,
                             Operate_from = "window",
                             Operate_remark = orderGoods.OperateRemark,
                             Operate_user_id = !String.IsNullOrEmpty(orderGoods.OperateUserId) ? int.Parse(orderGoods.OperateUserId) : 0,
                             Reminder_times = 0,
                             Window_id = 0,
                             Update_number = orderGoods.Number
                         });

                    //存储组件信息
                    if (orderGoods.ChooseDetail != null && orderGoods.ChooseDetail.Any())
                    {
                        // Saving before the stock update gives entity.Id a database value for the
                        // component log. If the save writes nothing, the log is skipped and no
                        // error is raised.
                        adId = CurrentDbContext.SaveChanges();
                        if (adId > 0)
                        {
                            //添加组件记录
                            ServiceHelper<GoodsComponentTransactionLogService>.GetService(CurrentDbContext)
                                .AddGoodsComponentTransactionLog(entity.Id, orderGoods.ChooseDetail, orderGoods.Number);
                        }
                    }

                    // Stock is reduced through UpdateNumber with "-". Its Result is passed back
                    // only when it reports success with a non-null list.
                    var updateResult = ServiceHelper<GoodsService>.GetService(CurrentDbContext).UpdateNumber(new List<OrderGoods> { orderGoods }, "-");
                    if (updateResult.IsSuccess && updateResult.Result != null)
                    {
                        retDto.Result = updateResult.Result;
                    }

                    // Without isSave the new row stays pending in the context unless a component
                    // save already wrote it, and IsSuccess stays false even though the row was
                    // added.
                    if (isSave)
                    {
                        adId = CurrentDbContext.SaveChanges();
                        if (adId < 0)
                        {
                            throw new Exception("订单加菜失败");
                        }
                        retDto.IsSuccess = true;
                    }
                }
                return retDto;
            }
            catch (Exception err)
            {
                // Exceptions are rethrown without being logged, so callers must handle them.
                throw err;
            }
        }

        /// <summary>
        /// 
        /// </summary>
        /// <param name="orderGoodsList">订单商品信息</param> 
        /// <param name="isSave">是否保存数据库</param> 
        public BaseDto<List<int>> AddOrderGoods(List<OrderGoods> orderGoodsList, bool isSave = false)
        {
            // Adds several order items. CheckNumber only sees items with JoinStore set. Items with
            // components are saved one at a time so their logs can use the new Id. Plain items are
            // saved one at a time only when isSave is true. In both cases the new Id is written
            // back into the input's Id. Stock is then reduced for the whole list.
            try
            {
                var retDto = new BaseDto<List<int>>
                    {
                        IsSuccess = false
                    };

                // One GoodsService instance and one entity set are shared by every item in the
                // loops below.
                var goodsService = ServiceHelper<GoodsService>.GetService(CurrentDbContext);
                var dbSet = Repository.GetDbSet();
                // Items without JoinStore are left out of the check, but they are still added and
                // passed to UpdateNumber at the end.
                var ndOper = goodsService.CheckNumber(
                    orderGoodsList.Where(p => p.JoinStore).ToList());
                // When the check fails, nothing is added and the result has IsSuccess false with
                // no message.
                if (ndOper)
                {
                    //组件菜品
                    var goodsComponentTransactionLogService =
                        ServiceHelper<GoodsComponentTransactionLogService>.GetService(CurrentDbContext);
                    // Both filters are deferred LINQ queries over the input list, so they are run
                    // again each time Any or foreach enumerates them.
                    var chooseGoods = orderGoodsList.Where(p => p.ChooseDetail != null && p.ChooseDetail.Any());
                    var notChooseGoods = orderGoodsList.Where(p => p.ChooseDetail == null || !p.ChooseDetail.Any());
                    if (chooseGoods.Any())
                    {
                        foreach (var orderGoods in chooseGoods)
                        {
                            //订单id
                            string orderId = orderGoods.OrderId;
                            //商品id
                            int goods_id = int.Parse(orderGoods.GoodsId);
                            //商品数量
                            decimal number = orderGoods.Number;
                            //零售数量
                            string retailnumber = orderGoods.RetailNumber;
                            //更新时间
                            long update_time = DatetimeHelper.GetTimeStamp(DateTime.Now);
                            //重量
                            int weight = ServiceFactory.Intance.GoodsServiceObj.ConvertWeightToDBValue(goods_id,
                                                                                                           orderGoods.
                                                                                                               Weight);
                            //价格
                            decimal price = orderGoods.Price;
                            //价格
                            decimal retail_price = 0;
                            //推荐服务
                            string reminder_status = String.IsNullOrEmpty(orderGoods.Reminder_Status)
                                                         ? "ji_qi"
                                                         : orderGoods.Reminder_Status;

                            // Same defaults as the single-item add, except Is_print_kitchen is
                            // taken from the input item instead of being fixed at 1.
                            var entity = dbSet.Add(new OrderGoodsEntity
                                {
                                    Order_id = int.Parse(orderId),
                                    Goods_id = goods_id,
                                    Kinds_id = !String.IsNullOrEmpty(orderGoods.KindsId)
                                                   ? int.Parse(orderGoods.KindsId)
                                                   : 0,
                                    Goods_num = number,
                                    Retail_number = int.Parse(retailnumber),
                                    Price = price,
                                    Retail_price = retail_price,
                                    Is_give = orderGoods.IsGive ? 1 : 0,
                                    Is_temp_change_price = orderGoods.IsAlertPrice ? 1 : 0,
                                    Remark = orderGoods.Mark,
                                    Update_time = update_time,
                                    Weight = weight,
                                    Reminder_status = reminder_status,
                                    Is_chuancai = 0,
                                    Seat_id = 0,
                                    Dish_kitchen_status = 1,
                                    Huacai_state = 0,
                                    Operate_staff_id = !String.IsNullOrEmpty(orderGoods.OperateStaffId)
                                                           ? int.Parse(orderGoods.OperateStaffId)
                                                           : 0,
                                    Event_id = 0,
                                    Goods_type = !String.IsNullOrEmpty(orderGoods.GoodType)
                                                     ? orderGoods.GoodType
                                                     : "normal",
                                    Is_delete = 0,
                                    Is_huacai = 0,
                                    Is_passed = 0,
                                    Is_print_kitchen = orderGoods.IsPrintKitchen,
                                    Operate_from = "window",
                                    Operate_remark = orderGoods.OperateRemark,
                                    Operate_user_id = !String.IsNullOrEmpty(orderGoods.OperateUserId)
                                                          ? int.Parse(orderGoods.OperateUserId)
                                                          : 0,
                                    Reminder_times = 0,
                                    Window_id = 0,
                                    Update_number = orderGoods.Number
                                });
                            // Every item in this loop has components, so each is saved here
                            // whatever isSave says. A save also writes every row still pending in
                            // the context.
                            int resultNum = 0;
                            if (orderGoods.ChooseDetail != null && orderGoods.ChooseDetail.Any())
                            {
                                resultNum = CurrentDbContext.SaveChanges();
                                if (resultNum > 0)
                                {
                                    // The generated key is written back into the caller's item, so
                                    // after the call the input list holds the new row Ids.
                                    orderGoods.Id = entity.Id.ToString();
                                    goodsComponentTransactionLogService.AddGoodsComponentTransactionLog(entity.Id,
                                                                                                        orderGoods.
                                                                                                            ChooseDetail,
                                                                                                        orderGoods.
                                                                                                            Number);
                                }
                                else
                                {
                                    // A save that writes nothing throws with the goods name,
                                    // stopping the loop. Rows already saved for earlier items stay
                                    // in the database.
                                    throw new Exception(string.Format("添加套餐菜品【{0}】出错！", orderGoods.GoodsName));
                                }
                            }
                        }
                    }

                    // Items without components take the same defaults and differ only in when they
                    // are saved.
                    if (notChooseGoods != null && notChooseGoods.Any())
                    {
                        foreach (var orderGoods in notChooseGoods)
                        {
                            //订单id
                            string orderId = orderGoods.OrderId;
                            //商品id
                            int goods_id = int.Parse(orderGoods.GoodsId);
                            //商品数量
                            decimal number = orderGoods.Number;
                            //零售数量
                            string retailnumber = orderGoods.RetailNumber;
                            //更新时间
                            long update_time = DatetimeHelper.GetTimeStamp(DateTime.Now);
                            //重量
                            int weight = ServiceFactory.Intance.GoodsServiceObj.ConvertWeightToDBValue(goods_id,
                                                                                                           orderGoods.
                                                                                                               Weight);
                            //价格
                            decimal price = orderGoods.Price;
                            //价格
                            decimal retail_price = 0;
                            //推荐服务
                            string reminder_status = String.IsNullOrEmpty(orderGoods.Reminder_Status)
                                                         ? "ji_qi"
                                                         : orderGoods.Reminder_Status;

                            var entity = dbSet.Add(new OrderGoodsEntity
                                {
                                    Order_id = int.Parse(orderId),
                                    Goods_id = goods_id,
                                    Kinds_id = !String.IsNullOrEmpty(orderGoods.KindsId)
                                                   ? int.Parse(orderGoods.KindsId)
                                                   : 0,
                                    Goods_num = number,
                                    Retail_number = int.Parse(retailnumber),
                                    Price = price,
                                    Retail_price = retail_price,
                                    Is_give = orderGoods.IsGive ? 1 : 0,
                                    Is_temp_change_price = orderGoods.IsAlertPrice ? 1 : 0,
                                    Remark = orderGoods.Mark,
                                    Update_time = update_time,
                                    Weight = weight,
                                    Reminder_status = reminder_status,
                                    Is_chuancai = 0,
                                    Seat_id = 0,
                                    Dish_kitchen_status = 1,
                                    Huacai_state = 0,
                                    Operate_staff_id = !String.IsNullOrEmpty(orderGoods.OperateStaffId)
                                                           ? int.Parse(orderGoods.OperateStaffId)
                                                           : 0,
                                    Event_id = 0,
                                    Goods_type = !String.IsNullOrEmpty(orderGoods.GoodType)
                                                     ? orderGoods.GoodType
                                                     : "normal",
                                    Is_delete = 0,
                                    Is_huacai = 0,
                                    Is_passed = 0,
                                    Is_print_kitchen = orderGoods.IsPrintKitchen,
                                    Operate_from = "window",
                                    Operate_remark = orderGoods.OperateRemark,
                                    Operate_user_id = !String.IsNullOrEmpty(orderGoods.OperateUserId)
                                                          ? int.Parse(orderGoods.OperateUserId)
                                                          : 0,
                                    Reminder_times = 0,
                                    Window_id = 0,
                                    Update_number = orderGoods.Number
                                });
                            // Without isSave these rows stay pending in the context, and the input
                            // items keep whatever Id they had.
                            int resultNum;
                            if (isSave)
                            {
                                resultNum = CurrentDbContext.SaveChanges();
                                if (resultNum > 0)
                                {
                                    orderGoods.Id = entity.Id.ToString();
                                }
                                else
                                {
                                    // A save that writes nothing throws with a fixed message.
                                    // Items saved before it remain saved.
                                    throw new Exception("添加菜品出错！");
                                }
                            }
                        }
                    }

                    // Stock is reduced for every item in the list, including those that skipped
                    // the check.
                    var updateResult = goodsService.UpdateNumber(orderGoodsList, "-");
                    if (updateResult.IsSuccess && updateResult.Result != null)
                    {
                        // IsSuccess turns true only here, when UpdateNumber succeeds with a
                        // non-null Result.
                        retDto.IsSuccess = true;
                        retDto.Result = updateResult.Result;
                    }
                }
                return retDto;
            }
            catch (Exception add)
            {
                // Exceptions are rethrown unlogged. After a mid-loop failure, earlier saves are
                // already written, so callers wanting all or nothing need a transaction around
                // this call.
                throw add;
            }
        }

        #endregion

        #region 单个或多个赠送订单商品

        /// <summary>
        /// 
        /// </summary>
        /// <param name="giveGoods">订单商品信息</param>
        /// <param name="isSave">是否保存数据库</param> 
        public BaseDto<int> GiveGoods(List<OrderGoods> giveGoods, bool isSave = false)
        {
            // Marks order items as gifts. A smaller count splits the row into a kept part and a
            // new gift row. An equal count flags the whole row. A larger count flags the whole row
            // and calls this method again for the remainder. Only rows that are neither deleted
            // nor already gifts are matched, and unmatched items are skipped.
            BaseDto<int> retDto = new BaseDto<int>
                {
                    IsSuccess = false
                };
            try
            {
                // Only a null list is refused. An empty list returns IsSuccess false with no
                // message and touches nothing.
                if (giveGoods == null)
                {
                    retDto.Message = "没有菜品信息";
                    return retDto;
                }
                // Every Id is parsed up front, so one non-numeric Id throws before any row is
                // changed.
                var orderGoodsIds = giveGoods.Select(p => int.Parse(p.Id)).ToList();
                var dbset = GetDbSet();
                // The rows are loaded as tracked entities, so the property changes made below are
                // written by the next SaveChanges on this context.
                var orderGoods = dbset.Where(p => orderGoodsIds.Contains(p.Id) && p.Is_delete == 0 && p.Is_give == 0).ToList();
                foreach (var p in giveGoods)
                {
                    var goodsId = int.Parse(p.GoodsId);
                    var orderId = int.Parse(p.OrderId);
                    // An empty or null KindsId defaults to 0, as in the other methods.
                    var kindsId = String.IsNullOrEmpty(p.KindsId) ? 0 : int.Parse(p.KindsId);
                    var id = int.Parse(p.Id);
                    // Items whose row is missing, deleted or already a gift find nothing here and
                    // are passed over without a message.
                    var firstGoods = orderGoods.FirstOrDefault(og => og.Id == id);
                    if (firstGoods != null)
                    {
                        // For example, a row of 5 with a request for 2 is reduced to 3, and a new
                        // gift row of 2 is added at the same price with Is_give 1.
                        if (firstGoods.Goods_num > p.Number)
                        {
                            //更新原来
                            firstGoods.Goods_num = firstGoods.Goods_num - p.Number;
                            // The reduced row keeps its other fields. Only the count,
                            // Update_number and operator remark change, and it stays a normal
                            // item.
                            firstGoods.Update_number = p.Number;
                            firstGoods.Operate_remark = p.OperateRemark;
                            //添加赠送
                            var entity = dbset.Add(new OrderGoodsEntity
                                {
                                    Goods_id = firstGoods.Goods_id,
                                    Order_id = firstGoods.Order_id,
                                    Goods_num = p.Number,
                                    Update_number = p.Number,
                                    Update_time = DatetimeHelper.ConvertDateTimeInt(DateTime.Now),
                                    Is_give = 1,
                                    Price = firstGoods.Price,
                                    Operate_from = "",
                                    Operate_remark = p.OperateRemark,
                                    Operate_staff_id = String.IsNullOrEmpty(p.OperateStaffId) ? 0 : int.Parse(p.OperateStaffId),
                                    Operate_user_id = String.IsNullOrEmpty(p.OperateUserId) ? 0 : int.Parse(p.OperateUserId),
                                    Is_chuancai = 0,
                                    Seat_id = 0,
                                    Dish_kitchen_status = 0,
                                    Huacai_state = 0,
                                    Reminder_status = firstGoods.Reminder_status,
                                    Event_id = 0,
                                    Goods_type = firstGoods.Goods_type,
                                    Is_delete = 0,
                                    Is_huacai = 0,
                                    Is_passed = 0,
                                    Is_print_kitchen = 0,
                                    Is_temp_change_price = firstGoods.Is_temp_change_price,
                                    Kinds_id = firstGoods.Kinds_id,
                                    PassedTime = DateTime.Now,
                                    Remark = p.Mark,
                                    Reminder_times = 0,
                                    Retail_number = firstGoods.Retail_number ?? 0,
                                    Retail_price = firstGoods.Retail_price,
                                    Weight = firstGoods.Weight,
                                    Window_id = firstGoods.Window_id
                                });
                            // Saving assigns entity.Id for the component log. This goes through
                            // Repository.SaveChanges, while the log service is fetched for
                            // CurrentDbContext.
                            if (p.ChooseDetail != null && p.ChooseDetail.Any())
                            {
                                //存储组件信息
                                var num = Repository.SaveChanges();
                                if (num > 0)
                                {
                                    ServiceHelper<GoodsComponentTransactionLogService>.GetService(CurrentDbContext)
                                        .AddGoodsComponentTransactionLog(entity.Id, p.ChooseDetail, p.Number);
                                }
                            }
                        }
                        else if (firstGoods.Goods_num - p.Number == 0)
                        {
                            //修改
                            firstGoods.Update_time = DatetimeHelper.ConvertDateTimeInt(DateTime.Now);
                            // Equal count: the whole row becomes a gift in place, with
                            // Operate_from set to "windows".
                            firstGoods.Update_number = p.Number;
                            firstGoods.Is_give = 1;
                            firstGoods.Operate_remark = p.OperateRemark;
                            firstGoods.Operate_staff_id = String.IsNullOrEmpty(p.OperateStaffId) ? 0 : int.Parse(p.OperateStaffId);
                            firstGoods.Operate_user_id = String.IsNullOrEmpty(p.OperateUserId) ? 0 : int.Parse(p.OperateUserId);
                            firstGoods.Operate_from = "windows";
                        }
                        else
                        {
                            //修改
                            firstGoods.Update_time = DatetimeHelper.ConvertDateTimeInt(DateTime.Now);
                            // Larger request, for example 5 against a row of 3. The whole row is
                            // flagged as a gift in the same way as the equal case.
                            firstGoods.Update_number = p.Number;
                            firstGoods.Is_give = 1;
                            firstGoods.Operate_remark = p.OperateRemark;
                            firstGoods.Operate_staff_id = String.IsNullOrEmpty(p.OperateStaffId) ? 0 : int.Parse(p.OperateStaffId);
                            firstGoods.Operate_user_id = String.IsNullOrEmpty(p.OperateUserId) ? 0 : int.Parse(p.OperateUserId);
                            firstGoods.Operate_from = "windows";
                            // The row's decimal count is rounded to a whole number before
                            // subtracting, so the example leaves p.Number at 2. The caller's item
                            // is changed in place.
                            p.Number = p.Number - int.Parse(firstGoods.Goods_num.ToString("0"));
                            // The recursive call uses the same item and Id, with isSave left
                            // false. It only adds pending changes, and the outer isSave decides
                            // when they are written.
                            GiveGoods(new List<OrderGoods> { p });
                            // Result is set to the row Id here, but a save under isSave replaces
                            // it with the number of rows written.
                            retDto.Result = firstGoods.Id;
                        }
                    }
                }
                if (isSave)
                {
                    // The count of written rows becomes the Result. IsSuccess is not set anywhere
                    // in this method.
                    var updateNum = Repository.SaveChanges();
                    if (updateNum < 0)
                    {
                        throw new Exception("更新失败");
                    }
                    retDto.Result = updateNum;
                }
                return retDto;
            }
            catch (Exception err)
            {
                // Exceptions, including parse failures, are rethrown without logging.
                throw err;
            }
        }

        #endregion

        #region 单个或多个取消赠送订单商品
        /// <summary>
        /// 取消赠送
        /// </summary>
        /// <param name="cancelGiveGoods">订单商品信息</param>
        /// <param name="isSave">是否保存数据库</param> 
        public BaseDto<int> CancelGiveGoods(List<OrderGoods> cancelGiveGoods, bool isSave = false)
        {
            // Takes all or part of a gift back. Unlike GiveGoods, any bad or unmatched item
            // throws. The cancelled part is charged at the current goods price from
            // GoodsService.GetPrice. The gift row is either turned back into a normal item or
            // split, with a new normal row for the cancelled part.
            var retDto = new BaseDto<int>
                {
                    IsSuccess = false
                };
            try
            {
                if (cancelGiveGoods == null)
                {
                    // A null list throws. Because the catch rethrows, the caller gets the
                    // exception rather than a failed result.
                    throw new Exception("取消赠菜不正确");
                }
                var giveIds = cancelGiveGoods.Select(p => int.Parse(p.Id)).ToList();
                // Only live gift rows among the requested Ids are loaded. ToList materialises them
                // as tracked entities, so the edits below are saved with the context.
                var giveGoods = GetDbSet().Where(p => p.Is_give == 1 && p.Is_delete == 0 && giveIds.Contains(p.Id));
                var giveGoodsList = giveGoods.ToList();
                if (giveGoodsList == null)
                {
                    throw new Exception("没有找到需要取消赠菜的订单信息");
                }
                var goodsService = ServiceHelper<GoodsService>.GetService(CurrentDbContext);
                foreach (var cancelGiveGood in cancelGiveGoods)
                {
                    // A count below 1 throws. Parsing happens first, so a non-numeric Id or
                    // GoodsId still throws before the lookup.
                    var num = cancelGiveGood.Number;
                    if (num < 1)
                    {
                        throw new Exception("取消赠菜数量不正确");
                    }
                    var order_good = int.Parse(cancelGiveGood.Id);
                    if (order_good < 1)
                    {
                        throw new Exception("记录不存在");
                    }
                    // The lookup repeats the gift and live filters on the loaded list. A requested
                    // Id with no live gift row throws instead of being skipped.
                    var firstGoods = giveGoodsList.Where(p => p.Id == order_good &&
                                                              p.Is_delete == 0

                                                              && p.Is_give == 1).FirstOrDefault();
                    if (firstGoods == null)
                    {
                        throw new Exception("没有找到赠送的菜品");
                    }
                    var goodsId = int.Parse(cancelGiveGood.GoodsId);
                    var kindsId = String.IsNullOrEmpty(cancelGiveGood.KindsId) ? 0 : int.Parse(cancelGiveGood.KindsId);
                    // The price comes from the goods and kind. An empty KindsId becomes 0 before
                    // the lookup.
                    var goodsPrice = goodsService.GetPrice(goodsId, kindsId);

                    decimal giveNum = firstGoods.Goods_num;
                    int? retailNum = firstGoods.Retail_number;
                    // The amount taken off the gift is capped at what the gift row holds. For
                    // example, with a gift row of 3 and a request for 5, cancelNum is 3 and
                    // restNum is 0.
                    var cancelNum = cancelGiveGood.Number > giveNum ? giveNum : cancelGiveGood.Number;
                    // An empty RetailNumber counts as 0, and a non-numeric one throws.
                    int? requestRetailNum = new int?(String.IsNullOrEmpty(cancelGiveGood.RetailNumber)
                                                   ? 0
                                                   : int.Parse(cancelGiveGood.RetailNumber));
                    // The retail amount taken back is the smaller of the stored and requested
                    // retail counts. A null on either side makes the comparison false, so
                    // cancelRetailNum takes requestRetailNum.
                    var cancelRetailNum = retailNum <= requestRetailNum ? retailNum : requestRetailNum;
                    // With cancelNum capped at the gift count, restNum is never below zero. For
                    // example, a gift of 3 with a request for 1 leaves 2.
                    var restNum = giveNum - cancelNum;
                    var cancelRetailNumOrZero =
                        cancelRetailNum.HasValue ? cancelRetailNum.Value : 0;
                    // When the row has no retail count, retailCount stays null. Since null == 0 is
                    // false, such a row always goes to the split branch below.
                    int? retailCount = retailNum.HasValue ? retailNum.GetValueOrDefault() - cancelRetailNumOrZero : (int?)null;

                    // Both values must be negative for this throw, so a negative value on one side
                    // alone passes through.
                    if (restNum < 0 && retailCount < 0)
                    {
                        throw new Exception("数量不正确");
                    }
                    //需要归
                    if (restNum == 0 && retailCount == 0)
                    {
                        // Whole gift cancelled with a retail count of 0: the row is turned back
                        // into a normal item at the current price, and the temporary price flag is
                        // cleared.
                        firstGoods.Price = goodsPrice;
                        firstGoods.Is_give = 0;
                        firstGoods.Is_temp_change_price = 0;
                        firstGoods.Operate_remark = cancelGiveGood.OperateRemark;
                    }
                    else
                    {
                        // Split: for example, a gift of 3 with 1 cancelled keeps 2 as a gift. A
                        // new normal row of 1 is added at goodsPrice, with the cancelled retail
                        // count.
                        firstGoods.Goods_num = restNum;
                        firstGoods.Retail_number = retailCount;
                        // The cast to int drops any fraction of cancelNum, so 1.5 is recorded in
                        // Update_number as 1 while Goods_num keeps 1.5.
                        var entity = Repository.GetDbSet().Add(new OrderGoodsEntity
                            {
                                Goods_id = firstGoods.Goods_id,
                                Order_id = firstGoods.Order_id,
                                Goods_num = cancelNum,
                                Update_number = (int)cancelNum,
                                Update_time = DatetimeHelper.ConvertDateTimeInt(DateTime.Now),
                                Is_give = 0,
                                Price = goodsPrice,
                                Operate_from = "",
                                Operate_remark = cancelGiveGood.OperateRemark,
                                Operate_staff_id = String.IsNullOrEmpty(cancelGiveGood.OperateStaffId) ? 0 : int.Parse(cancelGiveGood.OperateStaffId),
                                Operate_user_id = String.IsNullOrEmpty(cancelGiveGood.OperateUserId) ? 0 : int.Parse(cancelGiveGood.OperateUserId),
                                Is_chuancai = 0,
                                Seat_id = 0,
                                Dish_kitchen_status = 0,
                                Huacai_state = 0,
                                Reminder_status = firstGoods.Reminder_status,
                                Event_id = 0,
                                Goods_type = firstGoods.Goods_type,
                                Is_delete = 0,
                                Is_huacai = 0,
                                Is_passed = 0,
                                Is_print_kitchen = 0,
                                Is_temp_change_price = firstGoods.Is_temp_change_price,
                                Kinds_id = firstGoods.Kinds_id,
                                PassedTime = DateTime.Now,
                                Remark = cancelGiveGood.Mark,
                                Reminder_times = 0,
                                Retail_number = cancelRetailNum,
                                Retail_price = firstGoods.Retail_price,
                                Weight = firstGoods.Weight,
                                Window_id = firstGoods.Window_id
                            });
                        if (cancelGiveGood.ChooseDetail != null && cancelGiveGood.ChooseDetail.Any())
                        {
                            // Saving assigns entity.Id for the component log. If the save writes
                            // nothing, the log is skipped silently.
                            var num1Save = Repository.SaveChanges();
                            if (num1Save > 0)
                            {
                                ServiceHelper<GoodsComponentTransactionLogService>.GetService(CurrentDbContext)
                                    .AddGoodsComponentTransactionLog(entity.Id, cancelGiveGood.ChooseDetail, cancelGiveGood.Number);
                            }
                        }
                    }
                }
                if (isSave)
                {
                    // Unlike AlterPrice and DeleteOrderGoods, a save that writes zero rows throws
                    // here.
                    var num = CurrentDbContext.SaveChanges();
                    if (num <= 0)
                    {
                        throw new Exception("取消赠送更新失败");
                    }
                }
                return retDto;
            }
            catch (Exception err)
            {
                throw err;
            }
        }
        #endregion
        #region 修改单个或多个订单商品价格

        /// <summary>
        /// 修改单个或多个订单商品价格
        /// </summary>
        /// <param name="alterGoods">订单商品信息</param> 
        /// <param name="isSave">是否立即生效</param> 
        public BaseDto<int> AlterPrice(List<OrderGoods> alterGoods, bool isSave = false)
        {
            // Sets a new price on all or part of an order item row. A count covering the whole
            // row, with a retail count of 0, reprices the row in place. Otherwise the row is
            // reduced and a new row is added for the changed part at the new price. Both paths set
            // the temporary price flag, and unit retail prices come from the goods' retail total.
            BaseDto<int> retDto = new BaseDto<int>
                {
                    IsSuccess = false
                };
            try
            {
                if (alterGoods == null)
                {
                    throw new Exception("要修改的菜品记录不存在");
                }
                // This set holds goods entities, not order items. It is only used to read retail
                // information for the unit price.
                var dbset = CurrentDbContext.Set<GoodsEntity>();
                foreach (var p in alterGoods)
                {
                    //定义价格
                    decimal price = p.Price;
                    // Zero and negative prices throw before anything is loaded, and the catch
                    // passes that on to the caller.
                    if (price <= 0)
                    {
                        throw new Exception("修改菜品金额输入错误");
                    }
                    int id = int.Parse(p.Id);
                    int goodsId = int.Parse(p.GoodsId);
                    // GetById returns the row whether or not it is deleted or a gift. No filter on
                    // those flags is applied here.
                    OrderGoodsEntity firstGoods = Repository.GetById(id);
                    if (firstGoods == null)
                    {
                        throw new Exception("订单中没有找到改价的商品");
                    }
                    //数量
                    decimal num = firstGoods.Goods_num;

                    int? retailNum = firstGoods.Retail_number;

                    // The changed amount is capped at the row's count, so a request for 5 against
                    // a row of 3 changes 3 and leaves restNum 0.
                    var changeNum = p.Number > num ? num : p.Number;
                    // newRetailNum is always 0, so retailDiff and retailCount equal the stored
                    // retail count, or null when there is none.
                    var newRetailNum = 0;
                    var restNum = num - changeNum;
                    int? retailDiff;
                    if (!retailNum.HasValue)
                    {
                        retailDiff = new int?();
                    }
                    else
                    {
                        retailDiff = retailNum.GetValueOrDefault() - newRetailNum;
                    }
                    int? retailCount = retailDiff;
                    if (restNum < 0 && retailCount < 0)
                    {
                        throw new Exception("数量不正确");
                    }
                    // Retail data is read from the goods row. If it is missing, or retail is off,
                    // or Retail_total is null, the unit retail price stays 0.
                    var firstGoodExtn = dbset.Where(p1 => p1.Id == goodsId).Select(p1 => new { p1.Retail_total, p1.Is_retail }).FirstOrDefault();
                    decimal unitRetailPrice = 0;
                    if (firstGoodExtn != null)
                    {
                        if (firstGoodExtn.Is_retail != null && firstGoodExtn.Is_retail.Value)
                        {
                            if (firstGoodExtn.Retail_total != null)
                            {
                                // For example, a price of 30 with a Retail_total of 6 gives a unit
                                // retail price of 5. A Retail_total of 0 makes decimal division
                                // throw DivideByZeroException.
                                unitRetailPrice = price / firstGoodExtn.Retail_total.Value;
                            }
                        }
                    }
                    //需要归
                    if (restNum == 0 && retailCount == 0)
                    {
                        // In-place change: the price and unit retail price are replaced on the
                        // existing row and the temporary price flag is set.
                        firstGoods.Price = price;
                        firstGoods.Retail_price = unitRetailPrice;
                        firstGoods.Is_temp_change_price = 1;
                        firstGoods.Operate_remark = p.OperateRemark;
                    }
                    else
                    {
                        // For example, a row of 4 at 20 with 1 changed to 15 leaves 3 at 20,
                        // flagged as temporarily priced, and adds a row of 1 at 15.
                        firstGoods.Goods_num = restNum;
                        // In the split branch the old row keeps its retail count, and the new row
                        // takes the new unit retail price.
                        firstGoods.Retail_number = retailCount;
                        // The flag is set before the new row is built, so the new row copies the
                        // value 1.
                        firstGoods.Is_temp_change_price = 1;
                        // The new row is never marked as a gift, whatever the original row was,
                        // and its kitchen print and status flags start at 0.
                        GetDbSet().Add(new OrderGoodsEntity
                            {
                                Goods_id = firstGoods.Goods_id,
                                Order_id = firstGoods.Order_id,
                                Goods_num = changeNum,
                                Update_number = (int)changeNum,
                                Update_time = DatetimeHelper.ConvertDateTimeInt(DateTime.Now),
                                Is_give = 0,
                                Price = price,
                                Operate_from = "",
                                Operate_remark = p.OperateRemark,
                                Operate_staff_id = String.IsNullOrEmpty(p.OperateStaffId) ? 0 : int.Parse(p.OperateStaffId),
                                Operate_user_id = String.IsNullOrEmpty(p.OperateUserId) ? 0 : int.Parse(p.OperateUserId),
                                Is_chuancai = 0,
                                Seat_id = 0,
                                Dish_kitchen_status = 0,
                                Huacai_state = 0,
                                Reminder_status = firstGoods.Reminder_status,
                                Event_id = 0,
                                Goods_type = firstGoods.Goods_type,
                                Is_delete = 0,
                                Is_huacai = 0,
                                Is_passed = 0,
                                Is_print_kitchen = 0,
                                Is_temp_change_price = firstGoods.Is_temp_change_price,
                                Kinds_id = firstGoods.Kinds_id,
                                PassedTime = DateTime.Now,
                                Remark = p.Mark,
                                Reminder_times = 0,
                                Retail_number = newRetailNum,
                                Retail_price = unitRetailPrice,
                                Weight = firstGoods.Weight,
                                Window_id = firstGoods.Window_id
                            });
                    }
                }
                if (isSave)
                {
                    // Only a negative save count throws, so a save that writes nothing is
                    // accepted.
                    var num = CurrentDbContext.SaveChanges();
                    if (num < 0)
                    {
                        throw new Exception("更改价格更新失败");
                    }
                }
            }
            catch (Exception err)
            {
                throw err;
            }
            return retDto;
        }
        #endregion

        #region 确认称重值
        /// <summary>
        /// 确认值称
        /// </summary>
        /// <param name="weightGoods">订单商品信息</param>
        ///  <param name="isSave">是否保存数据库</param> 
        public BaseDto<int> SetWeight(List<OrderGoods> weightGoods, bool isSave = false)
        {
            // Records measured weights. Each item's row is loaded by Id, and its weight is
            // converted to the stored integer form through GoodsService using the row's goods Id.
            // The update time is stamped. A missing row throws before later items are handled.
            BaseDto<int> retDto = new BaseDto<int>
                {
                    IsSuccess = false
                };
            try
            {
                if (weightGoods == null)
                {
                    throw new Exception("记录不存在");
                }
                foreach (var p in weightGoods)
                {
                    var id = int.Parse(p.Id);
                    // The lookup does not check the delete or gift flags, so a returned or gifted
                    // row can be weighed too.
                    var orderGood = CurrentDbContext.Set<OrderGoodsEntity>().FirstOrDefault(p1 => p1.Id == id);
                    if (orderGood == null)
                    {
                        throw new Exception("没有找到要称重的商品");
                    }
                    var goodsId = orderGood.Goods_id;
                    // The conversion uses the goods Id from the stored row, not the GoodsId sent
                    // in the request.
                    var weight = ServiceFactory.Intance.GoodsServiceObj.ConvertWeightToDBValue(goodsId, p.Weight);

                    orderGood.Weight = weight;
                    orderGood.Update_time = DatetimeHelper.GetTimeStamp(DateTime.Now);

                }
                // With isSave true, a save writing nothing throws. With isSave false, IsSuccess is
                // still set true although nothing is written yet.
                if (isSave)
                {
                    var num = CurrentDbContext.SaveChanges();
                    if (num <= 0)
                    {
                        throw new Exception("确认称重值失败");
                    }
                }
                retDto.IsSuccess = true;
            }
            catch (Exception err)
            {
                throw err;
            }
            return retDto;
        }
        #endregion

        #region 更改打印确认
        /// <summary>
        /// Marks rows as printed to the kitchen and always saves at once, with no isSave flag. Any
        /// missing Id throws. A save writing zero rows also throws, so the success flag is only
        /// reached after a write.
        /// </summary>
        public BaseDto<int> UpdatePrintKitchen(List<OrderGoods> printedGoods)
        {
            BaseDto<int> retDto = new BaseDto<int>
                {
                    IsSuccess = false
                };
            try
            {
                if (printedGoods == null)
                {
                    throw new Exception("记录不存在");
                }
                foreach (var p in printedGoods)
                {
                    var id = int.Parse(p.Id);
                    var orderGood = CurrentDbContext.Set<OrderGoodsEntity>().FirstOrDefault(p1 => p1.Id == id);
                    if (orderGood == null)
                    {
                        throw new Exception("没有找到要改打印状态的商品");
                    }
                    orderGood.Is_print_kitchen = 1;
                    // The caller's item is updated as well, so the passed-in list reflects the new
                    // print state without a reload.
                    p.IsPrintKitchen = 1;
                }
                var num = CurrentDbContext.SaveChanges();
                if (num <= 0)
                {
                    throw new Exception("修改is_print_kitchen失败");
                }
                retDto.IsSuccess = true;
            }
            catch (Exception err)
            {
                throw err;
            }
            return retDto;
        }
        #endregion

        #region 获取订单菜品更新时间
        /// <summary>
        /// 获取订单菜品更新时间
        /// </summary>
        /// <param name="goods">订单菜品信息</param>
        /// <param name="model">时间类型(min,max)</param>
        public long GetTime(List<QueryOrderGoodsModel> goods, string model = "min")
        {

            // Picks the earliest or latest Update_time among the live rows. Deleted rows are
            // ignored. Any model other than "min" gives the latest. For times 30, 10 and 20, "min"
            // returns 10 and "max" returns 30.
            List<long> update_timeList;
            if (goods != null)
            {
                update_timeList = new List<long>();
                foreach (var dto in goods)
                {
                    // Rows with Is_delete 1 are left out, so a list made only of returned items
                    // behaves like an empty one.
                    if (dto.Is_delete == 1)
                    {
                        continue;
                    }
                    var update_time = dto.Update_time;
                    update_timeList.Add(update_time);
                }
                if (model == "min")
                {
                    update_timeList = update_timeList.OrderBy(p => p).ToList();
                }
                else
                {
                    update_timeList = update_timeList.OrderByDescending(p => p).ToList();
                }
                // FirstOrDefault returns 0 when nothing is left, so an empty list and a null list
                // give the same answer.
                return update_timeList.FirstOrDefault();
            }
            return 0;
        }
        #endregion

        #region 查询订单菜品

        /// <summary>
        /// 查询订单菜品，带菜品名称、单位、分类与规格名称
        /// </summary>
        /// <param name="orderId">订单ID</param>
        /// <param name="type">"all" 时包括已删除（退菜）的菜品，否则只取未删除的</param>
        public List<QueryOrderGoodsModel> GetSpecialByOrderId(int orderId, string type = "all")
        {
            // The map is registered on every call through the static Mapper, before the query
            // results are converted.
            Mapper.CreateMap<OrderGoodsEntity, QueryOrderGoodsModel>();
            // AsNoTracking means the returned rows are detached. Changing the models has no effect
            // on the database, even through this context.
            var orderGoods = CurrentDbContext.Set<OrderGoodsEntity>().AsNoTracking().Where(p => p.Order_id == orderId);
            if (type != "all")
            {
                orderGoods = orderGoods.Where(p => p.Is_delete == 0);
            }
            // Left joins keep an order item even when its goods, category or kind row is missing.
            // Those columns then come back null, and the casts to int? let the missing numeric
            // values pass through.
            var rows = (from og in orderGoods
                        join g in CurrentDbContext.Set<GoodsEntity>().AsNoTracking() on og.Goods_id equals g.Id into goods
                        from g in goods.DefaultIfEmpty()
                        join c in CurrentDbContext.Set<GoodsCategoryEntity>().AsNoTracking() on g.Category_id equals c.Id into cates
                        from c in cates.DefaultIfEmpty()
                        join k in CurrentDbContext.Set<GoodsKindsEntity>().AsNoTracking() on og.Kinds_id equals k.Id into kinds
                        from k in kinds.DefaultIfEmpty()
                        orderby og.Id
                        select new
                        {
                            // The whole entity is selected along with the joined names. The query
                            // is materialised with ToList first, because Mapper.Map cannot run
                            // inside the SQL translation.
                            OrderGoods = og,
                            GoodsName = g.Name,
                            Unit = g.Unit,
                            CategoryId = (int?)g.Category_id,
                            CategoryName = c.Name,
                            HasComponent = (int?)g.Has_component,
                            UnitId = (int?)g.Unit_id,
                            KindName = k.Attr_name
                        }).ToList();
            return rows.Select(r =>
            {
                var model = Mapper.Map<QueryOrderGoodsModel>(r.OrderGoods);
                model.GoodsName = r.GoodsName;
                model.Unit = r.Unit;
                // Missing goods or categories turn into 0 for the numeric fields and null for the
                // names. CountCates relies on CategoryId being below 1 to skip such rows.
                model.CategoryId = r.CategoryId ?? 0;
                model.CategoryName = r.CategoryName;
                model.HasComponent = r.HasComponent ?? 0;
                model.UnitId = r.UnitId ?? 0;
                model.KindName = r.KindName;
                return model;
            }).ToList();
        }

        #endregion

        #region 统计订单菜品分类结果

        /// <summary>
        /// 统计订单菜品分类结果
        /// </summary>
        /// <param name="goods">订单菜品信息</param>
        public List<Category> CountCates(List<QueryOrderGoodsModel> goods)
        {
            // Builds per-category totals from the rows returned by GetSpecialByOrderId. The rows
            // are grouped by category name, and each group gets a count and a price total
            // formatted as strings.
            var categoryList = new List<Category>();

            // Grouping is by name, not Id, so two categories with the same name are merged, and
            // rows without a category share a null key.
            foreach (var groupGoods in goods.GroupBy(p => p.CategoryName))
            {
                decimal number = 0, totalPrice = 0;
                foreach (var goodsModel in groupGoods)
                {
                    // Rows with no category are skipped. A group made only of such rows still
                    // appears, with Number "0" and Price "0.00".
                    if (goodsModel.CategoryId < 1)
                        continue;

                    decimal num = 0;
                    if (goodsModel.Goods_type == "is_weight")
                    {
                        // Weighed goods are priced by their converted weight rather than their
                        // count. For example, a weight that converts to 1.5 at a price of 20 adds
                        // 30 to the total.
                        num = ServiceFactory.Intance.GoodsServiceObj.ConvertWeightToCalcValueWithUnitId(goodsModel.UnitId,
                                                                                                        goodsModel.Weight);
                        // Each weighed row counts as one item. The caller's model is changed in
                        // place, so its Goods_num stays 1 after this call.
                        goodsModel.Goods_num = 1;
                    }
                    else
                    {
                        num = goodsModel.Goods_num;
                    }

                    // Returned rows still pass the checks above but add nothing. For example, two
                    // plain items at 18 add 2 to the count and 36 to the price.
                    if (goodsModel.Is_delete != 1)
                    {
                        number += goodsModel.Goods_num;
                        totalPrice += (num * goodsModel.Price);
                    }
                }

                // The count is rounded to a whole number and the price to two decimals as strings,
                // so 2.5 items show as a rounded whole number.
                categoryList.Add(new Category
                    {
                        Name = groupGoods.Key,
                        Number = number.ToString("0"),
                        Price = totalPrice.ToString("0.00")
                    });
            }
            return categoryList;
        }
        #endregion
        #endregion
    }
}
