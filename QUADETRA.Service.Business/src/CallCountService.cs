/*
 * Pages, updates, inserts and deletes CallCountEntity rows on behalf of callers that deal in
 * CallCountDto. Construction registers the two AutoMapper maps and fetches a repository that all
 * methods share. Reads map each entity on the requested page to a DTO; writes map the DTO to an
 * entity, hand it to the repository and commit with SaveChanges. Failures never escape: each
 * method logs the exception and returns a BaseDto with IsSuccess false and a fixed message.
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
    public class CallCountService
    {
        /// <summary>
        /// Assigned in the constructor; shared by every query and write in this class.
        /// </summary>
        private IRepository<LorveZo.Service.Core.Entity.CallCountEntity> _repository = null;

        public CallCountService()
        {
            // Registered on the static Mapper on every construction; the Map calls in all four
            // methods rely on these two maps.
            Mapper.CreateMap<LorveZo.Service.Core.Entity.CallCountEntity, LorveZo.Service.Core.Dto.CallCountDto>();
            Mapper.CreateMap<LorveZo.Service.Core.Dto.CallCountDto, LorveZo.Service.Core.Entity.CallCountEntity>();

            // Passing null leaves the choice of context to the repository factory.
            this._repository = RepositoryFactory<LorveZo.Service.Core.Entity.CallCountEntity>.GetRepository(null);
        }

        public BaseDto<PageDto<CallCountDto>> QueryCallCount(CallCountCondDto callcountCondDto)
        {
            var result = new BaseDto<PageDto<CallCountDto>>();

            try
            {
                // A null condition skips the query entirely, leaving Result unset and IsSuccess as
                // BaseDto initialises it.
                if (callcountCondDto != null)
                {
                    var query = _repository.Query();

                    // Ordering by Id keeps rows on the same page between calls. The page index is
                    // 1-based; an index or size under 1 makes ToPagedList throw, which the catch
                    // turns into a failure. Example: 23 rows with PageSize 10 give PageCount 3,
                    // and page 3 holds 3 items.
                    IPagedList<LorveZo.Service.Core.Entity.CallCountEntity> list = query.OrderBy(o => o.Id).ToPagedList(callcountCondDto.CurrentPageIndex, callcountCondDto.PageSize);

                    result.IsSuccess = true;

                    var pageResult = new PageDto<CallCountDto>
                    {
                        ToalPage = list.PageCount,
                        CurrentPageIndex = list.PageNumber,
                        PageSize = list.PageSize,
                        TotalItem = list.TotalItemCount,
                        Items = new List<CallCountDto>()
                    };

                    // Materialises the page, then maps each entity to a DTO in order.
                    list.ToList().ForEach(c => pageResult.Items.Add(Mapper.Map<CallCountDto>(c)));
                    result.Result = pageResult;
                }

            }
            catch (Exception ex)
            {
                // Only this fixed text (error querying the c_call_count list) reaches the caller;
                // the exception itself is only logged.
                string msg = "查询c_call_count列表出错";
                LogHelper.Instance.LogError(msg, ex);

                result.IsSuccess = false;
                result.Message = msg;
            }

            return result;
        }

        public BaseDto<int> UpdateCallCount(CallCountDto callcountDto)
        {
            var result = new BaseDto<int>();

            try
            {
                // The entity sent to Update is built from the DTO, not loaded from the store.
                _repository.Update(Mapper.Map<CallCountDto, LorveZo.Service.Core.Entity.CallCountEntity>(callcountDto), false);
                // IsSuccess is true only when SaveChanges affected one or more rows.
                result.IsSuccess = _repository.SaveChanges() > 0;

            }
            catch (Exception ex)
            {
                string msg = "更新c_call_count出错";
                LogHelper.Instance.LogError(msg, ex);
                result.IsSuccess = false;
                result.Message = msg;
            }

            return result;
        }

        public BaseDto<int> InsertCallCount(CallCountDto callcountDto)
        {
            var result = new BaseDto<int>();

            try
            {
                _repository.Insert(Mapper.Map<CallCountDto, LorveZo.Service.Core.Entity.CallCountEntity>(callcountDto));
                // A save that affects no rows reports false but leaves Message empty.
                result.IsSuccess = _repository.SaveChanges() > 0;
            }
            catch (Exception ex)
            {
                string msg = "添加c_call_count出错";
                LogHelper.Instance.LogError(msg, ex);

                result.IsSuccess = false;
                result.Message = msg;
            }

            return result;
        }

        public BaseDto<int> DeleteCallCount(int id)
        {
            var result = new BaseDto<int>();
            try
            {
                // Only the key is filled in on this entity; the row is not loaded before Delete.
                _repository.Delete(new LorveZo.Service.Core.Entity.CallCountEntity { Id = id });
                result.IsSuccess = _repository.SaveChanges() > 0;
            }
            catch (Exception ex)
            {
                string msg = "删除c_call_count出错";
                LogHelper.Instance.LogError(msg, ex);

                result.IsSuccess = false;
                result.Message = msg;
            }

            return result;
        }
    }
}
