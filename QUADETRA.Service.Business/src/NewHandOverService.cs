/*
 * Pages through NewHandOverEntity rows and edits, adds or removes them, exchanging NewHandOverDto
 * objects with callers inside a BaseDto. Construction sets up the AutoMapper maps both ways and
 * takes a repository from RepositoryFactory. Each public method converts through those maps and
 * makes one repository call. The write methods then call SaveChanges and turn its count into
 * IsSuccess. Exceptions are caught in every method, logged, and reported only as IsSuccess false
 * plus a fixed Message.
 */
using AutoMapper;
using PagedList;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Linq.Expressions;
using LorveZo.Service.Core;
using LorveZo.Service.Core.Condto;
using LorveZo.Service.Core.Dto;
using LorveZo.Service.Core.Entity;
using LorveZo.Service.Repository;

namespace LorveZo.Service.Business
{
	/// <summary>
    /// new_hand_overService业务类
	/// </summary>
    public class NewHandOverService
    {
        /// <summary>
        /// Created once per instance and used by the query and all three write methods.
        /// </summary>
        private IRepository<NewHandOverEntity> _repository;
        /// <summary>
        /// CreateMap writes to AutoMapper's shared static configuration, so it runs again for every
        /// instance. It has to precede any Map call in this class.
        /// </summary>
        public NewHandOverService()
        {
            //初始化automapper
            Mapper.CreateMap<NewHandOverEntity, NewHandOverDto>();
            Mapper.CreateMap<NewHandOverDto, NewHandOverEntity>();

            _repository = RepositoryFactory<NewHandOverEntity>.GetRepository();
        }

        /// <summary>
        /// 查询所有的new_hand_over，有分页
        /// </summary>
        /// <param name="newhandoverCondDto">查询条件</param>
        /// <returns></returns>
        public BaseDto<PageDto<NewHandOverDto>> QueryNewHandOver(NewHandOverCondDto newhandoverCondDto)
        {
            BaseDto<PageDto<NewHandOverDto>> baseDto = new BaseDto<PageDto<NewHandOverDto>>();
            try
            {
                if (newhandoverCondDto != null)
                {
                    IQueryable<NewHandOverEntity> newhandoverEntityIqueryable = _repository.Query();
                    IPagedList<NewHandOverEntity> newhandoverEntityList = newhandoverEntityIqueryable.OrderBy(o => o.Id).ToPagedList(newhandoverCondDto.CurrentPageIndex, newhandoverCondDto.PageSize);
                    // IsSuccess is raised before the mapping loop. If a mapping throws, the catch
                    // lowers it again and Result stays unassigned, so a caller never receives a
                    // true flag with a half-filled page.
                    baseDto.IsSuccess = true;
                    PageDto<NewHandOverDto> pageDto = new PageDto<NewHandOverDto>
                    {
                        ToalPage = newhandoverEntityList.PageCount,
                        CurrentPageIndex = newhandoverEntityList.PageNumber,
                        PageSize = newhandoverEntityList.PageSize,
                        TotalItem = newhandoverEntityList.TotalItemCount,
                        Items = new List<NewHandOverDto>()
                    };
                    // ToList materialises the current page, and each entity is mapped once into
                    // Items in the same Id order. A page number past the last page returns no
                    // items, while TotalItem still counts every row.
                    newhandoverEntityList.ToList().ForEach(c =>
                    {
                        pageDto.Items.Add(Mapper.Map<NewHandOverDto>(c));
                    });
                    baseDto.Result = pageDto;
                }
            }
            catch (Exception ex)
            {
                string strLog = "查询new_hand_over列表出错";
                LogHelper.Instance.LogError(strLog, ex);
                baseDto.IsSuccess = false;
                baseDto.Message = strLog;
            }
            return baseDto;
        }

        /// <summary>
        /// 更新new_hand_over数据
        /// </summary>
        /// <param name="newhandoverDto">更新对象</param>
        /// <returns></returns>
        public BaseDto<int> UpdateNewHandOver(NewHandOverDto newhandoverDto)
        {
            BaseDto<int> resultDto = new BaseDto<int>();
            try
            {
                _repository.Update(Mapper.Map<NewHandOverEntity>(newhandoverDto), false);
                // IsSuccess is true only when SaveChanges reports more than zero affected rows.
                // Zero gives false with an empty Message, which tells it apart from a thrown
                // error.
                resultDto.IsSuccess = _repository.SaveChanges() > 0;
            }
            catch (Exception ex)
            {
                string strLog = "更新new_hand_over出错";
                LogHelper.Instance.LogError(strLog, ex);
                resultDto.IsSuccess = false;
                resultDto.Message = strLog;
            }
            return resultDto;
        }

        /// <summary>
        /// 添加new_hand_over
        /// </summary>
        /// <param name="newhandoverDto"></param>
        /// <returns></returns>
        public BaseDto<int> InsertNewHandOver(NewHandOverDto newhandoverDto)
        {
            BaseDto<int> resultDto = new BaseDto<int>();
            try
            {
                _repository.Insert(Mapper.Map<NewHandOverEntity>(newhandoverDto));
                resultDto.IsSuccess = _repository.SaveChanges() > 0;
            }
            catch (Exception ex)
            {
                string strLog = "添加new_hand_over出错";
                LogHelper.Instance.LogError(strLog, ex);
                resultDto.IsSuccess = false;
                resultDto.Message = strLog;
            }
            return resultDto;
        }

        /// <summary>
        /// 删除new_hand_over
        /// </summary>
        /// <param name="id"></param>
        /// <returns></returns>
        public BaseDto<int> DeleteNewHandOver(int id)
        {
            BaseDto<int> resultDto = new BaseDto<int>();
            try
            {
                // Only Id is set on the entity passed to Delete; every other property holds its
                // default value.
                _repository.Delete(new NewHandOverEntity { Id = id });
                resultDto.IsSuccess = _repository.SaveChanges() > 0;
            }
            catch (Exception ex)
            {
                string strLog = "删除new_hand_over出错";
                // The caller gets this generic text, not the exception detail, which goes to the
                // log.
                LogHelper.Instance.LogError(strLog, ex);
                resultDto.IsSuccess = false;
                resultDto.Message = strLog;
            }
            return resultDto;
        }
    }
}
