/*
 * Provides paged listing, update, insert and delete for temporary film records. It converts
 * between TmpSnackDto and TmpSnackEntity with AutoMapper and persists through a repository taken
 * from RepositoryFactory. The constructor must run before any method, because it registers both
 * mapping directions that every method relies on. Each method wraps its work in a try block and
 * returns a BaseDto. Failures are logged and turned into IsSuccess false with a fixed message, so
 * the caller never receives the exception itself.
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
    /// 临时贴膜记录 数据服务类
    /// </summary>
    public class TmpSnackService
    {
        /// <summary>
        /// Shared by all methods of this instance; each write method queues one change on it and
        /// then calls SaveChanges to commit.
        /// </summary>
        private IRepository<TmpSnackEntity> _repository;

        public TmpSnackService()
        {
            //实体对象,DTO对象映射
            Mapper.CreateMap<TmpSnackEntity, TmpSnackDto>();
            // Both directions go into the static Mapper: entity to DTO for query results, and DTO
            // to entity for update and insert.
            Mapper.CreateMap<TmpSnackDto, TmpSnackEntity>();

            _repository = RepositoryFactory<TmpSnackEntity>.GetRepository();
        }

        /// <summary>
        /// 根据条件查询临时贴膜记录列表
        /// </summary>
        /// <param name="tmpsnackCondDto">查询条件</param>
        /// <returns>临时贴膜记录列表</returns>
        public BaseDto<PageDto<TmpSnackDto>> QueryTmpSnack(TmpSnackCondDto tmpsnackCondDto)
        {
            // When the condition is null the body below is skipped, so this result is returned
            // with IsSuccess never set to true and no Result.
            BaseDto<PageDto<TmpSnackDto>> pageSearchUsers = new BaseDto<PageDto<TmpSnackDto>>();
            try
            {
                if (tmpsnackCondDto != null)
                {
                    var entityList = _repository.Query();
                    // Only CurrentPageIndex and PageSize are read from the condition, and ordering
                    // by Id keeps page contents stable between calls. PagedList numbers pages from
                    // 1, and an index or size below 1 makes ToPagedList throw, which lands in the
                    // catch. Example: 23 rows with PageSize 10 give PageCount 3, and page 3 holds
                    // rows 21 to 23.
                    var entityPagedlist = entityList.OrderBy(o => o.Id).ToPagedList(tmpsnackCondDto.CurrentPageIndex, tmpsnackCondDto.PageSize);
                    pageSearchUsers.IsSuccess = true;
                    PageDto<TmpSnackDto> pageUsers = new PageDto<TmpSnackDto>()
                    {
                        ToalPage = entityPagedlist.PageCount,
                        CurrentPageIndex = entityPagedlist.PageNumber,
                        PageSize = entityPagedlist.PageSize,
                        TotalItem = entityPagedlist.TotalItemCount,
                        Items = new List<TmpSnackDto>()
                    };
                    // Only the rows of the current page are materialized here, so at most PageSize
                    // entities are mapped.
                    entityPagedlist.ToList().ForEach(c => pageUsers.Items.Add(Mapper.Map<TmpSnackDto>(c)));
                    pageSearchUsers.Result = pageUsers;
                }
            }
            catch (Exception ex)
            {
                // The exception goes to the log, while the caller sees only this fixed text.
                string message = "查询c_tmp_snack列表出错";
                LogHelper.Instance.LogError(message, ex);
                pageSearchUsers.IsSuccess = false;
                pageSearchUsers.Message = message;
            }
            return pageSearchUsers;
        }

        /// <summary>
        /// 更新临时贴膜记录信息
        /// </summary>
        /// <param name="tmpsnackDto">更新信息</param>
        /// <returns>是否更新成功</returns>
        public BaseDto<int> UpdateTmpSnack(TmpSnackDto tmpsnackDto)
        {
            BaseDto<int> updateUserResult = new BaseDto<int>();
            try
            {
                // The DTO is mapped into a fresh entity rather than one read from the repository,
                // and that entity is handed to Update.
                _repository.Update(Mapper.Map<TmpSnackEntity>(tmpsnackDto), false);
                // Success requires SaveChanges to report at least one affected row; a count of
                // zero gives false without reaching the catch.
                updateUserResult.IsSuccess = _repository.SaveChanges() > 0;
            }
            catch (Exception error)
            {
                string message = "更新c_tmp_snack出错";
                LogHelper.Instance.LogError(message, error);
                updateUserResult.IsSuccess = false;
                updateUserResult.Message = message;
            }
            return updateUserResult;
        }

        /// <summary>
        /// 增加临时贴膜记录
        /// </summary>
        /// <param name="tmpsnackDto">临时贴膜记录信息</param>
        /// <returns>临时贴膜记录状态</returns>
        public BaseDto<int> InsertTmpSnack(TmpSnackDto tmpsnackDto)
        {
            BaseDto<int> insertUserResult = new BaseDto<int>();
            try
            {
                // Insert only queues the new entity; nothing is written until SaveChanges, whose
                // row count decides IsSuccess.
                _repository.Insert(Mapper.Map<TmpSnackEntity>(tmpsnackDto));
                insertUserResult.IsSuccess = _repository.SaveChanges() > 0;
            }
            catch (Exception error)
            {
                string message = "添加c_tmp_snack出错";
                LogHelper.Instance.LogError(message, error);
                insertUserResult.IsSuccess = false;
                insertUserResult.Message = message;
            }
            return insertUserResult;
        }

        /// <summary>
        /// 根据Id删除临时贴膜记录
        /// </summary>
        /// <param name="id">临时贴膜记录Id</param>
        /// <returns>是否删除成功</returns>
        public BaseDto<int> DeleteTmpSnack(int id)
        {
            BaseDto<int> deleteUserResult = new BaseDto<int>();
            try
            {
                // A stub carrying only the Id identifies the row to remove; its other properties
                // stay at their defaults.
                _repository.Delete(new TmpSnackEntity { Id = id });
                deleteUserResult.IsSuccess = _repository.SaveChanges() > 0;
            }
            catch (Exception error)
            {
                string message = "删除c_tmp_snack出错";
                LogHelper.Instance.LogError(message, error);
                deleteUserResult.IsSuccess = false;
                deleteUserResult.Message = message;
            }
            return deleteUserResult;
        }
    }
}
