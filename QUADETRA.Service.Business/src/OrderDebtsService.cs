/*
 * Wraps a repository of order debt entities in paged listing, lookup by order, update, insert,
 * single delete and delete-all operations. Entities and DTOs are converted with AutoMapper maps
 * that the constructor registers. Each write stages a change on the one repository held by the
 * instance and then calls SaveChanges, so success follows the affected row count. The query and
 * write methods catch exceptions, log them and report failure through the returned BaseDto, or
 * through a null result for the order lookup, instead of throwing.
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
    /// c_order_debt执行服务类
    /// </summary>
    public class OrderDebtsService
    {

        /// <summary>
        /// Fetched once in the constructor and reused by every method of this instance, including
        /// through the Repository property.
        /// </summary>
        IRepository<OrderDebtsEntity> _repository;
        /// <summary>
        ///
        /// c_order_debt构造函数
        /// 
        /// </summary> 
        public OrderDebtsService()
        {
            // Registers both mapping directions on AutoMapper's static, process-wide
            // configuration, which every Mapper.Map call below depends on; this runs again on each
            // construction.
            AutoMapper.Mapper.CreateMap<OrderDebtsEntity, OrderDebtsDto>();
            AutoMapper.Mapper.CreateMap<OrderDebtsDto, OrderDebtsEntity>();

            _repository = RepositoryFactory<OrderDebtsEntity>.GetRepository(null);
        }

        /// <summary>
        ///
        /// c_order_debt基础服务类仓储
        ///    
        /// </summary>  
        public IRepository<OrderDebtsEntity> Repository
        {
            // Returns the same instance the service methods use, not a new repository.
            get { return _repository; }
        }

        /// <summary>
        /// 查询c_order_debt列表
        /// </summary>
        /// <param name="orderdebtsCondDto">c_order_debt查询条件帮助类</param>
        /// <returns>c_order_debt列表dto</returns>
        public BaseDto<PageDto<OrderDebtsDto>> QueryOrderDebts(OrderDebtsCondDto orderdebtsCondDto)
        {
            var baseDto = new BaseDto<PageDto<OrderDebtsDto>>();
            try
            {
                // A null condition skips the query, so the caller gets the fresh BaseDto with
                // IsSuccess and Result left as its initializer set them.
                if (orderdebtsCondDto != null)
                {
                    var queryable = _repository.Query();

                    // Entity Framework needs an ordered query before the Skip that ToPagedList
                    // applies, hence the sort by Id. Page numbers are 1-based: with 25 rows, index
                    // 3 and size 10 return rows 21 to 25, with PageCount 3 and TotalItemCount 25.
                    // An index or size below 1 makes PagedList throw, which lands in the catch
                    // below.
                    IPagedList<OrderDebtsEntity> list = queryable.OrderBy(o => o.Id).ToPagedList(orderdebtsCondDto.CurrentPageIndex, orderdebtsCondDto.PageSize);
                    baseDto.IsSuccess = true;
                    PageDto<OrderDebtsDto> result = new PageDto<OrderDebtsDto>()
                    {
                        ToalPage = list.PageCount,
                        CurrentPageIndex = list.PageNumber,
                        PageSize = list.PageSize,
                        TotalItem = list.TotalItemCount,
                        Items = new List<OrderDebtsDto>()
                    };
                    // Converts only the entities on the current page; Items never holds the whole
                    // table.
                    list.ToList().ForEach(c => result.Items.Add(AutoMapper.Mapper.Map<OrderDebtsDto>(c)));
                    baseDto.Result = result;
                }
            }
            catch (Exception ex)
            {
                // Failure is reported in the return value: IsSuccess false, a fixed message, and
                // Result left unset.
                var message = "查询c_order_debts列表出错";
                LogHelper.Instance.LogError(message, ex);
                baseDto.IsSuccess = false;
                baseDto.Message = message;
            }
            return baseDto;
        }

        /// <summary>
        /// 根据订单Id查询挂账是否存在
        /// </summary>
        public OrderDebtsDto QueryOrderDebtByOrderId(int orderId)
        {
            OrderDebtsDto orderDebtDto = null;
            try
            {
                // FirstOrDefault gives null when no debt matches the order; with several matches,
                // the first row the query yields is used, as no ordering is applied.
                var debtEntity = Repository.Query(q => q.Order_id == orderId).FirstOrDefault();
                if (debtEntity != null)
                    orderDebtDto = AutoMapper.Mapper.Map<OrderDebtsDto>(debtEntity);
            }
            catch (Exception ex)
            {
                // The error is only logged, so the caller gets the same null as for a missing
                // debt.
                LogHelper.Instance.LogError("查询挂帐是否存在出错", ex);
            }
            return orderDebtDto;
        }

        /// <summary>
        /// 更新c_order_debt
        /// </summary>
        /// <returns>c_order_debt的更新结果</returns>
        public BaseDto<int> UpdateOrderDebts(OrderDebtsDto orderdebtsDto)
        {
            BaseDto<int> baseDto = new BaseDto<int>();
            try
            {
                // Mapper.Map builds a new entity from the DTO, so every mapped field, including
                // any the caller left unset, goes to Update.
                _repository.Update(AutoMapper.Mapper.Map<OrderDebtsEntity>(orderdebtsDto), false);
                // True only when SaveChanges reports at least one affected row; Result is not set.
                baseDto.IsSuccess = _repository.SaveChanges() > 0;
            }
            catch (Exception ex)
            {
                var message = "更新c_order_debts出错";
                LogHelper.Instance.LogError(message, ex);
                baseDto.IsSuccess = false;
                baseDto.Message = message;
            }
            return baseDto;
        }

        /// <summary>
        /// 添加c_order_debt
        /// </summary>
        /// <returns>c_order_debt的更新结果</returns>
        public BaseDto<int> InsertOrderDebts(OrderDebtsDto orderdebtsDto)
        {
            BaseDto<int> baseDto = new BaseDto<int>();
            try
            {
                // The new entity comes straight from the DTO, so any key or required values must
                // already be on it; success again means at least one row saved.
                _repository.Insert(AutoMapper.Mapper.Map<OrderDebtsEntity>(orderdebtsDto));
                baseDto.IsSuccess = _repository.SaveChanges() > 0;
            }
            catch (Exception ex)
            {
                var message = "添加c_order_debts出错";
                LogHelper.Instance.LogError(message, ex);
                baseDto.IsSuccess = false;
                baseDto.Message = message;
            }
            return baseDto;
        }

       
        /// <summary>
        /// 删除c_order_debt
        /// </summary>
        /// <returns>c_order_debt的更新结果</returns>
        public BaseDto<int> DeleteOrderDebts(int id)
        {
            BaseDto<int> baseDto = new BaseDto<int>();
            try
            {
                // Uses a stub entity carrying only Id as the delete key instead of loading the row
                // first.
                _repository.Delete(new OrderDebtsEntity() { Id = id });
                baseDto.IsSuccess = _repository.SaveChanges() > 0;
            }
            catch (Exception ex)
            {
                var message = "删除c_order_debts出错";
                LogHelper.Instance.LogError(message, ex);
                baseDto.IsSuccess = false;
                baseDto.Message = message;
            }
            return baseDto;
        }
         
        /// <summary>
        /// 批量删除c_order_debt
        /// </summary>
        public BaseDto<int> DeleteOrderDebtsAll()
        {
            BaseDto<int> baseDto = new BaseDto<int>();
            try
            {
                // The predicate matches every row with a positive Id.
                _repository.Delete(b => b.Id > 0);
                // Result carries the row count SaveChanges reports.
                baseDto.Result = _repository.SaveChanges();
                // Unlike the single-row methods, success does not depend on the count: an empty
                // table gives Result 0 and IsSuccess true.
                baseDto.IsSuccess = true;
            }
            catch (Exception ex)
            {
                var message = "删除c_order_debts出错";
                LogHelper.Instance.LogError(message, ex);
                baseDto.IsSuccess = false;
                baseDto.Message = message;
            }
            return baseDto;
        }
    }
}
