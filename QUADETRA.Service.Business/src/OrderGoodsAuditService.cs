/*
 * Offers paged listing, update, insert and delete by Id for order goods audit records over a
 * repository fetched once in the constructor. The constructor also registers both AutoMapper
 * directions, which every method needs to turn DTOs into entities and back. Each write stages one
 * change, calls SaveChanges and reports success only when a row was affected. Any exception is
 * logged and returned as IsSuccess false with a fixed message.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using LorveZo.Service.Core;
using PagedList;
using System.Data.Entity;
using LorveZo.Service.Core.Entity;
using LorveZo.Service.Core.Dto;
using LorveZo.Service.Core.Condto;
using LorveZo.Service.Repository;

namespace LorveZo.Service.Business
{
    /// <summary>
    /// 
    /// c_order_goods_audit执行服务类
    /// </summary>
    public class OrderGoodsAuditService
    {

        /// <summary>
        /// Held for the life of the instance; every method stages and saves its changes through
        /// this one repository.
        /// </summary>
        IRepository<OrderGoodsAuditEntity> _repository;
        /// <summary>
        ///
        /// c_order_goods_audit构造函数
        /// 
        /// </summary> 
        public OrderGoodsAuditService()
        {
            // Registered on AutoMapper's static configuration, so they take effect process-wide
            // and are re-registered each time the service is constructed.
            AutoMapper.Mapper.CreateMap<OrderGoodsAuditEntity, OrderGoodsAuditDto>();
            AutoMapper.Mapper.CreateMap<OrderGoodsAuditDto, OrderGoodsAuditEntity>();

            _repository = RepositoryFactory<OrderGoodsAuditEntity>.GetRepository(null);
        }

        /// <summary>
        /// 查询c_order_goods_audit列表
        /// </summary>
        /// <param name="ordergoodsauditCondDto">c_order_goods_audit查询条件帮助类</param>
        /// <returns>c_order_goods_audit列表dto</returns>
        public BaseDto<PageDto<OrderGoodsAuditDto>> QueryOrderGoodsAudit(OrderGoodsAuditCondDto ordergoodsauditCondDto)
        {
            var baseDto = new BaseDto<PageDto<OrderGoodsAuditDto>>();
            try
            {
                // A null condition returns the new BaseDto untouched, without querying.
                if (ordergoodsauditCondDto != null)
                {
                    var queryable = _repository.Query();

                    // Sorting by Id gives the ordered query Entity Framework requires before
                    // paging. Page indexes start at 1: with 7 rows and size 3, index 3 returns
                    // only row 7, and PageCount is 3. An index or size below 1 makes PagedList
                    // throw into the catch below.
                    IPagedList<OrderGoodsAuditEntity> list = queryable.OrderBy(o => o.Id).ToPagedList(ordergoodsauditCondDto.CurrentPageIndex, ordergoodsauditCondDto.PageSize);
                    baseDto.IsSuccess = true;
                    PageDto<OrderGoodsAuditDto> result = new PageDto<OrderGoodsAuditDto>()
                    {
                        ToalPage = list.PageCount,
                        CurrentPageIndex = list.PageNumber,
                        PageSize = list.PageSize,
                        TotalItem = list.TotalItemCount,
                        Items = new List<OrderGoodsAuditDto>()
                    };
                    // Maps just the rows of the requested page into Items.
                    list.ToList().ForEach(c => result.Items.Add(AutoMapper.Mapper.Map<OrderGoodsAuditDto>(c)));
                    baseDto.Result = result;
                }
            }
            catch (Exception ex)
            {
                // The caller receives only this fixed text; details stay in the log.
                var message = "查询c_order_goods_audit列表出错";
                LogHelper.Instance.LogError(message, ex);
                baseDto.IsSuccess = false;
                baseDto.Message = message;
            }
            return baseDto;
        }

        /// <summary>
        /// 更新c_order_goods_audit
        /// </summary>
        /// <returns>c_order_goods_audit的更新结果</returns>
        public BaseDto<int> UpdateOrderGoodsAudit(OrderGoodsAuditDto ordergoodsauditDto)
        {
            BaseDto<int> baseDto = new BaseDto<int>();
            try
            {
                // Mapping creates a fresh entity, so every mapped field on the DTO, including
                // unset ones, is passed to Update.
                _repository.Update(AutoMapper.Mapper.Map<OrderGoodsAuditEntity>(ordergoodsauditDto), false);
                // True only if SaveChanges affected at least one row; Result stays unset.
                baseDto.IsSuccess = _repository.SaveChanges() > 0;
            }
            catch (Exception ex)
            {
                var message = "更新c_order_goods_audit出错";
                LogHelper.Instance.LogError(message, ex);
                baseDto.IsSuccess = false;
                baseDto.Message = message;
            }
            return baseDto;
        }

        /// <summary>
        /// 添加c_order_goods_audit
        /// </summary>
        /// <returns>c_order_goods_audit的更新结果</returns>
        public BaseDto<int> InsertOrderGoodsAudit(OrderGoodsAuditDto ordergoodsauditDto)
        {
            BaseDto<int> baseDto = new BaseDto<int>();
            try
            {
                // Inserts the mapped entity as it comes from the DTO, so required values must
                // already be filled in.
                _repository.Insert(AutoMapper.Mapper.Map<OrderGoodsAuditEntity>(ordergoodsauditDto));
                baseDto.IsSuccess = _repository.SaveChanges() > 0;
            }
            catch (Exception ex)
            {
                var message = "添加c_order_goods_audit出错";
                LogHelper.Instance.LogError(message, ex);
                baseDto.IsSuccess = false;
                baseDto.Message = message;
            }
            return baseDto;
        }

       
        /// <summary>
        /// 删除c_order_goods_audit
        /// </summary>
        /// <returns>c_order_goods_audit的更新结果</returns>
        public BaseDto<int> DeleteOrderGoodsAudit(int id)
        {
            BaseDto<int> baseDto = new BaseDto<int>();
            try
            {
                // A stub entity with only Id set serves as the delete key, so the row is not
                // loaded first.
                _repository.Delete(new OrderGoodsAuditEntity() { Id = id });
                // A save affecting no row gives IsSuccess false without a message.
                baseDto.IsSuccess = _repository.SaveChanges() > 0;
            }
            catch (Exception ex)
            {
                var message = "删除c_order_goods_audit出错";
                LogHelper.Instance.LogError(message, ex);
                baseDto.IsSuccess = false;
                baseDto.Message = message;
            }
            return baseDto;
        }
    }
}
