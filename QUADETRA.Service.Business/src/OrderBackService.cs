/*
 * Serves paged reads and single-row update, insert and delete for OrderBackEntity, speaking
 * OrderBackDto to callers through a BaseDto. The constructor configures AutoMapper in both
 * directions and obtains the repository that every method uses. Reads order by Id and page with
 * PagedList, then copy the paging figures into a PageDto. Writes end with SaveChanges, whose count
 * sets IsSuccess. Exceptions are logged and reported as IsSuccess false with a fixed Message.
 */
using AutoMapper;
using PagedList;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Linq.Expressions;
using LorveZo.Service.Core;
using LorveZo.Service.Core.Condto;
using LorveZo.Service.Core.Dto;
using LorveZo.Service.Core.Entity;
using LorveZo.Service.Repository;

namespace LorveZo.Service.Business
{
	/// <summary>
    /// c_order_backService业务类
	/// </summary>
    public class OrderBackService
    {
        /// <summary>
        /// Assigned only in the constructor and shared by every method of this instance.
        /// </summary>
        private IRepository<OrderBackEntity> _repository;
        /// <summary>
        /// Maps go into AutoMapper's static, process-wide Mapper and are registered again each time
        /// an instance is built. They must exist before the first Mapper.Map call.
        /// </summary>
        public OrderBackService()
        {
            //初始化automapper
            Mapper.CreateMap<OrderBackEntity, OrderBackDto>();
            Mapper.CreateMap<OrderBackDto, OrderBackEntity>();

            _repository = RepositoryFactory<OrderBackEntity>.GetRepository();
        }

        /// <summary>
        /// 查询所有的c_order_back，有分页
        /// </summary>
        /// <param name="orderbackCondDto">查询条件</param>
        /// <returns></returns>
        public BaseDto<PageDto<OrderBackDto>> QueryOrderBack(OrderBackCondDto orderbackCondDto)
        {
            BaseDto<PageDto<OrderBackDto>> baseDto = new BaseDto<PageDto<OrderBackDto>>();
            try
            {
                // When the condition is null, no query runs and nothing is logged. The BaseDto
                // comes back exactly as constructed.
                if (orderbackCondDto != null)
                {
                    IQueryable<OrderBackEntity> orderbackEntityIqueryable = _repository.Query();
                    // With 10 rows, PageSize 4 and CurrentPageIndex 2, the Id-ordered query yields
                    // rows 5 to 8 and PageCount 3. An index or size under 1 makes ToPagedList
                    // throw, and that is handled by the catch.
                    IPagedList<OrderBackEntity> orderbackEntityList = orderbackEntityIqueryable.OrderBy(o => o.Id).ToPagedList(orderbackCondDto.CurrentPageIndex, orderbackCondDto.PageSize);
                    baseDto.IsSuccess = true;
                    PageDto<OrderBackDto> pageDto = new PageDto<OrderBackDto>
                    {
                        ToalPage = orderbackEntityList.PageCount,
                        CurrentPageIndex = orderbackEntityList.PageNumber,
                        PageSize = orderbackEntityList.PageSize,
                        TotalItem = orderbackEntityList.TotalItemCount,
                        Items = new List<OrderBackDto>()
                    };
                    orderbackEntityList.ToList().ForEach(c =>
                    {
                        // Each entity on the page is mapped to a DTO and appended, so Items keeps
                        // the Id order.
                        pageDto.Items.Add(Mapper.Map<OrderBackDto>(c));
                    });
                    baseDto.Result = pageDto;
                }
            }
            catch (Exception ex)
            {
                string strLog = "查询c_order_back列表出错";
                LogHelper.Instance.LogError(strLog, ex);
                baseDto.IsSuccess = false;
                baseDto.Message = strLog;
            }
            return baseDto;
        }

        /// <summary>
        /// 更新c_order_back数据
        /// </summary>
        /// <param name="orderbackDto">更新对象</param>
        /// <returns></returns>
        public BaseDto<int> UpdateOrderBack(OrderBackDto orderbackDto)
        {
            BaseDto<int> resultDto = new BaseDto<int>();
            try
            {
                // The DTO is mapped to a new entity and passed with false as the second argument.
                // SaveChanges then decides IsSuccess.
                _repository.Update(Mapper.Map<OrderBackEntity>(orderbackDto), false);
                resultDto.IsSuccess = _repository.SaveChanges() > 0;
            }
            catch (Exception ex)
            {
                string strLog = "更新c_order_back出错";
                LogHelper.Instance.LogError(strLog, ex);
                resultDto.IsSuccess = false;
                resultDto.Message = strLog;
            }
            return resultDto;
        }

        /// <summary>
        /// 添加c_order_back
        /// </summary>
        /// <param name="orderbackDto"></param>
        /// <returns></returns>
        public BaseDto<int> InsertOrderBack(OrderBackDto orderbackDto)
        {
            BaseDto<int> resultDto = new BaseDto<int>();
            try
            {
                _repository.Insert(Mapper.Map<OrderBackEntity>(orderbackDto));
                // A SaveChanges count of zero yields IsSuccess false without a Message; Result is
                // left unassigned.
                resultDto.IsSuccess = _repository.SaveChanges() > 0;
            }
            catch (Exception ex)
            {
                string strLog = "添加c_order_back出错";
                LogHelper.Instance.LogError(strLog, ex);
                resultDto.IsSuccess = false;
                resultDto.Message = strLog;
            }
            return resultDto;
        }

        /// <summary>
        /// 删除c_order_back
        /// </summary>
        /// <param name="id"></param>
        /// <returns></returns>
        public BaseDto<int> DeleteOrderBack(int id)
        {
            BaseDto<int> resultDto = new BaseDto<int>();
            try
            {
                _repository.Delete(new OrderBackEntity { Id = id });
                resultDto.IsSuccess = _repository.SaveChanges() > 0;
            }
            catch (Exception ex)
            {
                string strLog = "删除c_order_back出错";
                // Only this fixed text reaches the caller; the exception itself is written to the
                // log.
                LogHelper.Instance.LogError(strLog, ex);
                resultDto.IsSuccess = false;
                resultDto.Message = strLog;
            }
            return resultDto;
        }
    }
}
