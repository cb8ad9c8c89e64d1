/*
 * Provides the same paged query, update, insert and delete operations for OrderPriceRecordEntity
 * through the Repository inherited from BaseService, with the same try, log and BaseDto reporting.
 * It also totals an order's price records by payment kind: GetOrderRecordInfo reads the order's
 * records with Is_delete 0 and sums positive values under either the payment id or the pay type,
 * and GetOrderNameRecordInfo calls it and swaps each key for a display name. Those two methods
 * have no try block, so their exceptions reach the caller.
 */
using System;
using System.Collections.Generic;
using AutoMapper;
using PagedList;
using LorveZo.Service.Core;
using System.Linq;
using LorveZo.Service.Core.Condto;
using LorveZo.Service.Core.Dto;
using LorveZo.Service.Core.Entity;
using LorveZo.Service.Core.Enums;
using LorveZo.Service.Repository;
using System.Data.Entity;
namespace LorveZo.Service.Business
{
    /// <summary>
    /// Service layer. 订单价格修改
    /// </summary>
    public class OrderPriceRecordService:BaseService<OrderPriceRecordEntity>
    {
        /// <summary>
        /// The optional DbContext is passed to BaseService unchanged, and the AutoMapper maps are
        /// registered on the static Mapper on every construction.
        /// </summary>
        public OrderPriceRecordService(DbContext dbContext = null)
            : base(dbContext)
        {
            Mapper.CreateMap<OrderPriceRecordEntity, OrderPriceRecordDto>();
            Mapper.CreateMap<OrderPriceRecordDto, OrderPriceRecordEntity>();
        }

        public BaseDto<PageDto<OrderPriceRecordDto>> QueryOrderPriceRecord(OrderPriceRecordCondDto orderpricerecordCondDto)
        {
            BaseDto<PageDto<OrderPriceRecordDto>> result = new BaseDto<PageDto<OrderPriceRecordDto>>();
            try
            {
                if (orderpricerecordCondDto != null)
                {
                    // Pages follow Id order; with CurrentPageIndex 1 and PageSize 20, the first 20
                    // rows by Id come back.
                    var entities = Repository.Query().OrderBy(o => o.Id);
                    var pageEntities = entities.ToPagedList(orderpricerecordCondDto.CurrentPageIndex, orderpricerecordCondDto.PageSize);
                    result.IsSuccess = true;
                    PageDto<OrderPriceRecordDto> page = new PageDto<OrderPriceRecordDto>()
                    {
                        ToalPage = pageEntities.PageCount,
                        CurrentPageIndex = pageEntities.PageNumber,
                        PageSize = pageEntities.PageSize,
                        TotalItem = pageEntities.TotalItemCount,
                        Items = new List<OrderPriceRecordDto>()
                    };
                    pageEntities.ToList().ForEach(c => page.Items.Add(Mapper.Map<OrderPriceRecordDto>(c)));
                    result.Result = page;
                }
            }
            catch (Exception ex)
            {
                string msg = "查询c_order_price_record列表出错";
                LogHelper.Instance.LogError(msg, ex);
                result.IsSuccess = false;
                result.Message = msg;
            }
            return result;
        }
        public BaseDto<int> UpdateOrderPriceRecord(OrderPriceRecordDto orderpricerecordDto)
        {
            BaseDto<int> baseDto = new BaseDto<int>();
            try
            {
                // The mapped DTO becomes a new entity, and success requires SaveChanges to report
                // at least one affected row.
                Repository.Update(Mapper.Map<OrderPriceRecordEntity>(orderpricerecordDto), false);
                baseDto.IsSuccess = Repository.SaveChanges() > 0;
            }
            catch (Exception ex)
            {
                string msg = "更新c_order_price_record出错";
                LogHelper.Instance.LogError(msg, ex);
                baseDto.IsSuccess = false;
                baseDto.Message = msg;
            }
            return baseDto;
        }
        public BaseDto<int> InsertOrderPriceRecord(OrderPriceRecordDto orderpricerecordDto)
        {
            BaseDto<int> baseDto = new BaseDto<int>();
            try
            {
                Repository.Insert(Mapper.Map<OrderPriceRecordEntity>(orderpricerecordDto));
                baseDto.IsSuccess = Repository.SaveChanges() > 0;
            }
            catch (Exception ex)
            {
                string msg = "添加c_order_price_record出错";
                LogHelper.Instance.LogError(msg, ex);
                baseDto.IsSuccess = false;
                baseDto.Message = msg;
            }
            return baseDto;
        }
        public BaseDto<int> DeleteOrderPriceRecord(int id)
        {
            BaseDto<int> baseDto = new BaseDto<int>();
            try
            {
                // Delete receives an entity carrying only the Id.
                Repository.Delete(new OrderPriceRecordEntity() { Id = id });
                baseDto.IsSuccess = Repository.SaveChanges() > 0;
            }
            catch (Exception ex)
            {
                string msg = "删除c_order_price_record出错";
                LogHelper.Instance.LogError(msg, ex);
                baseDto.IsSuccess = false;
                baseDto.Message = msg;
            }
            return baseDto;
        }

