/*
 * Wraps a repository of log entities in paged query, update, insert and delete calls, each
 * returning a BaseDto with a success flag and, for the query, the mapped page. The constructor
 * registers AutoMapper maps in both directions, which every conversion between LogEntity and
 * LogDto below needs. Each method catches any exception, logs it through LogHelper and reports
 * failure with a fixed message instead of rethrowing.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Data.Entity;
using LorveZo.Service.Core;
using LorveZo.Service.Core.Dto;
using LorveZo.Service.Core.Entity;
using LorveZo.Service.Core.Condto;
using LorveZo.Service.Repository;
using AutoMapper;
using PagedList;
using System.Linq.Expressions;

namespace LorveZo.Service.Business
{
    public class LogService : BaseService<LogEntity>
    {
        /// <summary>
        /// The optional context goes to BaseService unchanged, and the methods below work only
        /// through the base's Repository.
        /// </summary>
        public LogService(DbContext dbContext = null)
            : base(dbContext)
        {
            Mapper.CreateMap<LogEntity, LogDto>();
            Mapper.CreateMap<LogDto, LogEntity>();
        }
        
        public BaseDto<PageDto<LogDto>> QueryLog(LogCondDto logCondDto)
        {
            var baseDto = new BaseDto<PageDto<LogDto>>();
            try
            {
                // A null condition skips the query: IsSuccess is never set and Result is left
                // unassigned.
                if (logCondDto != null)
                {
                    var condition = Repository.Query();
                    // LINQ to Entities needs an ordering before the Skip that paging performs, so
                    // rows are ordered by Id. With 45 rows, page index 3 and size 20, the page
                    // holds rows 41 to 45 and PageCount is 3. A page index or size below 1 makes
                    // PagedList throw, which lands in the catch.
                    var queryList = condition.OrderBy(o => o.Id).ToPagedList(logCondDto.CurrentPageIndex, logCondDto.PageSize);
                    baseDto.IsSuccess = true;

                    var pageDto = new PageDto<LogDto>
                    {
                        ToalPage = queryList.PageCount,
                        CurrentPageIndex = queryList.PageNumber,
                        PageSize = queryList.PageSize,
                        TotalItem = queryList.TotalItemCount,
                        Items = new List<LogDto>()
                    };
                    queryList.ToList().ForEach(c => pageDto.Items.Add(Mapper.Map<LogDto>(c)));
                    baseDto.Result = pageDto;
                }
            }
            catch (Exception ex)
            {
                var errorInfo = "查询c_log列表出错";
                LogHelper.Instance.LogError(errorInfo, ex);
                baseDto.IsSuccess = false;
                baseDto.Message = errorInfo;
            }
            return baseDto;
        }
        
        public BaseDto<int> UpdateLog(LogDto logDto)
        {
            var baseDto = new BaseDto<int>();
            try
            {
                
                Repository.Update(Mapper.Map<LogEntity>(logDto));
                baseDto.IsSuccess=Repository.SaveChanges() > 0;
            }
            catch(Exception ex)
            {
                var errorInfo = "更新c_log出错";
                LogHelper.Instance.LogError(errorInfo, ex);
                baseDto.IsSuccess = false;
                baseDto.Message = errorInfo;   
            }
            return baseDto;
        }  

        public BaseDto<int> InsertLog(LogDto logDto, bool isSave = false)
        {
            var baseDto = new BaseDto<int>();
            try
            {
                Repository.Insert(Mapper.Map<LogEntity>(logDto));
                baseDto.IsSuccess = true;
                // Without isSave the entity is only handed to the repository and IsSuccess is
                // already true, though nothing has been written; a later SaveChanges must persist
                // it.
                if (isSave)
                {
                    baseDto.IsSuccess = Repository.SaveChanges() > 0;
                }
            }
            catch (Exception ex)
            {
                var errorInfo = "添加c_log出错";
                LogHelper.Instance.LogError(errorInfo, ex);
                baseDto.IsSuccess = false;
                baseDto.Message = errorInfo;
            }
            return baseDto;
        }  

        public BaseDto<int> DeleteLog(int id)
        {
            var baseDto = new BaseDto<int>();
            try
            {
                
                // The entity passed to Delete carries only the Id, so no row is loaded first; if
                // SaveChanges affects no row the result is false.
                Repository.Delete(new LogEntity { Id = id });
                baseDto.IsSuccess = Repository.SaveChanges() > 0;
            }
            catch(Exception ex)
            {
                var errorInfo = "删除c_log出错";
                LogHelper.Instance.LogError(errorInfo, ex);
                baseDto.IsSuccess = false;
                baseDto.Message = errorInfo;   
            }
            return baseDto;
        }
    }
}
