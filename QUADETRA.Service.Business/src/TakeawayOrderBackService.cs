/*
 * Manages takeaway order-back records through paged queries and single-record update, insert and
 * delete, mapping between entity and DTO forms with AutoMapper. Its constructor registers the maps
 * and fetches the repository from RepositoryFactory, and the four methods share that field. Writes
 * follow one pattern: map or build an entity, stage it on the repository, then commit with
 * SaveChanges and treat a positive row count as success. Any exception is logged and turned into a
 * failed BaseDto.
 */
using System;
using System.Collections.Generic;
using System.Data.Entity;
using System.Linq;
using System.Linq.Expressions;
using LorveZo.Service.Repository;
using LorveZo.Service.Core;
using LorveZo.Service.Core.Entity;
using LorveZo.Service.Core.Dto;
using LorveZo.Service.Core.Condto;
using PagedList;
using AutoMapper;

namespace LorveZo.Service.Business
{
    public class TakeawayOrderBackService
    {
        /// <summary>
        /// Set only in the constructor; every method reads and writes through it.
        /// </summary>
        private IRepository<TakeawayOrderBackEntity> _repository;

        public TakeawayOrderBackService()
        {
            Mapper.CreateMap<TakeawayOrderBackEntity, TakeawayOrderBackDto>();
            Mapper.CreateMap<TakeawayOrderBackDto, TakeawayOrderBackEntity>();
            _repository = RepositoryFactory<TakeawayOrderBackEntity>.GetRepository(null);
        }

        /// <summary>
        /// 分页查询takeaway_order_back
        /// </summary>
        public BaseDto<PageDto<TakeawayOrderBackDto>> QueryTakeawayOrderBack(TakeawayOrderBackCondDto takeawayorderbackCondDto)
        {
            BaseDto<PageDto<TakeawayOrderBackDto>> result = new BaseDto<PageDto<TakeawayOrderBackDto>>();
            try
            {
                // Without a condition object there is nothing to page by, so the method returns
                // the empty result untouched.
                if (takeawayorderbackCondDto != null)
                {
                    var query = _repository.Query()
                        .OrderBy(o => o.Id);                   
                    // PageNumber and PageSize are copied from the PagedList result rather than
                    // from the condition object, so the DTO reports the values actually used; for
                    // 7 rows, PageSize 5 gives ToalPage 2 and page 2 holds 2 items.
                    var pageResult = query.ToPagedList(takeawayorderbackCondDto.CurrentPageIndex, takeawayorderbackCondDto.PageSize);
                    result.IsSuccess = true;
                    PageDto<TakeawayOrderBackDto> pageDto = new PageDto<TakeawayOrderBackDto>()
                    {
                        ToalPage = pageResult.PageCount,
                        CurrentPageIndex = pageResult.PageNumber,
                        PageSize = pageResult.PageSize,
                        TotalItem = pageResult.TotalItemCount,
                        Items = new List<TakeawayOrderBackDto>()
                    };
                    // Mapping happens per entity after the page is loaded, so only the rows of the
                    // requested page are converted.
                    pageResult.ToList().ForEach(c =>pageDto.Items.Add(Mapper.Map<TakeawayOrderBackDto>(c)));
                    result.Result = pageDto;
                }
            }
            catch (Exception ex)
            {
                string msg = "查询takeaway_order_back列表出错";
                LogHelper.Instance.LogError(msg, ex);
                result.IsSuccess = false;
                result.Message = msg;
            }
            return result;
        }
        /// <summary>
        /// 更新takeaway_order_back
        /// </summary>
        public BaseDto<int> UpdateTakeawayOrderBack(TakeawayOrderBackDto takeawayorderbackDto)
        {
            BaseDto<int> result = new BaseDto<int>();
            try
            {
                // Mapping into a new entity means the whole DTO state is what gets staged for the
                // update.
                _repository.Update(Mapper.Map<TakeawayOrderBackEntity>(takeawayorderbackDto), false);
                result.IsSuccess = _repository.SaveChanges() > 0;
            }
            catch (Exception ex)
            {
                string msg = "更新takeaway_order_back出错";
                LogHelper.Instance.LogError(msg, ex);
                result.IsSuccess = false;
                result.Message = msg;
            }
            return result;
        }
        /// <summary>
        /// 添加takeaway_order_back
        /// </summary>
        public BaseDto<int> InsertTakeawayOrderBack(TakeawayOrderBackDto takeawayorderbackDto)
        {
            BaseDto<int> result = new BaseDto<int>();
            try
            {
                // The new entity's Id comes from whatever the DTO carried; Result is not set, so a
                // generated key is not returned to the caller.
                _repository.Insert(Mapper.Map<TakeawayOrderBackEntity>(takeawayorderbackDto));
                result.IsSuccess = _repository.SaveChanges() > 0;
            }
            catch (Exception ex)
            {
                string msg = "添加takeaway_order_back出错";
                LogHelper.Instance.LogError(msg, ex);
                result.IsSuccess = false;
                result.Message = msg;
            }
            return result;
        }
        /// <summary>
        /// 删除takeaway_order_back
        /// </summary>
        public BaseDto<int> DeleteTakeawayOrderBack(int id)
        {
            BaseDto<int> result = new BaseDto<int>();
            try
            {
                // If no row matches the id, no row is affected, so the outcome is IsSuccess false
                // whether SaveChanges returns 0 or throws.
                _repository.Delete(new TakeawayOrderBackEntity() { Id = id });
                result.IsSuccess = _repository.SaveChanges() > 0;
            }
            catch (Exception ex)
            {
                string msg = "删除takeaway_order_back出错";
                LogHelper.Instance.LogError(msg, ex);
                result.IsSuccess = false;
                result.Message = msg;
            }
            return result;
        }
    }
}