        public Dictionary<object,decimal> GetOrderRecordInfo(int order_id,bool is_all=false) {
            var query = CurrentDbContext.Set<OrderPriceRecordEntity>().Where(p => p.Is_delete == 0 && p.Order_id == order_id);
            if (is_all)
            {
                // Rows whose Value is not above zero are skipped in the loop below either way, so
                // is_all only moves that filter into the database query.
                query = query.Where(p => p.Value > 0);
            }
            // Only the three needed columns are fetched, and ToList runs the query once.
            var info = query.Select(p => new { Value = p.Value, Pay_type = p.Pay_type, Payment_id = p.Payment_id }).ToList();
            Dictionary<object, decimal> res = new Dictionary<object, decimal>();
            // ToList returns an empty list rather than null, so an order with no records yields an
            // empty dictionary.
            if (info != null)
            {
                foreach (var obj in info) {
                    if (!(obj.Value > 0))
                    {
                        continue;
                    }
                    else if (obj.Pay_type == "custom")
                    {
                        // Positive rows sharing the same payment key are summed under that key.
                        res[obj.Payment_id] = (res.ContainsKey(obj.Payment_id) ? res[obj.Payment_id] : 0m) + obj.Value;
                    }
                    else {
                        // Rows that are not custom are grouped by the Pay_type string itself; for
                        // example, rows (cash, 10), (cash, 5) and (custom, Payment_id 3, 20) give
                        // {"cash": 15, 3: 20}. Keys are object, so a boxed Payment_id and a string
                        // with the same text stay separate entries.
                        res[obj.Pay_type] = (res.ContainsKey(obj.Pay_type) ? res[obj.Pay_type] : 0m) + obj.Value;
                    }
                }
            }
            return res;
        }

        public Dictionary<object, decimal> GetOrderNameRecordInfo(int order_id, bool is_all = false)
        {
            var pay_type = CurrentDbContext.Set<MerchantPayTypesEntity>();
            // Every merchant pay type is loaded into memory, keyed by the string form of its Id;
            // ToDictionary throws if two share an Id.
            var query = pay_type.Select(p => new { Id = p.Id, Name = p.Name }).ToDictionary(p => p.Id.ToString());

            var info = GetOrderRecordInfo(order_id, is_all);
            Dictionary<object, decimal> res = new Dictionary<object, decimal>();
            foreach (var obj in info)
            {
                // Keys are compared as strings, so Payment_id 3 matches merchant pay type Id 3,
                // and a merchant name takes precedence over a PayTypeDic entry.
                if (query.ContainsKey(obj.Key.ToString()))
                {
                    // Add throws if two keys resolve to the same name, for example two payment ids
                    // whose merchant pay types share a Name.
                    res.Add(query[obj.Key.ToString()].Name, obj.Value);
                }
                else
                {
                    if (CommandTypes.PayTypeDic.ContainsKey(obj.Key.ToString()))
                    {
                        // The PayTypeDic value is converted with ToString before it is used as the
                        // key.
                        res.Add(CommandTypes.PayTypeDic[obj.Key.ToString()].ToString(), obj.Value);
                    }
                    else {
                        // A key found in neither lookup is kept as it is, together with its total.
                        res.Add(obj.Key, obj.Value);
                    }
                }
            }
            return res;
        }
    }
}
