/*
 * Manages adminers rows through a repository from RepositoryFactory. The constructor registers
 * AutoMapper maps that convert between AdminersEntity and AdminersDto. The paged list, single
 * lookup, insert, update and delete methods each catch and log their exceptions and return a
 * BaseDto whose IsSuccess and Message describe the outcome. Both the repository and its DbContext
 * are exposed, so callers can work against the same context. Each write is committed by a
 * SaveChanges call inside the same method.
 */
using AutoMapper;
using PagedList;
using System;
using System.Collections.Generic;
using System.Linq;
using LorveZo.Service.Core;
using LorveZo.Service.Core.Condto;
using LorveZo.Service.Core.Dto;
using LorveZo.Service.Core.Entity;
using LorveZo.Service.Repository;

namespace LorveZo.Service.Business
{
    /// <summary>
    /// adminers service
    /// </summary>
    public class AdminersService
    {
        /// <summary>
        /// Created once in the constructor and shared by every method and by both public
        /// properties.
        /// </summary>
        private IRepository<AdminersEntity> _repository;

        /// <summary>
        /// Returns the context behind the repository, so it can be handed to constructors that
        /// accept a DbContext, such as ActivityService's.
        /// </summary>
        public System.Data.Entity.DbContext CurrentDbContext
        {
            get { return this._repository.GetDbContext(); }
        }

        /// <summary>
        /// Registers both AutoMapper directions on the static Mapper for every new instance; the
        /// Map calls below depend on them.
        /// </summary>
        public AdminersService()
        {
            //实体转换为dto
            Mapper.CreateMap<AdminersEntity, AdminersDto>();
            //dto转换为实体
            Mapper.CreateMap<AdminersDto, AdminersEntity>();

            _repository = RepositoryFactory<AdminersEntity>.GetRepository();
        }

        public IRepository<AdminersEntity> Repository
        {
            get { return this._repository; }
        }

        /// <summary>
        /// 根据条件查询adminers
        /// </summary>
        /// <param name="adminersCondDto">adminers查询dto</param>
        /// <returns>adminersdtoList</returns>
        public BaseDto<PageDto<AdminersDto>> QueryAdminers(AdminersCondDto adminersCondDto)
        {
            var result = new BaseDto<PageDto<AdminersDto>>();
            try
            {
                // A null condition skips the query, leaving IsSuccess and Result as the new
                // BaseDto has them.
                if (adminersCondDto != null)
                {
                    var datas = _repository.Query();

                    // Only CurrentPageIndex and PageSize are used, with rows ordered by Id. For
                    // example, 12 rows with PageSize 5 and page 3 give PageCount 3 and rows 11 and
                    // 12. A page index or size below 1 makes PagedList throw into the catch.
                    var epowerentityList = datas.OrderBy(o => o.Id).ToPagedList(adminersCondDto.CurrentPageIndex, adminersCondDto.PageSize);

                    result.IsSuccess = true;

                    var adminersDto = new PageDto<AdminersDto>()
                    {
                        ToalPage = epowerentityList.PageCount,
                        CurrentPageIndex = epowerentityList.PageNumber,
                        PageSize = epowerentityList.PageSize,
                        TotalItem = epowerentityList.TotalItemCount,
                        Items = new List<AdminersDto>()
                    };

                    // Materializes the page and maps each entity in Id order.
                    epowerentityList.ToList().ForEach(c => adminersDto.Items.Add(Mapper.Map<AdminersDto>(c)));

                    result.Result = adminersDto;
                }
            }
            catch (Exception ex)
            {
                string errInfo = "查询adminers列表出错";
                LogHelper.Instance.LogError(errInfo, ex);
                result.IsSuccess = false;
                result.Message = errInfo;
            }

            return result;
        }
        /// <summary>
        /// 根据userid查询绑定的adminers
        /// </summary>
        /// <param name="userId"></param>
        /// <returns></returns>
        public BaseDto<AdminersDto> QueryAdminers(int userId)
        {
            var result = new BaseDto<AdminersDto>();
            try
            {
                // An argument of 0 or below skips the lookup. IsSuccess still becomes true with
                // Result unset, just as when no row matches, so callers must check Result for
                // null.
                if (userId > 0)
                {
                    // The argument is compared with the adminers Id column.
                    var admin = _repository.Query(q => q.Id == userId).FirstOrDefault();
                    if (admin != null)
                        result.Result = Mapper.Map<AdminersDto>(admin);
                }

                result.IsSuccess = true;
            }
            catch (Exception ex)
            {
                result.IsSuccess = false;
                result.Message = "根据用户email查询用户与职员关联错误";
                // The exception is joined into the logged text rather than passed as a separate
                // argument.
                LogHelper.Instance.LogError("根据邮件查询adminers错误：" + ex);
            }

            return result;
        }


