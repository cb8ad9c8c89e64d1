/*
 * Provides paged listing, update, insert and delete for show-category records, turning repository
 * entities into DTOs and back through AutoMapper. The constructor must run first: it registers
 * both maps and obtains the repository that every method then shares. Each method wraps its work
 * in a try block and reports the outcome in a BaseDto, so callers check IsSuccess and Message
 * instead of catching exceptions. Failures are logged with a fixed message, and the exception
 * detail is not passed back.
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
    public class ShowCategoryService
    {
        /// <summary>
        /// Obtained once in the constructor and reused by every call, so all operations on one
        /// instance go through the same repository.
        /// </summary>
        private IRepository<ShowCategoryEntity> _repository;

        public ShowCategoryService()
        {
            // Both directions are registered because the query maps entities to DTOs while update
            // and insert map DTOs to entities; the Mapper.Map calls below depend on these maps
            // existing.
            Mapper.CreateMap<ShowCategoryEntity, ShowCategoryDto>();
            Mapper.CreateMap<ShowCategoryDto, ShowCategoryEntity>();
            _repository = RepositoryFactory<ShowCategoryEntity>.GetRepository(null);
        }

        /// <summary>
        /// 分页查询c_show_category
        /// </summary>
        public BaseDto<PageDto<ShowCategoryDto>> QueryShowCategory(ShowCategoryCondDto showcategoryCondDto)
        {
            BaseDto<PageDto<ShowCategoryDto>> result = new BaseDto<PageDto<ShowCategoryDto>>();
            try
            {
                // A null condition skips the query entirely: no exception is thrown, IsSuccess is
                // never set here and Result stays empty.
                if (showcategoryCondDto != null)
                {
                    // Ordering by Id gives a stable page order, and Entity Framework requires an
                    // ordered query before the Skip that paging issues.
                    var query = _repository.Query()
                        .OrderBy(o => o.Id);                   
                    // PagedList pages are 1-based and it throws for a page index or size below 1,
                    // which the catch turns into a failed result; for example 25 rows with
                    // PageSize 10 give PageCount 3, and page 3 skips 20 rows and holds 5.
                    var pageResult = query.ToPagedList(showcategoryCondDto.CurrentPageIndex, showcategoryCondDto.PageSize);
                    result.IsSuccess = true;
                    PageDto<ShowCategoryDto> pageDto = new PageDto<ShowCategoryDto>()
                    {
                        ToalPage = pageResult.PageCount,
                        CurrentPageIndex = pageResult.PageNumber,
                        PageSize = pageResult.PageSize,
                        TotalItem = pageResult.TotalItemCount,
                        Items = new List<ShowCategoryDto>()
                    };
                    pageResult.ToList().ForEach(c =>pageDto.Items.Add(Mapper.Map<ShowCategoryDto>(c)));
                    result.Result = pageDto;
                }
            }
            catch (Exception ex)
            {
                string msg = "查询c_show_category列表出错";
                LogHelper.Instance.LogError(msg, ex);
                result.IsSuccess = false;
                result.Message = msg;
            }
            return result;
        }
        /// <summary>
        /// 更新c_show_category
        /// </summary>
        public BaseDto<int> UpdateShowCategory(ShowCategoryDto showcategoryDto)
        {
            BaseDto<int> result = new BaseDto<int>();
            try
            {
                _repository.Update(Mapper.Map<ShowCategoryEntity>(showcategoryDto), false);
                // Success means at least one row changed; Result is left unset, so callers should
                // read only IsSuccess.
                result.IsSuccess = _repository.SaveChanges() > 0;
            }
            catch (Exception ex)
            {
                string msg = "更新c_show_category出错";
                LogHelper.Instance.LogError(msg, ex);
                result.IsSuccess = false;
                result.Message = msg;
            }
            return result;
        }
        /// <summary>
        /// 添加c_show_category
        /// </summary>
        public BaseDto<int> InsertShowCategory(ShowCategoryDto showcategoryDto)
        {
            BaseDto<int> result = new BaseDto<int>();
            try
            {
                _repository.Insert(Mapper.Map<ShowCategoryEntity>(showcategoryDto));
                result.IsSuccess = _repository.SaveChanges() > 0;
            }
            catch (Exception ex)
            {
                string msg = "添加c_show_category出错";
                LogHelper.Instance.LogError(msg, ex);
                result.IsSuccess = false;
                result.Message = msg;
            }
            return result;
        }
        /// <summary>
        /// 删除c_show_category
        /// </summary>
        public BaseDto<int> DeleteShowCategory(int id)
        {
            BaseDto<int> result = new BaseDto<int>();
            try
            {
                _repository.Delete(new ShowCategoryEntity() { Id = id });
                result.IsSuccess = _repository.SaveChanges() > 0;
            }
            catch (Exception ex)
            {
                string msg = "删除c_show_category出错";
                LogHelper.Instance.LogError(msg, ex);
                result.IsSuccess = false;
                result.Message = msg;
            }
            return result;
        }
    }
}
