/*
 * Exposes paged listing, update, insert and delete for order-goods-back records over a repository,
 * converting between entity and DTO with AutoMapper. The constructor registers both mapping
 * directions and obtains the repository, and each public method wraps its work in a try/catch so
 * failures are logged and reported through BaseDto rather than thrown. Writes share one pattern:
 * map or build the entity, hand it to the repository, then call SaveChanges and treat a positive
 * count as success.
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
    public class OrderGoodsBackService
    {
        private IRepository<OrderGoodsBackEntity> _repository;
        public OrderGoodsBackService()
        {
            // Maps are registered on AutoMapper's static Mapper, so they apply process-wide and
            // are registered again by every new instance; both directions are needed because the
            // query maps entity to DTO while update and insert map DTO to entity.
            AutoMapper.Mapper.CreateMap<OrderGoodsBackEntity, OrderGoodsBackDto>();
			AutoMapper.Mapper.CreateMap<OrderGoodsBackDto, OrderGoodsBackEntity>();
            _repository = RepositoryFactory<OrderGoodsBackEntity>.GetRepository();
        }

        /// <summary>
        /// 根据条件查询列表
        /// </summary>
        /// <param name="ordergoodsbackCondDto"></param>
        /// <returns></returns>
        public BaseDto<PageDto<OrderGoodsBackDto>> QueryOrderGoodsBack(OrderGoodsBackCondDto ordergoodsbackCondDto)
        {
            var result = new BaseDto<PageDto<OrderGoodsBackDto>>();
            try
            {
                // A null condition skips the query, so the caller gets the BaseDto as constructed,
                // with no Result and no Message.
                if (ordergoodsbackCondDto != null)
                {
                    var list = _repository.Query();
                    // Only the paging fields of the condition are read. Ordering by Id fixes the
                    // row order so consecutive pages neither overlap nor skip rows. PagedList
                    // treats the index as 1-based: CurrentPageIndex 2 with PageSize 10 yields rows
                    // 11 to 20, and an index or size below 1 throws into the catch.
                    var pageList = list.OrderBy(o => o.Id).ToPagedList(ordergoodsbackCondDto.CurrentPageIndex,
                        ordergoodsbackCondDto.PageSize);
                    result.IsSuccess = true;
                    var pageDto = new PageDto<OrderGoodsBackDto>
                                      {
                                          ToalPage = pageList.PageCount,
                                          CurrentPageIndex = pageList.PageNumber,
                                          PageSize = pageList.PageSize,
                                          TotalItem = pageList.TotalItemCount,
                                          Items = new List<OrderGoodsBackDto>()
                                      };
                    // Materialises the page and maps each entity into Items in the same Id order.
                    pageList.ToList().ForEach(c => pageDto.Items.Add(AutoMapper.Mapper.Map<OrderGoodsBackDto>(c)));
                    result.Result = pageDto;
                }
            }
            catch (Exception er)
            {
                // The message is fixed and carries no exception detail; the exception itself goes
                // only to the log.
                var msg = string.Format("查询c_order_goods_back列表出错");
                LogHelper.Instance.LogError(msg, er);
                result.IsSuccess = false;
                result.Message = msg;
            }
            return result;
        }

        /// <summary>
        /// 修改c_order_goods_back实体信息
        /// </summary>
        /// <param name="ordergoodsbackDto">c_order_goods_back数据传输实体</param>
        /// <returns></returns>
        public BaseDto<int> UpdateOrderGoodsBack(OrderGoodsBackDto ordergoodsbackDto)
        {
            var result = new BaseDto<int>();
            try
            {
            	_repository.Update(AutoMapper.Mapper.Map<OrderGoodsBackEntity>(ordergoodsbackDto), false);
                // Success requires SaveChanges to report more than zero changes, so an update that
                // touches no row returns IsSuccess false with no Message, unlike a thrown failure.
                result.IsSuccess = _repository.SaveChanges() > 0;
            }
            catch (Exception er)
            {
                var msg = string.Format("更新c_order_goods_back出错");
                LogHelper.Instance.LogError(msg, er);
                result.IsSuccess = false;
                result.Message = msg;
            }
            return result;
        }

        /// <summary>
        /// 添加c_order_goods_back实体信息
        /// </summary>
        /// <param name="ordergoodsbackDto">c_order_goods_back数据传输实体</param>
        /// <returns></returns>
        public BaseDto<int> InsertOrderGoodsBack(OrderGoodsBackDto ordergoodsbackDto)
        {
            var result = new BaseDto<int>();
            try
            {
                _repository.Insert(AutoMapper.Mapper.Map<OrderGoodsBackEntity>(ordergoodsbackDto));
                result.IsSuccess = _repository.SaveChanges() > 0;
            }
            catch (Exception er)
            {
                var msg = string.Format("添加c_order_goods_back出错");
                LogHelper.Instance.LogError(msg, er);
                result.IsSuccess = false;
                result.Message = msg;
            }
            return result;
        }

        /// <summary>
        /// 根据id删除c_order_goods_back实体信息
        /// </summary>
        /// <param name="id">实体自增标识符</param>
        /// <returns></returns>
        public BaseDto<int> DeleteOrderGoodsBack(int id)
        {
            var result = new BaseDto<int>();
            try
            {
                // Builds a stub holding only the Id instead of loading the record first, then
                // relies on SaveChanges returning a positive count.
                _repository.Delete(new OrderGoodsBackEntity() { Id = id });
                result.IsSuccess = _repository.SaveChanges() > 0;
            }
            catch (Exception er)
            {
                var msg = string.Format("删除c_order_goods_back出错");
                LogHelper.Instance.LogError(msg, er);
                result.IsSuccess = false;
                result.Message = msg;
            }
            return result;
        }
    }
}
