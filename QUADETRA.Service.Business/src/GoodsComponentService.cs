/*
 * Handles set-meal component records: paged listing, insert, update and delete go through the
 * repository inherited from BaseService, while the read-only lookups query CurrentDbContext
 * directly. The constructor registers the AutoMapper maps that the entity/DTO conversions in the
 * listing, insert and update methods depend on, so it has to run before any of those calls. The
 * four CRUD methods and GetComponentDetail catch exceptions, log them through LogHelper and report
 * failure in the returned BaseDto instead of throwing. GetComponentDetail builds a tree of one
 * fixed part plus one part per choice group, and GetOrderChooseGoods rebuilds an ordered item's
 * components from its transaction log rows.
 */
using System;
using System.Linq;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Data.Entity;
using AutoMapper;
using PagedList;
using LorveZo.Service.Core.Condto;
using LorveZo.Service.Core;
using LorveZo.Service.Core.Dto;
using LorveZo.Service.Core.Entity;
using LorveZo.Service.Repository;
using LorveZo.DataTransportObject.GoodsModel;

namespace LorveZo.Service.Business
{
    /// <summary>
    /// 查询查询套件组成，更新更新套件组成，添加新增套件组成，删除删除套件组成
    /// </summary>
    public class GoodsComponentService : BaseService<GoodsComponentEntity> 
    {
        /// <summary>
        /// 构造函数
        /// </summary>
        /// <param name="dbContext">数据库上下文</param>
        public GoodsComponentService(System.Data.Entity.DbContext dbContext = null)
            : base(dbContext)
        {
            // Registers both mapping directions in AutoMapper's static configuration. Every new
            // instance registers them again, and the Mapper.Map calls in the query, insert and
            // update methods need them to exist.
            Mapper.CreateMap<GoodsComponentEntity, GoodsComponentDto>();
            Mapper.CreateMap<GoodsComponentDto, GoodsComponentEntity>();
        }
        public System.Data.Entity.DbSet<GoodsComponentEntity> GetDbSet(System.Data.Entity.DbContext dbContext)
        {
            // Returns the DbSet of the repository the factory builds for the given context, not
            // the repository this service inherits.
            return  RepositoryFactory<GoodsComponentEntity>.GetRepository(dbContext).GetDbSet();
        }
        /// <summary>
        /// 根据条件查询套件组成列表
        /// </summary>
        /// <param name="goodscomponentCondDto">query conditioin</param>
        /// <returns>套件组成列表</returns>
        public BaseDto<PageDto<GoodsComponentDto>> QueryGoodsComponent(GoodsComponentCondDto goodscomponentCondDto)
        {
            // Result is never set when the condition is null: the query is skipped, and neither
            // Result nor Message is filled.
            var result = new BaseDto<PageDto<GoodsComponentDto>>();
            try
            {
                if (goodscomponentCondDto != null)
                {
                    var temp =  Repository.Query(null); //use IEnumerable is useless due to the delayed execution  
                    // Of the condition only CurrentPageIndex and PageSize are read. The Id
                    // ordering must come before paging because Entity Framework needs an ordering
                    // before it can skip rows. PagedList numbers pages from 1, so index 2 with
                    // size 10 holds the 11th to 20th rows by Id. A page index or size below 1
                    // throws and ends in the catch.
                    var components = temp.OrderBy(o => o.Id).ToPagedList(goodscomponentCondDto.CurrentPageIndex, goodscomponentCondDto.PageSize); //defer  		        
                    result.IsSuccess = true;
                    PageDto<GoodsComponentDto> data = new PageDto<GoodsComponentDto>()
                        {
                            ToalPage = components.PageCount,
                            CurrentPageIndex = components.PageNumber,
                            PageSize = components.PageSize,
                            TotalItem = components.TotalItemCount,
                            Items = new List<GoodsComponentDto>()
                        };
                    // Materialises the page, then maps each entity to a DTO in memory, keeping the
                    // Id order.
                    components.ToList().ForEach(c => data.Items.Add(Mapper.Map<GoodsComponentDto>(c)));
                    result.Result = data;
                }
            }
            catch (Exception exp)
            {  

                // Any failure in querying, paging or mapping is logged together with the exception
                // and returned as IsSuccess false with this message. Result is left unset.
                var message = "查询c_goods_component列表出错"; 
                LogHelper.Instance.LogError(message,exp);
                result.IsSuccess = false;
                result.Message = message;
            }
            return result;
        }

