/*
 * Gives callers paged reading plus insert, update and delete of debug API report records, wrapping
 * every outcome in a BaseDto instead of letting exceptions escape. The constructor registers
 * AutoMapper maps in both directions and obtains a repository from RepositoryFactory, and all four
 * methods work through that one field. Reads go from the repository to an ordered page and then to
 * mapped DTOs. Writes map a DTO to an entity, hand it to the repository and commit with
 * SaveChanges. Any exception is logged and reported as IsSuccess false with a fixed message.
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
    public class DebugApiReportService
    {
        /// <summary>
        /// Assigned once in the constructor and shared by all four methods, so every call goes
        /// through the repository the factory returned.
        /// </summary>
        private IRepository<DebugApiReportEntity> _repository;
        public DebugApiReportService()
        {
            // Both directions are needed: the query maps entity to DTO, while update and insert
            // map DTO to entity, and the Map calls below depend on these registrations.
            Mapper.CreateMap<DebugApiReportEntity, DebugApiReportDto>();
            Mapper.CreateMap<DebugApiReportDto, DebugApiReportEntity>();
            this._repository = RepositoryFactory<DebugApiReportEntity>.GetRepository();
        }

        public BaseDto<PageDto<DebugApiReportDto>> QueryDebugApiReport(DebugApiReportCondDto debugapireportCondDto)
        {
            BaseDto<PageDto<DebugApiReportDto>> baseDto = new BaseDto<PageDto<DebugApiReportDto>>();
            try
            {
                // A null condition object skips the query entirely, so the returned BaseDto has
                // neither IsSuccess nor Result set by this method.
                if (null != debugapireportCondDto)
                {
                    var result = _repository.Query();
                    // Ordering by Id keeps the row sequence fixed, so consecutive pages neither
                    // repeat nor skip rows. PagedList expects a one-based page number and throws
                    // when the page number or size is below one, which lands in the catch. With 23
                    // rows and PageSize 10, PageCount is 3 and page 3 holds 3 items.
                    var pageResult = result.OrderBy(o => o.Id).ToPagedList(debugapireportCondDto.CurrentPageIndex, debugapireportCondDto.PageSize);
                    baseDto.IsSuccess = true;
                    PageDto<DebugApiReportDto> pageDto = new PageDto<DebugApiReportDto>()
                    {
                        ToalPage = pageResult.PageCount,
                        CurrentPageIndex = pageResult.PageNumber,
                        PageSize = pageResult.PageSize,
                        TotalItem = pageResult.TotalItemCount,
                        Items = new List<DebugApiReportDto>()
                    };
                    // Each entity on the current page is mapped on its own, so Items holds at most
                    // PageSize entries and is empty for a page past the end.
                    pageResult.ToList().ForEach(c => pageDto.Items.Add(Mapper.Map<DebugApiReportDto>(c)));
                    baseDto.Result = pageDto;
                }
            }
            catch (Exception ex)
            {
                // The caller receives only this fixed text naming the table, while the exception
                // details go to the log alone.
                string message = "查询debug_api_report列表出错";
                LogHelper.Instance.LogError(message, ex);
                baseDto.IsSuccess = false;
                baseDto.Message = message;
            }
            return baseDto;
        }

        public BaseDto<int> UpdateDebugApiReport(DebugApiReportDto debugapireportDto)
        {
            BaseDto<int> baseDto = new BaseDto<int>();
            try
            {
                _repository.Update(Mapper.Map<DebugApiReportEntity>(debugapireportDto));
                // Success means at least one row was written, so zero affected rows gives
                // IsSuccess false with no Message.
                baseDto.IsSuccess = _repository.SaveChanges() > 0;
            }
            catch (Exception ex)
            {
                string message = "更新debug_api_report出错";
                LogHelper.Instance.LogError(message, ex);
                baseDto.IsSuccess = false;
                baseDto.Message = message;
            }
            return baseDto;
        }

        public BaseDto<int> InsertDebugApiReport(DebugApiReportDto debugapireportDto)
        {
            BaseDto<int> baseDto = new BaseDto<int>();
            try
            {
                _repository.Insert(Mapper.Map<DebugApiReportEntity>(debugapireportDto));
                baseDto.IsSuccess = _repository.SaveChanges() > 0;
            }
            catch (Exception ex)
            {
                string message = "添加debug_api_report出错";
                LogHelper.Instance.LogError(message, ex);
                baseDto.IsSuccess = false;
                baseDto.Message = message;
            }
            return baseDto;
        }

        public BaseDto<int> DeleteDebugApiReport(int id)
        {
            BaseDto<int> baseDto = new BaseDto<int>();
            try
            {
                // The entity is built with only Id set rather than loaded first, so no read
                // happens before the delete.
                _repository.Delete(new DebugApiReportEntity
                {
                    Id = id
                });
                baseDto.IsSuccess = _repository.SaveChanges() > 0;
            }
            catch (Exception ex)
            {
                string message = "删除debug_api_report出错";
                LogHelper.Instance.LogError(message, ex);
                baseDto.IsSuccess = false;
                baseDto.Message = message;
            }
            return baseDto;
        }
    }
}
