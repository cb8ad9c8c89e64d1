/*
 * Keeps the records that tie one ordered goods line to its component goods, and offers read,
 * update, insert and delete over them. The paged query, update, insert and delete methods map
 * between DTO and entity with the AutoMapper maps that the constructor registers. They call the
 * repository and report the outcome in a BaseDto; on an exception they log it and return a fixed
 * message. GetGoodsComponentInfoByOrderGoodsId reads the rows for one order-goods id, joins goods
 * and category, and turns them into display DTOs. AddGoodsComponentTransactionLog builds rows from
 * the component definitions of the ordered goods, filtered by the caller's choices, and
 * batch-inserts them; unlike the other methods it lets its errors reach the caller.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using AutoMapper;
using System.Data.Entity;
using PagedList;
using System.Linq.Expressions;
using LorveZo.Service.Core;
using LorveZo.Service.Core.Condto;
using LorveZo.Service.Core.Dto;
using LorveZo.Service.Core.Entity;
using LorveZo.Service.Repository;
using LorveZo.DataTransportObject.Hall;
using LorveZo.DataTransportObject.Print;
using LorveZo.Tool.Common;

namespace LorveZo.Service.Business
{

/// <summary>
/// 类名：GoodsComponentTransactionLogService
/// 描述：实现表c_goods_component_transaction_log的业务逻辑
/// </summary>
    public  class GoodsComponentTransactionLogService : BaseService<GoodsComponentTransactionLogEntity>
   {
        /// <summary>
        /// The context argument may be null and is passed straight to the base service, which
        /// decides how to resolve it.
        /// </summary>
        public GoodsComponentTransactionLogService(DbContext dbContext = null)
            : base(dbContext)
        {
            // Both mapping directions are registered on every construction, because the Map calls
            // below fail without a registered map for the type pair.
            Mapper.CreateMap<GoodsComponentTransactionLogEntity, GoodsComponentTransactionLogDto>();
            Mapper.CreateMap<GoodsComponentTransactionLogDto, GoodsComponentTransactionLogEntity>();
        }

        /// <summary>
        /// 获取DbSet
        /// </summary>
        /// <param name="dbContext"></param>
        /// <returns></returns>
        public DbSet<GoodsComponentTransactionLogEntity> GetDbSet(DbContext dbContext)
        {
            // The DbSet comes from a repository built for the context passed in, which need not be
            // the context this service holds.
            return RepositoryFactory<GoodsComponentTransactionLogEntity>.GetRepository(dbContext).GetDbSet();
        }

        /// <summary>
        /// 查询表c_goods_component_transaction_log基本信息列表
        /// </summary>
        public BaseDto<PageDto<GoodsComponentTransactionLogDto>> QueryGoodsComponentTransactionLog(GoodsComponentTransactionLogCondDto goodscomponenttransactionlogCondDto)
        {
            var retDto = new BaseDto<PageDto<GoodsComponentTransactionLogDto>>();
            try
            {
                // With a null condition no query runs, so the returned DTO keeps its defaults and
                // Result stays unset.
                if (goodscomponenttransactionlogCondDto != null)
                {
                    // Paging needs a fixed order, so rows are sorted by Id before being cut into
                    // pages; PagedList throws for a page index or size below 1, and that lands in
                    // the catch. With 45 rows and a page size of 20 there are 3 pages, and page 3
                    // holds 5 items.
                    var entitys = Repository.Query();
                    var pageList = entitys.OrderBy(o=>o.Id).ToPagedList(goodscomponenttransactionlogCondDto.CurrentPageIndex, goodscomponenttransactionlogCondDto.PageSize);

                    retDto.IsSuccess = true;
                    var ret = new PageDto<GoodsComponentTransactionLogDto>
                    {
                        ToalPage = pageList.PageCount,
                        CurrentPageIndex = pageList.PageNumber,
                        PageSize = pageList.PageSize,
                        TotalItem =pageList.TotalItemCount,
                        Items = new List<GoodsComponentTransactionLogDto>()
                    };
                    // Only the rows of the requested page are materialised and mapped one by one
                    // into the result items.
                    pageList.ToList().ForEach(c => ret.Items.Add(Mapper.Map<GoodsComponentTransactionLogEntity, GoodsComponentTransactionLogDto>(c)));
                 
                    retDto.Result = ret;
                }
            }
            catch (Exception ex)
            {
                // The caller sees only this generic message, while the exception details go to the
                // log.
                var errorMsg = "查询c_goods_component_transaction_log列表出错";
                LogHelper.Instance.LogError(errorMsg,ex);
                retDto.IsSuccess = false;
                retDto.Message = errorMsg;
            }

            return retDto;
        }

    
        /// <summary>
        /// 更新表c_goods_component_transaction_log基本信息
        /// </summary>
        public BaseDto<int> UpdateGoodsComponentTransactionLog(GoodsComponentTransactionLogDto goodscomponenttransactionlogDto)
        {
            var retDto = new BaseDto<int>();
            try
            {
                Repository.Update(Mapper.Map<GoodsComponentTransactionLogDto, GoodsComponentTransactionLogEntity>(goodscomponenttransactionlogDto), false);
                // Success means at least one row was written, so an update that changes nothing
                // reports false.
                retDto.IsSuccess = Repository.SaveChanges() > 0;
            }
            catch (Exception ex)
            {
                var errorMsg = "更新c_goods_component_transaction_log出错";
                LogHelper.Instance.LogError(errorMsg,ex);
                retDto.IsSuccess = false;
                retDto.Message = errorMsg;
            }

            return retDto;
        }

        /// <summary>
        /// 添加表c_goods_component_transaction_log基本信息
        /// </summary>
        public BaseDto<int> InsertGoodsComponentTransactionLog(GoodsComponentTransactionLogDto goodscomponenttransactionlogDto)
        {
            var retDto = new BaseDto<int>();
            try
            {
                Repository.Insert(Mapper.Map<GoodsComponentTransactionLogDto, GoodsComponentTransactionLogEntity>(goodscomponenttransactionlogDto));
                retDto.IsSuccess = Repository.SaveChanges() > 0;
            }
            catch (Exception ex)
            {
                var errorMsg = "添加c_goods_component_transaction_log出错";
                LogHelper.Instance.LogError(errorMsg,ex);
                retDto.IsSuccess = false;
                retDto.Message = errorMsg;
            }

            return retDto;
        }

        /// <summary>
        /// 删除表c_goods_component_transaction_log基本信息
        /// </summary>
        public BaseDto<int> DeleteGoodsComponentTransactionLog(int id)
        {
            var retDto = new BaseDto<int>();
            try
            {
                // A stub entity carrying only the key is enough to identify the row to delete.
                Repository.Delete(new GoodsComponentTransactionLogEntity() { Id = id });
                retDto.IsSuccess = Repository.SaveChanges() > 0;
            }
            catch (Exception ex)
            {
                var errorMsg = "删除c_goods_component_transaction_log出错";
                LogHelper.Instance.LogError(errorMsg, ex);
                retDto.IsSuccess = false;
                retDto.Message = errorMsg;
            }

            return retDto;
        }
        /// <summary>
        /// Lists the component goods recorded for one order-goods line, each with its goods and
        /// category details and its recorded quantity, for history display.
        /// </summary>
        public BaseDto<ObservableCollection<HistoryGoodDetailDTO>> GetGoodsComponentInfoByOrderGoodsId(int orderGoodsId)
        {
            BaseDto<ObservableCollection<HistoryGoodDetailDTO>> baseDto = new BaseDto<ObservableCollection<HistoryGoodDetailDTO>>()
            {
                IsSuccess = true,
                Message = "",
                Result = new ObservableCollection<HistoryGoodDetailDTO>()
            };
            // Only negative ids are rejected here; an id of 0 still runs the query and simply
            // finds no rows.
            if (orderGoodsId < 0)
            {
                baseDto.IsSuccess = false;
                baseDto.Message = "订单不能为空";
                return baseDto;
            }
            try
            {
                // The context created here is disposed when the block ends.
                using (DbContextFactory.Instance.CreateContext("defaultConnectDB"))
                {
                    // The joins are inner joins, so a component row whose goods or category row is
                    // missing is dropped; AsNoTracking keeps these reads out of change tracking.
                    var datas = from gc in GetDbSet().AsNoTracking()
                                where
                                    gc.C_order_goods_id == orderGoodsId
                                join g in CurrentDbContext.Set<GoodsEntity>().AsNoTracking()
                                        on gc.Goods_id equals g.Id
                                join c in CurrentDbContext.Set<GoodsCategoryEntity>().AsNoTracking() on g.Category_id equals c.Id
                                select new
                                {
                                    g.Id,
                                    g.Name,
                                    g.Unit,
                                    g.Category_id,
                                    g.Retail_total,
                                    g.Unit_id,
                                    ComponentId = gc.Id,
                                    gc.Goods_num,
                                    gc.Goods_id,
                                    gc.Kinds_id,
                                    gc.Is_choose,
                                    CategoryName = c.Name
                                };
                    // Any sends one query to the database and ToList sends the full query again,
                    // so the data is read twice.
                    if (datas != null && datas.Any())
                    {
                        foreach (var item in datas.ToList())
                        {
                            // A null retail total is shown as "0" and the other ids are turned
                            // into strings, because the display DTO holds text only.
                            baseDto.Result.Add(new HistoryGoodDetailDTO()
                            {
                                DetailInfo = new HistoryGoodDetailInfoDTO()
                                {
                                    Id = item.Id.ToString(),
                                    CategoryID = item.Category_id.ToString(),
                                    KindsId = item.Kinds_id.ToString(),                              
                                    Name = item.Name,
                                    RetailTotal = item.Retail_total == null ? "0" :item.Retail_total.ToString(),
                                    Unit = item.Unit,
                                    UnitID = item.Unit_id.ToString(),
                                    CategoryName = item.CategoryName
                                },
                                CountInfo = new HistoryGoodDetailCountDTO()
                                {
                                    Count = item.Goods_num.ToString()
                                }
                            });
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                // Unlike the CRUD methods, nothing is logged here and the raw exception message
                // goes back to the caller.
                baseDto.IsSuccess = false;
                baseDto.Message = ex.Message;
            }
            return baseDto;
        }

        /// <summary>
        /// 添加菜品主菜加菜记录
        /// </summary>
        /// <returns></returns>
        public BaseDto<int> AddGoodsComponentTransactionLog(int orderGoodsId, List<GoodsComponentChoose> detailGoods, int num = 1, bool isSave = false)
        {
            // Records which components were served for an order-goods line: always the fixed
            // components of its goods, plus the optional ones the caller chose.
            BaseDto<int> retDto = new BaseDto<int>()
            {
                IsSuccess = false
            };
            try
            {
                // Each validation failure throws, and the catch below rethrows, so the caller gets
                // an exception rather than a DTO with IsSuccess false.
                if (orderGoodsId < 1)
                {
                    throw  new Exception ("没有找到商品id信息");
                }
                if (detailGoods == null || !detailGoods.Any())
                {
                    throw new Exception("没有找到套餐的明细信息");
                }
                var detail_goods = new List<int>();
                // Only entries marked IsChoose are collected; int.Parse throws on a GoodsId that
                // is not numeric, and that ends the whole call.
                foreach (
                    var item in
                        detailGoods.Where(p => p.IsChoose)
                    )
                {
                    detail_goods.Add(int.Parse(item.GoodsId));
                }
                var orderGoodsDb = CurrentDbContext.Set<OrderGoodsEntity>();
                var goodsComponentGroup = CurrentDbContext.Set <GoodsComponentEntity>();
                var goodsComponentTransDb = GetDbSet();
                var goodsDb = CurrentDbContext.Set<GoodsEntity>();
                // Joining with goods makes sure the ordered goods exists, and it supplies the
                // order id and goods id used below.
                var data = orderGoodsDb.Where(p => p.Id == orderGoodsId).Join(goodsDb, og => og.Goods_id, g => g.Id,
                    (og, g) => new {og.Order_id, og.Goods_id}).FirstOrDefault();
                if (data == null)
                {
                    throw new Exception("没有找到套餐信息");
                }
                // Because && binds tighter than ||, the filter keeps every component with Group_id
                // 0, and keeps grouped components only when they are in the chosen list. For goods
                // with fixed component 5 and components 7 and 8 in group 2, choosing only 7 yields
                // rows for 5 and 7.
                var goodsComponentGroupList =
                    goodsComponentGroup.Where(
                        p => p.Goods_id == data.Goods_id && p.Group_id == 0 || p.Goods_id == data.Goods_id && p.Group_id != 0 && detail_goods.Contains(p.Component_goods_id)).Join(goodsDb,
                            gc => gc.Component_goods_id, g => g.Id, (gc, g) => new
                            {
                                gc.Id,
                                gc.Kinds_id,
                                gc.Component_goods_id,
                                gc.Num,
                                gc.Group_id,
                                g.Name
                            }).ToList();
                if (goodsComponentGroupList != null)
                {
                    List<GoodsComponentTransactionLogEntity> goodsComponentTransactionLogEntities =
                        new List<GoodsComponentTransactionLogEntity>();
                    foreach (var item in goodsComponentGroupList)
                    {
                        // The lookup searches every caller entry, chosen or not, by string id, so
                        // any matching entry replaces the configured quantity. If fixed component
                        // 5 has Num 1 and an entry with GoodsId "5" has Number 2, then Goods_num
                        // becomes 2.
                        var choose = detailGoods.FirstOrDefault(p => p.GoodsId == item.Component_goods_id.ToString());//获取对应菜品的信息
                        var number = item.Num;
                   
                        if (choose != null)
                        {
                            number = choose.Number;
                        }
                        // New rows start with kitchen status 0 and Is_chuancai 0; grouped
                        // components are marked Is_choose 1 and keep their group id in Choose_id.
                        var goodsComponentTransactionLogEntity = new GoodsComponentTransactionLogEntity()
                        {
                            C_order_goods_id = orderGoodsId,
                            Order_id = data.Order_id,
                            Dish_kitchen_status = 0,
                            Is_chuancai = 0,
                            Update_time = DatetimeHelper.ConvertDateTimeInt(DateTime.Now),
                            Kinds_id = item.Kinds_id,
                            Goods_id = item.Component_goods_id,
                            Is_choose = item.Group_id > 0 ? 1 : 0,
                            Choose_id = item.Group_id,
                            Goods_num = number
                        };
                        goodsComponentTransactionLogEntities.Add(goodsComponentTransactionLogEntity);
                    }
                   
                    // All rows are written in one batch, and a result below 1 counts as a failure,
                    // which is thrown and reaches the caller.
                    var ret = CurrentDbContext.BatchInsert(goodsComponentTransactionLogEntities);
                    if (ret < 1)
                    {
                        throw new Exception("可选套餐加菜错误");
                    }
                    retDto.IsSuccess = true;

                }
            }
            catch (Exception ex)
            {
                // Rethrowing with "throw ex" resets the stack trace. IsSuccess is set to true
                // only after the batch insert writes at least one row.
                throw ex;
            }
            // This is reached only after the batch insert succeeds, so callers only ever receive a
            // DTO with IsSuccess true.
            return retDto;
        }
   }
}