        /// <summary>
        /// 根据条件更新套件组成
        /// </summary>
        /// <param name="goodscomponentDto">dto for update</param>
        /// <returns>更新成功 返回true, 否则false</returns>
        public BaseDto<int> UpdateGoodsComponent(GoodsComponentDto goodscomponentDto)
        {
            var result = new BaseDto<int>();
            try
            {
                 // The DTO is mapped to a new entity before it reaches the repository. Success
                 // means SaveChanges reported at least one affected row, so a save that touches
                 // nothing gives IsSuccess false with no Message. The int Result of these three
                 // write methods is never assigned.
                 Repository.Update(Mapper.Map<GoodsComponentEntity>(goodscomponentDto), false);
                result.IsSuccess =  Repository.SaveChanges() > 0;
            }
            catch (Exception exp)
            {
                var message = "更新c_goods_component出错";

                LogHelper.Instance.LogError(message,exp);

                result.IsSuccess = false;
                result.Message = message;
            }
            return result;
        }

        /// <summary>
        /// 添加套件组成
        /// </summary>
        /// <param name="goodscomponentDto">dto for insert</param>
        /// <returns>添加成功 返回true, 否则false</returns>
        public BaseDto<int> InsertGoodsComponent(GoodsComponentDto goodscomponentDto)
        {
            var result = new BaseDto<int>();
            try
            {
                 // Same pattern as the update: map, insert, then treat more than zero saved rows
                 // as success.
                 Repository.Insert(Mapper.Map<GoodsComponentEntity>(goodscomponentDto));
                result.IsSuccess =  Repository.SaveChanges() > 0;
            }
            catch (Exception exp)
            {
                var message = "添加c_goods_component出错";   

                LogHelper.Instance.LogError(message,exp);
                result.IsSuccess = false;
                result.Message = message;
            }
            return result;
        }

        /// <summary>
        /// 根据条件删除套件组成 
        /// </summary>
        /// <param name="id">Id of goodscomponent which will be deleted</param>
        /// <returns>删除成功 返回true, 否则false</returns>
        public BaseDto<int> DeleteGoodsComponent(int id)
        {
            var result = new BaseDto<int>();
            try
            {
                 // Deletes by key alone. A fresh entity carrying only the id is handed to the
                 // repository, so the row is not loaded first here.
                 Repository.Delete(new GoodsComponentEntity() { Id = id });
                result.IsSuccess =  Repository.SaveChanges() > 0;
            }
            catch (Exception exp)
            {
                var message = "删除c_goods_component出错";

                LogHelper.Instance.LogError(message,exp);

                result.IsSuccess = false;
                result.Message = message;
            }
            return result;
        }
		
        /// <summary>
        /// 获取指定组件中特定商品的数量
        /// </summary>
        /// <param name="goods_id">父商品id</param>
        /// <param name="c_goods_id">子商品id</param>
        /// <param name="kind_id">子商品类型</param>
        /// <returns>数量</returns>
		public int GetGoodComponentNum(int goods_id,int c_goods_id, int kind_id)
        {
            // Takes the first row that matches parent goods, component goods and kind. It returns
            // that row's Num, or 0 when nothing matches, so callers cannot tell a missing row from
            // a stored zero. There is no try/catch, so database errors reach the caller.
            var entity = CurrentDbContext.Set<GoodsComponentEntity>()
                .FirstOrDefault(p=>p.Goods_id== goods_id && p.Component_goods_id==c_goods_id && p.Kinds_id==kind_id);
            if (entity != null)
            {
                return entity.Num;
            }
            return 0;
        }

