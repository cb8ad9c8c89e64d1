/*
 * Wraps paged reads, inserts, updates and deletes of RequestTasksEntity rows in methods that
 * return a BaseDto instead of throwing. The constructor registers AutoMapper maps in both
 * directions and takes a repository from RepositoryFactory. Each method converts between
 * RequestTasksDto and the entity with those maps and works through that repository. Every
 * exception is logged and turned into IsSuccess false with a fixed message.
 */
using LorveZo.Service.Core;
using LorveZo.Service.Core.Condto;
using LorveZo.Service.Core.Dto;
using LorveZo.Service.Core.Entity;
using LorveZo.Service.Repository;
using AutoMapper;
using PagedList;
using System;
using System.Collections.Generic;
using System.Linq;

namespace LorveZo.Service.Business
{
    public class RequestTasksService
    {
        private IRepository<RequestTasksEntity> _repository;
        public RequestTasksService()
        {
            // Mapper.CreateMap is AutoMapper's static configuration, so these maps are registered
            // again each time a service is constructed; they must exist before any Map call below.
            Mapper.CreateMap<RequestTasksEntity, RequestTasksDto>();
            Mapper.CreateMap<RequestTasksDto, RequestTasksEntity>();
            _repository = RepositoryFactory<RequestTasksEntity>.GetRepository();
        }

        public BaseDto<PageDto<RequestTasksDto>> QueryRequestTasks(RequestTasksCondDto requesttasksCondDto)
        {
            var dto = new BaseDto<PageDto<RequestTasksDto>>();
            try
            {
                // With a null condition nothing is queried: IsSuccess is never set to true and
                // Result stays unset.
                if (requesttasksCondDto != null)
                {
                    var query = _repository.Query();
                    // Ordering by Id gives the pages a stable sequence. PagedList page numbers
                    // start at 1, so with 45 rows and PageSize 10, page 2 holds rows 11 to 20 and
                    // PageCount is 5. An index or size below 1 makes ToPagedList throw, which
                    // lands in the catch.
                    var list = query.OrderBy(o => o.Id).ToPagedList(requesttasksCondDto.CurrentPageIndex, requesttasksCondDto.PageSize);
                    dto.IsSuccess = true;
                    var result = new PageDto<RequestTasksDto>
                    {
                        ToalPage = list.PageCount,
                        CurrentPageIndex = list.PageNumber,
                        PageSize = list.PageSize,
                        TotalItem = list.TotalItemCount,
                        Items = new List<RequestTasksDto>()
                    };
                    list.ToList().ForEach(c => result.Items.Add(Mapper.Map<RequestTasksDto>(c)));
                    dto.Result = result;
                }
            }
            catch (Exception ex)
            {
                string errorMsg = "查询request_tasks列表出错";
                LogHelper.Instance.LogError(errorMsg, ex);
                dto.IsSuccess = false;
                dto.Message = errorMsg;
            }
            return dto;
        }

        /// <summary>
        /// 修改request_tasks
        /// </summary>
        /// <param name="requesttasksDto"></param>
        /// <returns></returns>
        public BaseDto<int> UpdateRequestTasks(RequestTasksDto requesttasksDto)
        {
            var dto = new BaseDto<int>();
            try
            {
                _repository.Update(Mapper.Map<RequestTasksEntity>(requesttasksDto), false);
                // Success means SaveChanges changed at least one row. A save that changes none
                // gives IsSuccess false with Message unset, and Result is never filled.
                dto.IsSuccess = _repository.SaveChanges() > 0;
            }
            catch (Exception ex)
            {
                string errorMsg = "更新request_tasks出错";
                LogHelper.Instance.LogError(errorMsg, ex);
                dto.IsSuccess = false;
                dto.Message = errorMsg;
            }
            return dto;
        }

        /// <summary>
        /// 添加request_tasks
        /// </summary>
        /// <param name="requesttasksDto"></param>
        /// <returns></returns>
        public BaseDto<int> InsertRequestTasks(RequestTasksDto requesttasksDto)
        {
            var dto = new BaseDto<int>();
            try
            {
                _repository.Insert(Mapper.Map<RequestTasksEntity>(requesttasksDto));
                dto.IsSuccess = _repository.SaveChanges()>0;
            }
            catch (Exception ex)
            {
                string errorMsg = "添加request_tasks出错";
                LogHelper.Instance.LogError(errorMsg, ex);
                dto.IsSuccess = false;
                dto.Message = errorMsg;
            }
            return dto;
        }

        /// <summary>
        /// 删除request_tasks
        /// </summary>
        /// <param name="id"></param>
        /// <returns></returns>
        public BaseDto<int> DeleteRequestTasks(int id)
        {
            var dto = new BaseDto<int>();
            try
            {
                // Delete receives a new entity holding only the Id, so no row is loaded first.
                _repository.Delete(new RequestTasksEntity() { Id = id });
                dto.IsSuccess = _repository.SaveChanges() > 0;
            }
            catch (Exception ex)
            {
                string errorMsg = "删除request_tasks出错";
                LogHelper.Instance.LogError(errorMsg, ex);
                dto.IsSuccess = false;
                dto.Message = errorMsg;
            }
            return dto;
        }
    }
}
