/*
 * Manages level category entities through a generic repository: paged listing, a lookup of all
 * categories for one member level, update, insert and delete. AutoMapper maps registered on the
 * static Mapper at construction convert between entity and DTO. Most methods return a BaseDto and
 * turn exceptions into IsSuccess false with a fixed message after logging.
 * GetLevelCategoriesByLevelId instead returns a plain list, or null when the lookup throws. Write
 * methods stage a change and commit it with SaveChanges, treating a positive row count as success.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using AutoMapper;
using PagedList;
using LorveZo.Service.Core;
using LorveZo.Service.Core.Condto;
using LorveZo.Service.Core.Dto;
using LorveZo.Service.Core.Entity;
using LorveZo.Service.Repository;

namespace LorveZo.Service.Business
{
    /// <summary>
    /// Holds one repository per instance; all methods read and write level category rows through
    /// it.
    /// </summary>
    public class LevelCategoryService
    {
        /// <summary>
        ///  工作对象
        /// </summary>
        private IRepository<LevelCategoryEntity> _repository;

        /// <summary>
        /// 模块构造
        /// </summary>
        public LevelCategoryService()
        {
            // Both directions are registered on the global Mapper at every construction; reads
            // need entity to DTO and writes need DTO to entity.
            Mapper.CreateMap<LevelCategoryEntity, LevelCategoryDto>();
            Mapper.CreateMap<LevelCategoryDto, LevelCategoryEntity>();

            _repository = RepositoryFactory<LevelCategoryEntity>.GetRepository(null);
        }

        /// <summary>
        /// 查询级别类别表列表
        /// </summary>
        /// <param name="levelcategoryCondDto">查询条件查询对象</param>
        /// <returns>包含查询结果的分页的数据</returns>
        public BaseDto<PageDto<LevelCategoryDto>> QueryLevelCategory(LevelCategoryCondDto levelcategoryCondDto)
        {
            var rq = new BaseDto<PageDto<LevelCategoryDto>>();
            try
            {
                // A null condition skips the query, so Result stays unassigned and IsSuccess is
                // not set here.
                if (levelcategoryCondDto != null)
                {
                    var queryable =
                        _repository.Query();
                    // Paging needs the Id ordering because LINQ to Entities requires a sorted
                    // query before Skip. With 7 rows, PageSize 3 and CurrentPageIndex 1, the page
                    // holds rows 1 to 3 and PageCount is 3.
                    var list = queryable.OrderBy(o => o.Id).ToPagedList(levelcategoryCondDto.CurrentPageIndex, levelcategoryCondDto.PageSize);
                    rq.IsSuccess = true;
                    var pageDto = new PageDto<LevelCategoryDto>()
                                      {
                                          ToalPage = list.PageCount,
                                          CurrentPageIndex = list.PageNumber,
                                          PageSize = list.PageSize,
                                          TotalItem = list.TotalItemCount,
                                          Items = new List<LevelCategoryDto>()
                                      };
                    list.ToList().ForEach(c => pageDto.Items.Add(Mapper.Map<LevelCategoryDto>(c)));
                    rq.Result = pageDto;
                }
            }
            catch (Exception e)
            {
                var msg = "查询c_level_category列表出错";
                LogHelper.Instance.LogError(msg, e);
                rq.IsSuccess = false;
                rq.Message = msg;
            }
            return rq;
        }

        /// <summary>
        /// 获取指定会员级别的类别列表
        /// </summary>
        /// <returns>指定会员级别的类别列表</returns>
        public List<LevelCategoryDto> GetLevelCategoriesByLevelId(int memberLevelId)
        {
            List<LevelCategoryDto> levelCategories = null;
            try
            {
                // AsNoTracking returns rows that are not tracked for later saves, and the Where
                // filter keeps only rows whose Level_id equals memberLevelId. The query is still
                // deferred at this point.
                var ds = _repository.GetDbSet().AsNoTracking().Where(it=>it.Level_id==memberLevelId);

                // Mapping enumerates the query, so the database call happens here inside the try.
                // A level with no rows maps to an empty list, not null.
                levelCategories = Mapper.Map<List<LevelCategoryDto>>(ds);

            }
            catch (Exception exce)
            {
                // Unlike the BaseDto methods, failure here is only logged. The method then returns
                // null, so callers must tell null (error) from an empty list (no categories).
                LogHelper.Instance.LogError("GetLevelCategoriesByLevelId", exce);
            }
            return levelCategories;
        }

        /// <summary>
        /// 更新level_category表的数据（更新的单个字段或多个字段，一般数据是从界面上更新的）
        /// </summary>
        /// <param name="levelcategoryDto">level_category表的数据DTO</param>
        /// <returns>返回更新结果是否成功的BaseDto</returns>
        public BaseDto<int> UpdateLevelCategory(LevelCategoryDto levelcategoryDto)
        {
            var rq = new BaseDto<int>();

            try
            {
                // The DTO becomes a fresh entity instance before Update; it is not merged with the
                // stored row by this method.
                _repository.Update(Mapper.Map<LevelCategoryEntity>(levelcategoryDto), false);
                rq.IsSuccess = _repository.SaveChanges() > 0;
                
            }
            catch (Exception e)
            {
                var msg = "更新c_level_category出错";
                LogHelper.Instance.LogError(msg, e);
                rq.IsSuccess = false;
                rq.Message = msg;
            }

            return rq;
        }


        /// <summary>
        /// 添加对象到 level_category表
        /// </summary>
        /// <param name="levelcategoryDto">待添加的级别类别数据DTO</param>
        /// <returns>返回添加结果是否成功的BaseDto</returns>
        public BaseDto<int> InsertLevelCategory(LevelCategoryDto levelcategoryDto)
        {
            var rq = new BaseDto<int>();

            try
            {
                _repository.Insert(Mapper.Map<LevelCategoryEntity>(levelcategoryDto));
                // Success needs SaveChanges to report at least one affected row after Insert has
                // received the mapped entity.
                rq.IsSuccess = _repository.SaveChanges() > 0;
            }
            catch (Exception e)
            {
                var msg = "添加c_level_category出错";
                LogHelper.Instance.LogError(msg, e);
                rq.IsSuccess = false;
                rq.Message = msg;
            }
            return rq;
        }


        /// <summary>
        /// 删除 level_category表数据
        /// </summary>
        /// <param name="id">要删除的数据的id</param>
        /// <returns>返回 操作结果</returns>
        public BaseDto<int> DeleteLevelCategory(int id)
        {
            var rq = new BaseDto<int>();
            try
            {
                // An entity with only Id set is enough to target the row, so no read happens
                // before the delete.
                _repository.Delete(new LevelCategoryEntity() { Id = id });
                // Zero affected rows yields false with no Message; an exception instead yields
                // false with the fixed message below.
                rq.IsSuccess = _repository.SaveChanges() > 0;
            }
            catch (Exception e)
            {
                var msg = "删除c_level_category出错";
                LogHelper.Instance.LogError(msg, e);
                rq.IsSuccess = false;
                rq.Message = msg;
            }
            return rq;
        }
    }
}