        /// <summary>
        /// 获取点菜记录中套餐的组成菜品（含选择的数量）
        /// </summary>
        /// <param name="c_order_goods_id">点菜记录id</param>
        /// <param name="is_choose">"1" 只取可选部分，"0" 只取固定部分，空为全部</param>
        /// <returns>组成菜品列表，Id 为组成菜品的商品id</returns>
        public List<QueryGoodsComponentDto> GetOrderChooseGoods(int c_order_goods_id, string is_choose)
        {
            // Reads without change tracking. A non-empty is_choose narrows the rows to that
            // Is_choose value; a non-numeric string makes int.Parse throw straight to the caller.
            var logs = CurrentDbContext.Set<GoodsComponentTransactionLogEntity>().AsNoTracking()
                .Where(p => p.C_order_goods_id == c_order_goods_id);
            if (!string.IsNullOrEmpty(is_choose))
            {
                var choose = int.Parse(is_choose);
                logs = logs.Where(p => p.Is_choose == choose);
            }
            // The joins to order goods and goods are inner, so log rows whose ordered item or
            // goods row is absent are dropped. Category and kind are left joins, so CategoryName
            // or KindName comes back null when no row matches. Rows arrive in log Id order.
            var rows = (from gc in logs
                        join og in CurrentDbContext.Set<OrderGoodsEntity>().AsNoTracking() on gc.C_order_goods_id equals og.Id
                        join g in CurrentDbContext.Set<GoodsEntity>().AsNoTracking() on gc.Goods_id equals g.Id
                        join c in CurrentDbContext.Set<GoodsCategoryEntity>().AsNoTracking() on g.Category_id equals c.Id into cates
                        from c in cates.DefaultIfEmpty()
                        join k in CurrentDbContext.Set<GoodsKindsEntity>().AsNoTracking() on gc.Kinds_id equals k.Id into kinds
                        from k in kinds.DefaultIfEmpty()
                        orderby gc.Id
                        select new
                        {
                            gc.Goods_id,
                            ParentGoodsId = og.Goods_id,
                            gc.Kinds_id,
                            gc.Choose_id,
                            gc.Goods_num,
                            gc.Is_choose,
                            gc.C_order_goods_id,
                            g.Name,
                            g.Unit,
                            g.Unit_id,
                            g.Category_id,
                            g.Retail_total,
                            g.Sell_price,
                            CategoryName = c.Name,
                            KindName = k.Attr_name
                        }).ToList();
            // The DTOs are built in memory after ToList. Id and Component_goods_id both receive
            // the component's goods id, and Goods_id receives the parent goods id taken from the
            // order record. The kind id fills both Kinds_id and KindsId.
            return rows.Select(r => new QueryGoodsComponentDto
            {
                Id = r.Goods_id,
                Goods_id = r.ParentGoodsId,
                Component_goods_id = r.Goods_id,
                Group_id = r.Choose_id,
                Kinds_id = r.Kinds_id,
                KindsId = r.Kinds_id,
                Goods_num = r.Goods_num,
                Is_choose = r.Is_choose,
                C_order_goods_id = r.C_order_goods_id,
                Name = r.Name,
                Unit = r.Unit,
                Unit_id = r.Unit_id,
                Category_id = r.Category_id,
                CategoryName = r.CategoryName,
                Retail_total = r.Retail_total,
                Sell_price = r.Sell_price,
                KindName = r.KindName
            }).ToList();
        }