        /// <summary>
        /// 更新adminers记录
        /// </summary>
        /// <param name="adminersDto">adminers记录dto</param>
        /// <returns>adminers记录受影响行数</returns>
        public BaseDto<int> UpdateAdminers(AdminersDto adminersDto)
        {
            var result = new BaseDto<int>();
            try
            {
                // The DTO is mapped to a fresh entity rather than a loaded row before the update
                // is queued.
                _repository.Update(Mapper.Map<AdminersEntity>(adminersDto), false);
                // IsSuccess is true only when at least one row changed; Result is not assigned
                // here.
                result.IsSuccess = _repository.SaveChanges() > 0;
            }
            catch (Exception ex)
            {
                string errInfo = "更新adminers出错";
                LogHelper.Instance.LogError(errInfo, ex);
                result.IsSuccess = false;
                result.Message = errInfo;
            }

            return result;
        }

        /// <summary>
        /// 添加adminers记录
        /// </summary>
        ///<param name="adminersDto">adminers记录dto</param>
        /// <returns>adminers记录受影响行数</returns>
        public BaseDto<int> InsertAdminers(AdminersDto adminersDto)
        {
            var result = new BaseDto<int>();
            try
            {
                _repository.Insert(Mapper.Map<AdminersEntity>(adminersDto));
                // Success again means SaveChanges affected at least one row.
                result.IsSuccess = _repository.SaveChanges() > 0;
            }
            catch (Exception ex)
            {
                string errInfo = "添加adminers出错";
                LogHelper.Instance.LogError(errInfo, ex);
                result.IsSuccess = false;
                result.Message = errInfo;
            }

            return result;
        }

        /// <summary>
        /// 删除adminers记录
        /// </summary>
        ///<param name="id">adminers记录id</param>
        /// <returns>adminers记录受影响行数</returns>
        public BaseDto<int> DeleteAdminers(int id)
        {
            var result = new BaseDto<int>();
            try
            {
                // A stub entity holding only Id identifies the row to remove.
                _repository.Delete(new AdminersEntity { Id = id });
                result.IsSuccess = _repository.SaveChanges() > 0;
            }
            catch (Exception ex)
            {
                string errInfo = "删除adminers出错";
                LogHelper.Instance.LogError(errInfo, ex);
                result.IsSuccess = false;
                result.Message = errInfo;
            }

            return result;
        }

        /// <summary>
        /// 删除adminers记录全部
        /// </summary>
        /// <returns>adminers记录受影响行数</returns>
        public BaseDto<int> DeleteAdminersAll()
        {
            var result = new BaseDto<int>();
            try
            {
                // The cast makes C# choose the Delete overload that takes an expression; a bare
                // null would fit the entity overload as well. The repository decides which rows a
                // null predicate covers.
                _repository.Delete((System.Linq.Expressions.Expression<Func<AdminersEntity, bool>>)null);
                // Result carries the SaveChanges count, and IsSuccess is set to true whatever that
                // count is.
                result.Result = _repository.SaveChanges();
                result.IsSuccess = true;
            }
            catch (Exception ex)
            {
                string errInfo = "删除Adminers出错";
                LogHelper.Instance.LogError(errInfo, ex);
                result.IsSuccess = false;
                result.Message = errInfo;
            }

            return result;
        }

    }
}
