/*
 * Serves employee records through paged listing, insert, update and delete, plus an unpaged list
 * of employees that are not marked deleted. Unlike services that fetch their own repository, this
 * one derives from BaseService and uses the inherited Repository, optionally built on a DbContext
 * the caller supplies. The BaseDto methods map between EmployeeEntity and EmployeeDto with
 * AutoMapper and commit writes with SaveChanges, logging failures through LogHelper. GetEmployees
 * reads the context's set directly and reports failure by returning null, logging through a
 * separate system log manager.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using LorveZo.Service.Core;
using LorveZo.Service.Core.Condto;
using LorveZo.Service.Core.Dto;
using LorveZo.Service.Core.Entity;
using LorveZo.Service.Repository;
using AutoMapper;
using PagedList;

namespace LorveZo.Service.Business
{
    public class EmployeeService : BaseService<EmployeeEntity>
    {
        /// <summary>
        /// The optional DbContext is handed to BaseService, so several services can share one
        /// context. With the default null, how a context is obtained is left to BaseService.
        /// </summary>
        public EmployeeService(System.Data.Entity.DbContext dbContext = null)
            : base(dbContext)
        {
            // Both directions must be registered before the Map calls below, entity to DTO for
            // queries and DTO to entity for writes.
            Mapper.CreateMap<EmployeeEntity, EmployeeDto>();
            Mapper.CreateMap<EmployeeDto, EmployeeEntity>();
        }

        public BaseDto<PageDto<EmployeeDto>> QueryEmployee(EmployeeCondDto employeeCondDto)
        {
            BaseDto<PageDto<EmployeeDto>> baseDto = new BaseDto<PageDto<EmployeeDto>>();
            try
            {
                // A null condition returns the BaseDto without this method setting IsSuccess or
                // Result.
                if (null != employeeCondDto)
                {
                    var result = this.Repository.Query();
                    // Ordering by Id fixes the sequence that paging relies on. With a one-based
                    // index of 3 and PageSize 10, rows 21 to 30 are returned. Values below one
                    // make PagedList throw, and the catch handles it.
                    var pageResult = result.OrderBy(o => o.Id).ToPagedList(employeeCondDto.CurrentPageIndex, employeeCondDto.PageSize);
                    baseDto.IsSuccess = true;
                    PageDto<EmployeeDto> pageDto = new PageDto<EmployeeDto>()
                    {
                        ToalPage = pageResult.PageCount,
                        CurrentPageIndex = pageResult.PageNumber,
                        PageSize = pageResult.PageSize,
                        TotalItem = pageResult.TotalItemCount,
                        Items = new List<EmployeeDto>()
                    };
                    pageResult.ToList().ForEach(c => pageDto.Items.Add(Mapper.Map<EmployeeDto>(c)));
                    baseDto.Result = pageDto;
                }
            }
            catch (Exception ex)
            {
                string message = "查询employee列表出错";
                LogHelper.Instance.LogError(message, ex);
                baseDto.IsSuccess = false;
                baseDto.Message = message;
            }
            return baseDto;
        }

        public BaseDto<int> UpdateEmployee(EmployeeDto employeeDto)
        {
            BaseDto<int> baseDto = new BaseDto<int>();
            try
            {
                this.Repository.Update(Mapper.Map<EmployeeEntity>(employeeDto));
                // Success requires SaveChanges to report at least one affected row, and zero gives
                // IsSuccess false without a Message.
                baseDto.IsSuccess = this.Repository.SaveChanges() > 0;
            }
            catch (Exception ex)
            {
                string message = "更新employee出错";
                LogHelper.Instance.LogError(message, ex);
                baseDto.IsSuccess = false;
                baseDto.Message = message;
            }
            return baseDto;
        }

        public BaseDto<int> InsertEmployee(EmployeeDto employeeDto)
        {
            BaseDto<int> baseDto = new BaseDto<int>();
            try
            {
                this.Repository.Insert(Mapper.Map<EmployeeEntity>(employeeDto));
                baseDto.IsSuccess = this.Repository.SaveChanges() > 0;
            }
            catch (Exception ex)
            {
                string message = "添加employee出错";
                LogHelper.Instance.LogError(message, ex);
                baseDto.IsSuccess = false;
                baseDto.Message = message;
            }
            return baseDto;
        }

        public BaseDto<int> DeleteEmployee(string id)
        {
            BaseDto<int> baseDto = new BaseDto<int>();
            try
            {
                // Employee keys are strings, and the entity carries only that key, so no row is
                // loaded before the delete.
                this.Repository.Delete(new EmployeeEntity
                {
                    Id = id
                });
                baseDto.IsSuccess = this.Repository.SaveChanges() > 0;
            }
            catch (Exception ex)
            {
                string message = "删除employee出错";
                LogHelper.Instance.LogError(message, ex);
                baseDto.IsSuccess = false;
                baseDto.Message = message;
            }
            return baseDto;
        }

        /// <summary>
        /// 获取员工列表
        /// </summary>
        /// <returns></returns>
        public List<EmployeeDto> GetEmployees()
        {
            // Unlike the BaseDto methods, this returns the list directly and uses null to signal
            // an error, so callers must tell null apart from an empty list meaning no employees.
            List<EmployeeDto> listClass = null;
            try
            {
                // AsNoTracking skips change tracking because the rows are only projected into
                // DTOs. Only rows with Is_delete equal to 0 pass, and only Id, Name and Worker_num
                // are filled, leaving other DTO fields at their defaults. The query is deferred,
                // so database errors appear at ToList inside the try.
                var tmpData = this.Repository.GetDbContext().Set<EmployeeEntity>().AsNoTracking()
                    .Where(it => it.Is_delete == 0 )
                    .Select(o => new EmployeeDto()
                    {
                        Id = o.Id,
                        Name=o.Name,
                        Worker_num = o.Worker_num
                    });
                // Executing here loads every non-deleted employee in one list, with no paging.
                listClass = tmpData != null ? tmpData.ToList() : new List<EmployeeDto>();
            }
            catch (Exception ex)
            {
                // The method name is passed as context so the log entry shows where the failure
                // happened.
                LorveZo.Tool.TraceManager.SysLogsManager.Instance.AddLogs(ex, "GetEmployees()");
                listClass = null;
            }
            return listClass;
        }
    }
}
