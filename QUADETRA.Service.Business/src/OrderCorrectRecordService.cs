/*
 * Provides paged listing plus update, insert and delete of OrderCorrectRecordEntity rows, trading
 * OrderCorrectRecordDto objects with callers in a BaseDto envelope. The constructor registers the
 * two AutoMapper maps and fetches the repository. Every method relies on both: queries map
 * entities out and writes map DTOs in. Writes then call SaveChanges once, and its count decides
 * IsSuccess. All four methods catch every exception, log it, and return IsSuccess false with a
 * fixed Message instead of throwing.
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
    /// c_order_correct_recordService业务类
	/// </summary>
    public class OrderCorrectRecordService
    {
        /// <summary>
        /// One repository per service instance, taken in the constructor and used by all four
        /// methods.
        /// </summary>
        private IRepository<OrderCorrectRecordEntity> _repository;
        /// <summary>
        /// These registrations land in AutoMapper's static Mapper, which is shared by the whole
        /// process, and are repeated for each instance. Every Mapper.Map call below needs them in
        /// place first.
        /// </summary>
        public OrderCorrectRecordService()
        {
            //初始化automapper
            Mapper.CreateMap<OrderCorrectRecordEntity, OrderCorrectRecordDto>();
            Mapper.CreateMap<OrderCorrectRecordDto, OrderCorrectRecordEntity>();

            _repository = RepositoryFactory<OrderCorrectRecordEntity>.GetRepository();
        }

        /// <summary>
        /// 查询所有的c_order_correct_record，有分页
        /// </summary>
        /// <param name="ordercorrectrecordCondDto">查询条件</param>
        /// <returns></returns>
        public BaseDto<PageDto<OrderCorrectRecordDto>> QueryOrderCorrectRecord(OrderCorrectRecordCondDto ordercorrectrecordCondDto)
        {
            BaseDto<PageDto<OrderCorrectRecordDto>> baseDto = new BaseDto<PageDto<OrderCorrectRecordDto>>();
            try
            {
                // A null condition returns the untouched BaseDto. There is no query, no log entry
                // and no Message.
                if (ordercorrectrecordCondDto != null)
                {
                    IQueryable<OrderCorrectRecordEntity> ordercorrectrecordEntityIqueryable = _repository.Query();
                    // Paging counts from 1 and depends on the Id ordering for a stable sequence.
                    // For example, an empty table with PageSize 10 yields PageCount 0, TotalItem 0
                    // and no items. A page index or size below 1 throws into the catch below.
                    IPagedList<OrderCorrectRecordEntity> ordercorrectrecordEntityList = ordercorrectrecordEntityIqueryable.OrderBy(o => o.Id).ToPagedList(ordercorrectrecordCondDto.CurrentPageIndex, ordercorrectrecordCondDto.PageSize);
                    // The flag is set before mapping. A mapping failure resets it in the catch,
                    // and Result then stays unset.
                    baseDto.IsSuccess = true;
                    PageDto<OrderCorrectRecordDto> pageDto = new PageDto<OrderCorrectRecordDto>
                    {
                        ToalPage = ordercorrectrecordEntityList.PageCount,
                        CurrentPageIndex = ordercorrectrecordEntityList.PageNumber,
                        PageSize = ordercorrectrecordEntityList.PageSize,
                        TotalItem = ordercorrectrecordEntityList.TotalItemCount,
                        Items = new List<OrderCorrectRecordDto>()
                    };
                    // The materialised page is mapped entity by entity into Items, keeping the Id
                    // order.
                    ordercorrectrecordEntityList.ToList().ForEach(c =>
                    {
                        pageDto.Items.Add(Mapper.Map<OrderCorrectRecordDto>(c));
                    });
                    baseDto.Result = pageDto;
                }
            }
            catch (Exception ex)
            {
                string strLog = "查询c_order_correct_record列表出错";
                LogHelper.Instance.LogError(strLog, ex);
                baseDto.IsSuccess = false;
                baseDto.Message = strLog;
            }
            return baseDto;
        }

        /// <summary>
        /// 更新c_order_correct_record数据
        /// </summary>
        /// <param name="ordercorrectrecordDto">更新对象</param>
        /// <returns></returns>
        public BaseDto<int> UpdateOrderCorrectRecord(OrderCorrectRecordDto ordercorrectrecordDto)
        {
            BaseDto<int> resultDto = new BaseDto<int>();
            try
            {
                // The mapped entity is passed with false as the second argument. Success rests on
                // the count SaveChanges returns.
                _repository.Update(Mapper.Map<OrderCorrectRecordEntity>(ordercorrectrecordDto), false);
                resultDto.IsSuccess = _repository.SaveChanges() > 0;
            }
            catch (Exception ex)
            {
                string strLog = "更新c_order_correct_record出错";
                LogHelper.Instance.LogError(strLog, ex);
                resultDto.IsSuccess = false;
                resultDto.Message = strLog;
            }
            return resultDto;
        }

        /// <summary>
        /// 添加c_order_correct_record
        /// </summary>
        /// <param name="ordercorrectrecordDto"></param>
        /// <returns></returns>
        public BaseDto<int> InsertOrderCorrectRecord(OrderCorrectRecordDto ordercorrectrecordDto)
        {
            BaseDto<int> resultDto = new BaseDto<int>();
            try
            {
                _repository.Insert(Mapper.Map<OrderCorrectRecordEntity>(ordercorrectrecordDto));
                // SaveChanges must report at least one affected row for IsSuccess to be true. Zero
                // rows gives false with no Message, and Result is never set.
                resultDto.IsSuccess = _repository.SaveChanges() > 0;
            }
            catch (Exception ex)
            {
                string strLog = "添加c_order_correct_record出错";
                LogHelper.Instance.LogError(strLog, ex);
                resultDto.IsSuccess = false;
                resultDto.Message = strLog;
            }
            return resultDto;
        }

        /// <summary>
        /// 删除c_order_correct_record
        /// </summary>
        /// <param name="id"></param>
        /// <returns></returns>
        public BaseDto<int> DeleteOrderCorrectRecord(int id)
        {
            BaseDto<int> resultDto = new BaseDto<int>();
            try
            {
                // Delete receives an entity whose only assigned property is Id; the rest keep
                // default values.
                _repository.Delete(new OrderCorrectRecordEntity { Id = id });
                resultDto.IsSuccess = _repository.SaveChanges() > 0;
            }
            catch (Exception ex)
            {
                string strLog = "删除c_order_correct_record出错";
                // The caller gets only this generic message in Message; the exception detail goes
                // to the log through LogHelper.
                LogHelper.Instance.LogError(strLog, ex);
                resultDto.IsSuccess = false;
                resultDto.Message = strLog;
            }
            return resultDto;
        }
    }
}
