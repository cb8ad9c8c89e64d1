/*
 * Provides paged listing, update, insert and delete for order-goods-reason records, translating
 * between OrderGoodsReasonEntity and OrderGoodsReasonDto through AutoMapper. The constructor must
 * run first because it registers the mappings and fetches the repository that every method uses.
 * Each operation catches any exception, logs it with a fixed text and returns a BaseDto whose
 * IsSuccess and Message describe the outcome, so callers check the flag instead of handling
 * exceptions. Write operations report success only when SaveChanges returns a count above zero.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Linq.Expressions;
using PagedList;
using LorveZo.Service.Core;
using LorveZo.Service.Core.Condto;
using LorveZo.Service.Core.Dto;
using LorveZo.Service.Core.Entity;
using LorveZo.Service.Repository;

namespace LorveZo.Service.Business
{
    public class OrderGoodsReasonService
    {
        /// <summary>
        /// Assigned once in the constructor and used by all four operations of the instance.
        /// </summary>
        private IRepository<OrderGoodsReasonEntity> _repository;
        public OrderGoodsReasonService()
        {
            // Registration goes to the static AutoMapper Mapper, so it is global and repeated on
            // each construction; the first map serves the query, the second serves update and
            // insert.
            AutoMapper.Mapper.CreateMap<OrderGoodsReasonEntity, OrderGoodsReasonDto>();
			AutoMapper.Mapper.CreateMap<OrderGoodsReasonDto, OrderGoodsReasonEntity>();
            _repository = RepositoryFactory<OrderGoodsReasonEntity>.GetRepository();
        }

        /// <summary>
        /// 根据条件查询列表
        /// </summary>
        /// <param name="ordergoodsreasonCondDto"></param>
        /// <returns></returns>
        public BaseDto<PageDto<OrderGoodsReasonDto>> QueryOrderGoodsReason(OrderGoodsReasonCondDto ordergoodsreasonCondDto)
        {
            var result = new BaseDto<PageDto<OrderGoodsReasonDto>>();
            try
            {
                // With a null condition nothing is queried and the returned BaseDto keeps its
                // initial state: Result and Message are not assigned.
                if (ordergoodsreasonCondDto != null)
                {
                    var list = _repository.Query();
                    // Paging is the only use of the condition. Sorting by Id gives each page a
                    // stable slice; with CurrentPageIndex 3 and PageSize 5, PagedList returns rows
                    // 11 to 15. A page index or size below 1 makes PagedList throw, which the
                    // catch turns into a failed result.
                    var pageList = list.OrderBy(o => o.Id).ToPagedList(ordergoodsreasonCondDto.CurrentPageIndex,
                        ordergoodsreasonCondDto.PageSize);
                    result.IsSuccess = true;
                    var pageDto = new PageDto<OrderGoodsReasonDto>
                                      {
                                          ToalPage = pageList.PageCount,
                                          CurrentPageIndex = pageList.PageNumber,
                                          PageSize = pageList.PageSize,
                                          TotalItem = pageList.TotalItemCount,
                                          Items = new List<OrderGoodsReasonDto>()
                                      };
                    // ToList runs the query for just this page before each entity is mapped to a
                    // DTO.
                    pageList.ToList().ForEach(c => pageDto.Items.Add(AutoMapper.Mapper.Map<OrderGoodsReasonDto>(c)));
                    result.Result = pageDto;
                }
            }
            catch (Exception er)
            {
                // Callers see only this fixed text; exception details reach the log alone.
                var msg = string.Format("查询c_order_goods_reason列表出错");
                LogHelper.Instance.LogError(msg, er);
                result.IsSuccess = false;
                result.Message = msg;
            }
            return result;
        }

        /// <summary>
        /// 修改c_order_goods_reason实体信息
        /// </summary>
        /// <param name="ordergoodsreasonDto">c_order_goods_reason数据传输实体</param>
        /// <returns></returns>
        public BaseDto<int> UpdateOrderGoodsReason(OrderGoodsReasonDto ordergoodsreasonDto)
        {
            var result = new BaseDto<int>();
            try
            {
            	_repository.Update(AutoMapper.Mapper.Map<OrderGoodsReasonEntity>(ordergoodsreasonDto), false);
                // A count of zero from SaveChanges, such as when no row matched, gives IsSuccess
                // false but leaves Message empty.
                result.IsSuccess = _repository.SaveChanges() > 0;
            }
            catch (Exception er)
            {
                var msg = string.Format("更新c_order_goods_reason出错");
                LogHelper.Instance.LogError(msg, er);
                result.IsSuccess = false;
                result.Message = msg;
            }
            return result;
        }

        /// <summary>
        /// 添加c_order_goods_reason实体信息
        /// </summary>
        /// <param name="ordergoodsreasonDto">c_order_goods_reason数据传输实体</param>
        /// <returns></returns>
        public BaseDto<int> InsertOrderGoodsReason(OrderGoodsReasonDto ordergoodsreasonDto)
        {
            var result = new BaseDto<int>();
            try
            {
                // The DTO is mapped to a new entity before insertion; the insert counts as
                // successful only if SaveChanges reports a change.
                _repository.Insert(AutoMapper.Mapper.Map<OrderGoodsReasonEntity>(ordergoodsreasonDto));
                result.IsSuccess = _repository.SaveChanges() > 0;
            }
            catch (Exception er)
            {
                var msg = string.Format("添加c_order_goods_reason出错");
                LogHelper.Instance.LogError(msg, er);
                result.IsSuccess = false;
                result.Message = msg;
            }
            return result;
        }

        /// <summary>
        /// 根据id删除c_order_goods_reason实体信息
        /// </summary>
        /// <param name="id">实体自增标识符</param>
        /// <returns></returns>
        public BaseDto<int> DeleteOrderGoodsReason(int id)
        {
            var result = new BaseDto<int>();
            try
            {
                // Deletes through an entity carrying only the Id, without loading the stored
                // record first.
                _repository.Delete(new OrderGoodsReasonEntity() { Id = id });
                result.IsSuccess = _repository.SaveChanges() > 0;
            }
            catch (Exception er)
            {
                var msg = string.Format("删除c_order_goods_reason出错");
                LogHelper.Instance.LogError(msg, er);
                result.IsSuccess = false;
                result.Message = msg;
            }
            return result;
        }
    }
}
