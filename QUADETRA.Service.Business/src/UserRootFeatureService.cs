/*
 * Exposes list, update, insert and delete operations on user root feature records as a service
 * layer over a repository, mapping between entity and DTO with AutoMapper. The constructor
 * registers both mapping directions and obtains the repository, so every method depends on it
 * having run. Each method wraps its work in a try block and reports its outcome through a BaseDto,
 * logging any exception with a fixed message instead of rethrowing. Write operations stage a
 * change on the repository and then call SaveChanges, which yields the count of affected rows.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using PagedList;
using AutoMapper;
using System.Data;
using System.Data.Entity;
using System.Linq.Expressions;

using LorveZo.Service.Repository;
using LorveZo.Service.Core.Entity;
using LorveZo.Service.Core.Dto;
using LorveZo.Service.Core;
using LorveZo.Service.Core.Condto;

namespace LorveZo.Service.Business
{
    public class UserRootFeatureService
    {
        #region 初始化服务和固定变量
        private IRepository<UserRootFeatureEntity> _repository;

        /// <summary>
        /// Both mappings are registered here because the methods below map in both directions:
        /// entity to DTO when listing, and DTO to entity when inserting or updating.
        /// </summary>
        public UserRootFeatureService()
        {
            //初始化
            Mapper.CreateMap<UserRootFeatureEntity, UserRootFeatureDto>();
            Mapper.CreateMap<UserRootFeatureDto, UserRootFeatureEntity>();
            _repository = RepositoryFactory<UserRootFeatureEntity>.GetRepository(null);
        }

        public IRepository<UserRootFeatureEntity> Repository
        {
            get { return _repository; }
        }
        #endregion

        public BaseDto<PageDto<UserRootFeatureDto>> QueryUserRootFeature(UserRootFeatureCondDto userrootfeatureCondDto)
        {
            BaseDto<PageDto<UserRootFeatureDto>> returnData = new BaseDto<PageDto<UserRootFeatureDto>>();
            try
            {
                // A null condition skips the query entirely, so the caller gets back the fresh
                // result object with neither success nor a result set here.
                if (userrootfeatureCondDto != null)
                {

                    IQueryable<UserRootFeatureEntity> list = _repository.Query();
                   
                    // The OrderBy by Id is needed because Entity Framework only allows Skip on an
                    // ordered query, and ToPagedList skips rows. Page numbers start at 1: with
                    // PageSize 10 and 25 rows, page 3 holds 5 items and PageCount is 3. A page
                    // index or size below 1 throws, and the catch block handles it.
                    IPagedList<UserRootFeatureEntity> pageList = list.OrderBy(o => o.Id).ToPagedList(userrootfeatureCondDto.CurrentPageIndex, userrootfeatureCondDto.PageSize);

                    returnData.IsSuccess = true;
                    PageDto<UserRootFeatureDto> data = new PageDto<UserRootFeatureDto>()
                    {
                        ToalPage = pageList.PageCount,
                        CurrentPageIndex = pageList.PageNumber,
                        PageSize = pageList.PageSize,
                        TotalItem = pageList.TotalItemCount,
                        Items = new List<UserRootFeatureDto>()
                    };

                    // Each entity on the page is mapped to a DTO one at a time, so Items keeps the
                    // Id order of the page.
                    pageList.ToList().ForEach(c => data.Items.Add(Mapper.Map<UserRootFeatureDto>(c)));

                    returnData.Result = data;
                }
            }
            catch (Exception ex)
            {
                string exceptionMessage = "查询user_root_feature列表出错";
                LogHelper.Instance.LogError(exceptionMessage, ex);
                returnData.IsSuccess = false;
                returnData.Message = exceptionMessage;
            }
            return returnData;
        }

        public BaseDto<int> UpdateUserRootFeature(UserRootFeatureDto userrootfeatureDto)
        {
            BaseDto<int> returnData = new BaseDto<int>();
            try
            {
                _repository.Update(Mapper.Map<UserRootFeatureEntity>(userrootfeatureDto));
                // Success means at least one row was affected. Result is never set, so it keeps
                // its default.
                returnData.IsSuccess = _repository.SaveChanges() > 0;
            }
            catch (Exception ex)
            {
                string exceptionMessage = "更新user_root_feature出错";
                LogHelper.Instance.LogError(exceptionMessage, ex);
                
                returnData.IsSuccess = false;
                returnData.Message = exceptionMessage;
            }
            return returnData;
        }

        public BaseDto<int> InsertUserRootFeature(UserRootFeatureDto userrootfeatureDto)
        {
            BaseDto<int> returnData = new BaseDto<int>();
            try
            {
                _repository.Insert(Mapper.Map<UserRootFeatureEntity>(userrootfeatureDto));
                // As with update, a save that affects no rows reports failure rather than
                // throwing.
                returnData.IsSuccess = _repository.SaveChanges() > 0;
               
            }
            catch (Exception ex)
            {
                string exceptionMessage = "添加user_root_feature出错";
                LogHelper.Instance.LogError(exceptionMessage, ex);
                returnData.IsSuccess = false;
                returnData.Message = exceptionMessage;
            }
            return returnData;
        }

        public BaseDto<int> DeleteUserRootFeature(int id)
        {
            BaseDto<int> returnData = new BaseDto<int>();
            try
            {
                // The entity passed in is a stub that carries only the Id. Every other property
                // keeps its default value.
                _repository.Delete(new UserRootFeatureEntity {Id = id});
                returnData.IsSuccess = _repository.SaveChanges() > 0;
            }
            catch (Exception ex)
            {
                string exceptionMessage = "删除user_root_feature出错";
               
                LogHelper.Instance.LogError(exceptionMessage, ex);
                
                returnData.IsSuccess = false;
                returnData.Message = exceptionMessage;
            }
            return returnData;
        }

        public BaseDto<int> DeleteUserRootFeatureAll()
        {
            BaseDto<int> returnData = new BaseDto<int>();
            try
            {
                // Casting null to the expression type selects the filter-based Delete overload
                // rather than the entity overload.
                _repository.Delete((Expression<Func<UserRootFeatureEntity, bool>>)null);
                // Unlike the other writes, this method returns the affected row count in Result
                // and reports success even when that count is zero.
                returnData.Result = _repository.SaveChanges();
                returnData.IsSuccess = true;

            }
            catch (Exception ex)
            {
                string exceptionMessage = "删除user_root_feature出错";

                LogHelper.Instance.LogError(exceptionMessage, ex);

                returnData.IsSuccess = false;
                returnData.Message = exceptionMessage;
            }
            return returnData;
        }
    }
}
