/*
 * Provides paged listing, update, insert and delete for WpfTaskEntity records, converting to and
 * from WpfTaskDto with AutoMapper. The constructor registers both mappings and takes a repository
 * from RepositoryFactory, and every method works through that repository. Exceptions do not leave
 * the methods: each catch logs the error, sets IsSuccess to false and sets a fixed message. Writes
 * report success when SaveChanges affects at least one row.
 */
using System;
using System.Collections.Generic;
using System.Linq;

using PagedList;
using LorveZo.Service.Core.Dto;
using LorveZo.Service.Repository;
using LorveZo.Service.Core;
using LorveZo.Service.Core.Entity;
using LorveZo.Service.Core.Condto;

namespace LorveZo.Service.Business
{
    /// <summary>
    /// 类名: WpfTaskService
    /// 功能: c_wpf_task
    /// </summary>
    public class WpfTaskService
    {
        // 数据访问层实例
        private IRepository<WpfTaskEntity> _repository;

        /// <summary>
        /// 初始化构造函数
        /// </summary>
        public WpfTaskService()
        {
            // 初始化实体映射
            AutoMapper.Mapper.CreateMap<WpfTaskEntity, WpfTaskDto>();
            // Maps are registered in both directions because reads turn entities into DTOs and
            // writes turn DTOs into entities. Registration goes through AutoMapper's static Mapper
            // on every construction.
            AutoMapper.Mapper.CreateMap<WpfTaskDto, WpfTaskEntity>();
            _repository = RepositoryFactory<WpfTaskEntity>.GetRepository();
        }

        #region 查询列表

        /// <summary>
        /// 查询c_wpf_task列表
        /// </summary>
        /// <param name="wpftaskCondDto">查询条件</param>
        /// <returns>数据列表</returns>
        public BaseDto<PageDto<WpfTaskDto>> QueryWpfTask(WpfTaskCondDto wpftaskCondDto)
        {
            BaseDto<PageDto<WpfTaskDto>> result = new BaseDto<PageDto<WpfTaskDto>>();
            try
            {
                // With null criteria nothing is queried, and the result comes back with IsSuccess
                // left at its default and no Result.
                if (wpftaskCondDto != null)
                {
                    // The query is ordered by Id before paging, because Entity Framework needs an
                    // ordered query before it can skip rows. For example, with 23 rows, PageSize
                    // 10 and page 3, PagedList skips 20 rows, returns the last 3 and reports a
                    // PageCount of 3.
                    var query = _repository.Query();
                    // 分页
                    var pageList = query.OrderBy(o => o.Id).ToPagedList(wpftaskCondDto.CurrentPageIndex, wpftaskCondDto.PageSize);
                    result.IsSuccess = true;
                    // The page figures are read back from PagedList, whose page numbers start at
                    // 1. ToalPage and TotalItem carry the total page and row counts.
                    var tmpPageDto = new PageDto<WpfTaskDto>
                    {
                        ToalPage = pageList.PageCount,
                        CurrentPageIndex = pageList.PageNumber,
                        PageSize = pageList.PageSize,
                        TotalItem = pageList.TotalItemCount,
                        Items = new List<WpfTaskDto>()
                    };
                    // Each entity on the page is mapped to a DTO, keeping the Id order.
                    pageList.ToList()
                            .ForEach(c => tmpPageDto.Items.Add(AutoMapper.Mapper.Map<WpfTaskDto>(c)));
                    result.Result = tmpPageDto;
                }
            }
            catch (Exception ex)
            {
                // Any failure, including a page number or page size below 1 that PagedList
                // rejects, is logged and returned as IsSuccess false instead of being thrown.
                string msg = "查询c_wpf_task列表出错";
                LogHelper.Instance.LogError(msg, ex);
                result.IsSuccess = false;
                result.Message = msg;
                return result;
            }
            return result;
        }
        #endregion

        #region 更新记录

        /// <summary>
        /// 更新c_wpf_task记录
        /// </summary>
        /// <param name="wpftaskDto">数据传输对象</param>
        ///<returns>更新结果</returns>
        public BaseDto<int> UpdateWpfTask(WpfTaskDto wpftaskDto)
        {
            BaseDto<int> result = new BaseDto<int>();
            try
            {
                // A fresh entity is mapped from the DTO, so the record to update is identified by
                // the DTO's Id, not by a previously loaded entity.
                _repository.Update(AutoMapper.Mapper.Map<WpfTaskEntity>(wpftaskDto),false);
                // Nothing is written until SaveChanges. If it reports zero affected rows,
                // IsSuccess is false.
                result.IsSuccess = _repository.SaveChanges() > 0;
            }
            catch (Exception ex)
            {
                string msg = "更新c_wpf_task出错";
                LogHelper.Instance.LogError(msg, ex);
                result.IsSuccess = false;
                result.Message = msg;
                return result;
            }
            return result;
        }
        #endregion

        #region 添加记录

        /// <summary>
        /// 添加c_wpf_task记录
        /// </summary>
        /// <param name="wpftaskDto">数据传输对象</param>
        ///<returns>添加结果</returns>
        public BaseDto<int> InsertWpfTask(WpfTaskDto wpftaskDto)
        {
            BaseDto<int> result = new BaseDto<int>();
            try
            {
                // The mapped entity is only queued by Insert and written by the SaveChanges call
                // that follows.
                _repository.Insert(AutoMapper.Mapper.Map<WpfTaskEntity>(wpftaskDto));
                result.IsSuccess = _repository.SaveChanges() > 0;
            }
            catch (Exception ex)
            {
                string msg = "添加c_wpf_task出错";
                LogHelper.Instance.LogError(msg, ex);
                result.IsSuccess = false;
                result.Message = msg;
                return result;
            }
            return result;
        }
        #endregion

        #region 删除记录

        /// <summary>
        /// 删除c_wpf_task记录
        /// </summary>
        /// <param name="id">c_wpf_task.主键标识</param>
        /// <returns>删除结果</returns>
        public BaseDto<int> DeleteWpfTask(int id)
        {
            BaseDto<int> result = new BaseDto<int>();
            try
            {
                // Only Id is set on the stub entity, so the row is identified by its key without
                // being loaded first.
                _repository.Delete(new WpfTaskEntity { Id = id });
                // If SaveChanges reports that no row was removed, IsSuccess is false.
                result.IsSuccess = _repository.SaveChanges() > 0;
            }
            catch (Exception ex)
            {
                string msg = "删除c_wpf_task出错";
                LogHelper.Instance.LogError(msg, ex);
                result.IsSuccess = false;
                result.Message = msg;
                return result;
            }
            return result;
        }
        #endregion
    }
}
