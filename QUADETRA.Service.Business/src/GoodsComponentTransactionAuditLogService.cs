/*
 * Provides paged listing, insert, update and delete for set-component transaction audit log
 * records. All four operations go through one repository that the constructor obtains from
 * RepositoryFactory. The constructor also registers AutoMapper maps in both directions, which the
 * query, update and insert methods need for their conversions. Each operation catches exceptions,
 * logs them through LogHelper with a table-specific message and returns a BaseDto with IsSuccess
 * false and that message instead of throwing.
 */
using System;
using System.Linq;
using System.Collections.Generic;
using AutoMapper;
using PagedList;
using LorveZo.Service.Core.Condto;
using LorveZo.Service.Core;
using LorveZo.Service.Core.Dto;
using LorveZo.Service.Core.Entity;
using LorveZo.Service.Repository;

namespace LorveZo.Service.Business
{
    /// <summary>
    /// 查询查询套件组成交易审核记录，更新更新套件组成交易审核记录，添加新增套件组成交易审核记录，删除删除套件组成交易审核记录
    /// </summary>
    public class GoodsComponentTransactionAuditLogService 
    {
		/// <summary>
		/// Set once in the constructor and shared by all four operations for the lifetime of the
		/// instance.
		/// </summary>
		private IRepository<GoodsComponentTransactionAuditLogEntity> _repository;
        /// <summary>
        /// 构造函数
        /// </summary>
        public GoodsComponentTransactionAuditLogService()
        {
            Mapper.CreateMap<GoodsComponentTransactionAuditLogEntity, GoodsComponentTransactionAuditLogDto>();
            Mapper.CreateMap<GoodsComponentTransactionAuditLogDto, GoodsComponentTransactionAuditLogEntity>();
            // Obtained after the maps are registered; the null argument is passed to the factory
            // unchanged.
            _repository = RepositoryFactory<GoodsComponentTransactionAuditLogEntity>.GetRepository(null);
        }
        /// <summary>
        /// 根据条件查询套件组成交易审核记录列表
        /// </summary>
        /// <param name="goodscomponenttransactionauditlogCondDto">query conditioin</param>
        /// <returns>套件组成交易审核记录列表</returns>
        public BaseDto<PageDto<GoodsComponentTransactionAuditLogDto>> QueryGoodsComponentTransactionAuditLog(GoodsComponentTransactionAuditLogCondDto goodscomponenttransactionauditlogCondDto)
        {
            var result = new BaseDto<PageDto<GoodsComponentTransactionAuditLogDto>>();
            try
            {
                // A null condition skips the query and returns a result with neither Result nor
                // Message set.
                if (goodscomponenttransactionauditlogCondDto != null)
                {
                    var temp =  _repository.Query(null); //use IEnumerable is useless due to the delayed execution  
                    // Only CurrentPageIndex and PageSize are read from the condition. Rows are
                    // ordered by Id because Entity Framework needs an ordering before it can skip
                    // rows. With PagedList's 1-based pages, index 3 with size 20 covers the 41st
                    // to 60th rows, and an index or size below 1 throws into the catch.
                    var components = temp.OrderBy(o => o.Id).ToPagedList(goodscomponenttransactionauditlogCondDto.CurrentPageIndex, goodscomponenttransactionauditlogCondDto.PageSize); //defer  		        
                    result.IsSuccess = true;
                    PageDto<GoodsComponentTransactionAuditLogDto> data = new PageDto<GoodsComponentTransactionAuditLogDto>()
                        {
                            ToalPage = components.PageCount,
                            CurrentPageIndex = components.PageNumber,
                            PageSize = components.PageSize,
                            TotalItem = components.TotalItemCount,
                            Items = new List<GoodsComponentTransactionAuditLogDto>()
                        };
                    // Materialises the page and maps each entity to a DTO, keeping the Id order.
                    components.ToList().ForEach(c => data.Items.Add(Mapper.Map<GoodsComponentTransactionAuditLogDto>(c)));
                    result.Result = data;
                }
            }
            catch (Exception exp)
            {  

                // Any failure in querying, paging or mapping ends here as IsSuccess false with
                // this message, and Result stays unset.
                var message = "查询c_goods_component_transaction_audit_log列表出错"; 
                LogHelper.Instance.LogError(message,exp);
                result.IsSuccess = false;
                result.Message = message;
            }
            return result;
        }

        /// <summary>
        /// 根据条件更新套件组成交易审核记录
        /// </summary>
        /// <param name="goodscomponenttransactionauditlogDto">dto for update</param>
        /// <returns>更新成功 返回true, 否则false</returns>
        public BaseDto<int> UpdateGoodsComponentTransactionAuditLog(GoodsComponentTransactionAuditLogDto goodscomponenttransactionauditlogDto)
        {
            var result = new BaseDto<int>();
            try
            {
                // The DTO becomes a new entity before the update. Success requires SaveChanges to
                // report more than zero rows, so a save that affects nothing gives IsSuccess false
                // with no Message, and the int Result is never assigned.
                _repository.Update(Mapper.Map<GoodsComponentTransactionAuditLogEntity>(goodscomponenttransactionauditlogDto), false);
                result.IsSuccess =  _repository.SaveChanges() > 0;
            }
            catch (Exception exp)
            {
                var message = "更新c_goods_component_transaction_audit_log出错";

                LogHelper.Instance.LogError(message,exp);

                result.IsSuccess = false;
                result.Message = message;
            }
            return result;
        }

        /// <summary>
        /// 添加套件组成交易审核记录
        /// </summary>
        /// <param name="goodscomponenttransactionauditlogDto">dto for insert</param>
        /// <returns>添加成功 返回true, 否则false</returns>
        public BaseDto<int> InsertGoodsComponentTransactionAuditLog(GoodsComponentTransactionAuditLogDto goodscomponenttransactionauditlogDto)
        {
            var result = new BaseDto<int>();
            try
            {
                // Same flow as the update: map, insert, then count more than zero saved rows as
                // success.
                _repository.Insert(Mapper.Map<GoodsComponentTransactionAuditLogEntity>(goodscomponenttransactionauditlogDto));
                result.IsSuccess =  _repository.SaveChanges() > 0;
            }
            catch (Exception exp)
            {
                var message = "添加c_goods_component_transaction_audit_log出错";   

                LogHelper.Instance.LogError(message,exp);
                result.IsSuccess = false;
                result.Message = message;
            }
            return result;
        }

        /// <summary>
        /// 根据条件删除套件组成交易审核记录 
        /// </summary>
        /// <param name="id">Id of goodscomponenttransactionauditlog which will be deleted</param>
        /// <returns>删除成功 返回true, 否则false</returns>
        public BaseDto<int> DeleteGoodsComponentTransactionAuditLog(int id)
        {
            var result = new BaseDto<int>();
            try
            {
                // Deletes by key alone, passing a new entity that carries only the id, without
                // loading the row first.
                _repository.Delete(new GoodsComponentTransactionAuditLogEntity() { Id = id });
                result.IsSuccess =  _repository.SaveChanges() > 0;
            }
            catch (Exception exp)
            {
                var message = "删除c_goods_component_transaction_audit_log出错";

                LogHelper.Instance.LogError(message,exp);

                result.IsSuccess = false;
                result.Message = message;
            }
            return result;
        }
    }
}
