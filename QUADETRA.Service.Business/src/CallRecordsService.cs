/*
 * Lists a page of CallRecordsEntity rows and updates, inserts or deletes single rows, exchanging
 * data with callers as CallRecordsDto. The constructor must run first: it registers the AutoMapper
 * maps both ways and gets the repository every method uses. Queries order by Id, page the result
 * and map each entity to a DTO; writes map the DTO back to an entity, pass it to the repository
 * and then call SaveChanges. Each method catches all exceptions, logs them with a fixed message,
 * and returns a BaseDto describing success or failure.
 */
using AutoMapper;
using LorveZo.Service.Core.Condto;
using LorveZo.Service.Core.Dto;
using LorveZo.Service.Core.Entity;
using LorveZo.Service.Core;
using LorveZo.Service.Repository;
using System.Collections.Generic;
using System.Linq;
using System;
using PagedList;

namespace LorveZo.Service.Business
{
    public class CallRecordsService
    {
        /// <summary>
        /// Created once by the constructor and reused by all methods of the instance.
        /// </summary>
        private IRepository<LorveZo.Service.Core.Entity.CallRecordsEntity> _repository = null;

        public CallRecordsService()
        {
            // The static Mapper gets these maps again on every construction; mapping in either
            // direction below fails without them.
            Mapper.CreateMap<LorveZo.Service.Core.Entity.CallRecordsEntity, LorveZo.Service.Core.Dto.CallRecordsDto>();
            Mapper.CreateMap<LorveZo.Service.Core.Dto.CallRecordsDto, LorveZo.Service.Core.Entity.CallRecordsEntity>();

            // Null is passed instead of a context, so the factory picks the context.
            this._repository = RepositoryFactory<LorveZo.Service.Core.Entity.CallRecordsEntity>.GetRepository(null);
        }

        public BaseDto<PageDto<CallRecordsDto>> QueryCallRecords(CallRecordsCondDto callrecordsCondDto)
        {
            var result = new BaseDto<PageDto<CallRecordsDto>>();

            try
            {
                // When the condition is null, no query runs and the returned BaseDto carries no
                // Result.
                if (callrecordsCondDto != null)
                {
                    var query = _repository.Query();

                    // The Id ordering fixes which rows fall on which page. CurrentPageIndex counts
                    // from 1; a page index or size below 1 makes ToPagedList throw into the catch.
                    // Example: 100 rows at PageSize 20 give PageCount 5; page 2 holds rows 21 to
                    // 40 by Id order.
                    IPagedList<LorveZo.Service.Core.Entity.CallRecordsEntity> list = query.OrderBy(o => o.Id).ToPagedList(callrecordsCondDto.CurrentPageIndex, callrecordsCondDto.PageSize);

                    result.IsSuccess = true;

                    var pageResult = new PageDto<CallRecordsDto>
                    {
                        ToalPage = list.PageCount,
                        CurrentPageIndex = list.PageNumber,
                        PageSize = list.PageSize,
                        TotalItem = list.TotalItemCount,
                        Items = new List<CallRecordsDto>()
                    };

                    // Copies the page into a list and maps every entity through the entity-to-DTO
                    // map.
                    list.ToList().ForEach(c => pageResult.Items.Add(Mapper.Map<CallRecordsDto>(c)));
                    result.Result = pageResult;
                }

            }
            catch (Exception ex)
            {
                // The returned message is only this fixed text (error querying the c_call_records
                // list); the exception goes to the log.
                string msg = "查询c_call_records列表出错";
                LogHelper.Instance.LogError(msg, ex);

                result.IsSuccess = false;
                result.Message = msg;
            }

            return result;
        }

        public BaseDto<int> UpdateCallRecords(CallRecordsDto callrecordsDto)
        {
            var result = new BaseDto<int>();

            try
            {
                // The DTO is mapped into a fresh entity rather than onto a row read from the
                // store.
                _repository.Update(Mapper.Map<CallRecordsDto, LorveZo.Service.Core.Entity.CallRecordsEntity>(callrecordsDto), false);
                // A SaveChanges count of zero gives IsSuccess false without any message.
                result.IsSuccess = _repository.SaveChanges() > 0;

            }
            catch (Exception ex)
            {
                string msg = "更新c_call_records出错";
                LogHelper.Instance.LogError(msg, ex);
                result.IsSuccess = false;
                result.Message = msg;
            }

            return result;
        }

        public BaseDto<int> InsertCallRecords(CallRecordsDto callrecordsDto)
        {
            var result = new BaseDto<int>();

            try
            {
                // Insert receives a new entity mapped from the DTO.
                _repository.Insert(Mapper.Map<CallRecordsDto, LorveZo.Service.Core.Entity.CallRecordsEntity>(callrecordsDto));
                result.IsSuccess = _repository.SaveChanges() > 0;
            }
            catch (Exception ex)
            {
                string msg = "添加c_call_records出错";
                LogHelper.Instance.LogError(msg, ex);

                result.IsSuccess = false;
                result.Message = msg;
            }

            return result;
        }

        public BaseDto<int> DeleteCallRecords(int id)
        {
            var result = new BaseDto<int>();
            try
            {
                // An entity holding just the Id is handed to Delete, so nothing is read
                // beforehand.
                _repository.Delete(new LorveZo.Service.Core.Entity.CallRecordsEntity { Id = id });
                result.IsSuccess = _repository.SaveChanges() > 0;
            }
            catch (Exception ex)
            {
                string msg = "删除c_call_records出错";
                LogHelper.Instance.LogError(msg, ex);

                result.IsSuccess = false;
                result.Message = msg;
            }

            return result;
        }
    }
}