        /// <summary>
        /// 获取套餐明细：固定搭配部分与各个可选分组
        /// </summary>
        /// <param name="goodsId">套餐商品id</param>
        /// <returns>套餐明细</returns>
        public BaseDto<ChooseableFoodSetDto> GetComponentDetail(int goodsId)
        {
            var result = new BaseDto<ChooseableFoodSetDto>();
            try
            {
                // An unknown goodsId is not treated as an error: it returns IsSuccess false with a
                // message and no Result.
                var goods = CurrentDbContext.Set<GoodsEntity>().AsNoTracking().FirstOrDefault(p => p.Id == goodsId);
                if (goods == null)
                {
                    result.IsSuccess = false;
                    result.Message = "没有找到套餐信息";
                    return result;
                }
                // The inner join with goods drops component rows whose goods row is absent.
                // Component Id order sets the order of children inside every part.
                var components = (from gc in GetDbSet().AsNoTracking()
                                  where gc.Goods_id == goodsId
                                  join g in CurrentDbContext.Set<GoodsEntity>().AsNoTracking() on gc.Component_goods_id equals g.Id
                                  orderby gc.Id
                                  select new { gc.Component_goods_id, gc.Num, gc.Group_id, g.Name }).ToList();
                // Choice groups are ordered by Choose_id, which sets the order of the parts after
                // the fixed one. All their detail rows are fetched in one query, with the id list
                // translated to an IN filter.
                var chooses = CurrentDbContext.Set<GoodsComponentChooseEntity>().AsNoTracking()
                    .Where(p => p.Good_id == goodsId).OrderBy(p => p.Choose_id).ToList();
                var chooseIds = chooses.Select(p => p.Choose_id).ToList();
                var details = CurrentDbContext.Set<GoodsComponentChooseDetailEntity>().AsNoTracking()
                    .Where(p => chooseIds.Contains(p.Choose_id)).ToList();

                // Sell_price is cast to double to fill the DTO's Price.
                var foodSet = new ChooseableFoodSetDto
                {
                    Id = goods.Id.ToString(),
                    Name = goods.Name,
                    Price = (double)goods.Sell_price,
                    Children = new ObservableCollection<FoodSetPartDto>()
                };
                // Group 0 holds the parts that always come with the set; each of them counts
                // its own quantity.
                var fixedGoods = components.Where(p => p.Group_id == 0).ToList();
                if (fixedGoods.Any())
                {
                    // Added only when at least one fixed component exists. For example, fixed
                    // parts with Num 1 and 2 give KindCount 2 and AvaliableCount 3, and each
                    // child's Count is its own Num.
                    foodSet.Children.Add(new FoodSetPartDto
                    {
                        Name = "固定搭配",
                        Type = "fixed",
                        ChooseID = "0",
                        KindCount = fixedGoods.Count,
                        AvaliableCount = fixedGoods.Sum(p => p.Num),
                        Children = new ObservableCollection<FoodBriefInfoDto>(fixedGoods.Select(p => new FoodBriefInfoDto
                        {
                            Id = p.Component_goods_id.ToString(),
                            Name = p.Name,
                            Count = p.Num
                        }))
                    });
                }
                // A choice group starts with nothing chosen; Total is how many the guest picks.
                foreach (var choose in chooses)
                {
                    // A group is added even when none of its components survived the join, giving
                    // KindCount 0 and no children. A null Total becomes an AvaliableCount of 0.
                    var groupGoods = components.Where(p => p.Group_id == choose.Choose_id).ToList();
                    foodSet.Children.Add(new FoodSetPartDto
                    {
                        Name = choose.Choose_name,
                        Type = "1",
                        ChooseID = choose.Choose_id.ToString(),
                        KindCount = groupGoods.Count,
                        AvaliableCount = choose.Total ?? 0,
                        Children = new ObservableCollection<FoodBriefInfoDto>(groupGoods.Select(p =>
                        {
                            // Links each choosable goods to its detail row by group id and goods
                            // id. When no detail row exists, DetailID is an empty string.
                            var detail = details.FirstOrDefault(d => d.Choose_id == choose.Choose_id && d.Good_id == p.Component_goods_id);
                            return new FoodBriefInfoDto
                            {
                                Id = p.Component_goods_id.ToString(),
                                Name = p.Name,
                                Count = 0,
                                DetailID = detail == null ? "" : detail.Id.ToString()
                            };
                        }))
                    });
                }
                result.IsSuccess = true;
                result.Result = foodSet;
            }
            catch (Exception exp)
            {
                var message = "查询套餐明细出错";
                LogHelper.Instance.LogError(message, exp);
                result.IsSuccess = false;
                result.Message = message;
            }
            return result;
        }
    }
}
