/*
 * Provides CRUD access to third-party takeout settings through a repository that RepositoryFactory
 * creates for each instance, with no shared DbContext. The constructor registers AutoMapper maps
 * both ways before any method maps, because queries map entities out and update and insert map
 * DTOs in. Each method returns a BaseDto, and on failure it logs the exception and reports a fixed
 * message instead of throwing.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using LorveZo.Service.Core;
using LorveZo.Service.Core.Dto;
using LorveZo.Service.Core.Entity;
using LorveZo.Service.Repository;
using PagedList;
using AutoMapper;
using LorveZo.Service.Core.Condto;
using System.Linq.Expressions;

namespace LorveZo.Service.Business
{
    /// <summary>
    /// 第三方平台外卖参数设置服务类
    /// </summary>
    public class TakeoutThirdPartSettingsService
    {
        /// <summary>
        /// The repository is obtained once per service instance, and all four methods use it along
        /// with its SaveChanges.
        /// </summary>
        IRepository<TakeoutThirdPartSettingsEntity> _repository = RepositoryFactory<TakeoutThirdPartSettingsEntity>.GetRepository();

        /// <summary>
        /// The maps are registered on AutoMapper's static Mapper, so they must exist before
        /// QueryTakeoutThirdPartSettings or the write methods call Mapper.Map.
        /// </summary>
        public TakeoutThirdPartSettingsService()
        {
            //创建映射关系
            Mapper.CreateMap<TakeoutThirdPartSettingsEntity, LorveZo.Service.Core.Dto.TakeoutThirdPartSettingsDto>();
            Mapper.CreateMap<LorveZo.Service.Core.Dto.TakeoutThirdPartSettingsDto, TakeoutThirdPartSettingsEntity>();
        }

        /// <summary>
        /// 分页查询TakeoutThirdPartSettings列表
        /// </summary>
        /// <param name="TakeoutthirdpartsettingsCondDto"></param>
        /// <returns></returns>
        public BaseDto<PageDto<TakeoutThirdPartSettingsDto>> QueryTakeoutThirdPartSettings(TakeoutThirdPartSettingsCondDto takeoutthirdpartsettingsCondDto)
        {
            BaseDto<PageDto<TakeoutThirdPartSettingsDto>> baseDto = new BaseDto<PageDto<TakeoutThirdPartSettingsDto>>();
            try
            {
                // A null condition skips the query, and neither IsSuccess nor Result is set here.
                if (takeoutthirdpartsettingsCondDto != null)
                {
                    // Sorting by Id is required before EF can page the query. Page numbers start
                    // at 1; for example, 7 rows with PageSize 5 and page 2 return 2 items and
                    // PageCount 2.
                    var pageList = _repository.Query().OrderBy(o => o.Id).ToPagedList(takeoutthirdpartsettingsCondDto.CurrentPageIndex, takeoutthirdpartsettingsCondDto.PageSize);

                    baseDto.IsSuccess = true;
                    var pageDto = new PageDto<TakeoutThirdPartSettingsDto>()
                    {
                        ToalPage = pageList.PageCount,
                        CurrentPageIndex = pageList.PageNumber,
                        PageSize = pageList.PageSize,
                        TotalItem = pageList.TotalItemCount,
                        Items = new List<TakeoutThirdPartSettingsDto>()
                    };

                    // The page is materialised first, and each entity is then mapped with the map
                    // registered in the constructor.
                    pageList.ToList().ForEach(c => pageDto.Items.Add(Mapper.Map<TakeoutThirdPartSettingsDto>(c)));

                    baseDto.Result = pageDto;
                }
            }
            catch (Exception ex)
            {
                // Only this fixed text reaches the caller, while the exception itself is logged.
                string msg = "查询takeout_third_part_settings列表出错";
                LogHelper.Instance.LogError(msg, ex);
                baseDto.IsSuccess = false;
                baseDto.Message = msg;
            }
            return baseDto;
        }

        /// <summary>
        /// 更新TakeoutThirdPartSettings
        /// </summary>
        /// <param name="TakeoutThirdPartSettingsDto"></param>
        /// <returns></returns>
        public BaseDto<int> UpdateTakeoutThirdPartSettings(TakeoutThirdPartSettingsDto takeoutthirdpartsettingsDto)
        {
            BaseDto<int> baseDto = new BaseDto<int>();
            try
            {
                _repository.Update(Mapper.Map<TakeoutThirdPartSettingsEntity>(takeoutthirdpartsettingsDto));
                // Success means SaveChanges reported at least one row; an update that matches no
                // row comes back false with no message.
                baseDto.IsSuccess = _repository.SaveChanges() > 0;
            }
            catch (Exception ex)
            {
                string msg = "更新takeout_third_part_settings出错";
                LogHelper.Instance.LogError(msg, ex);
                baseDto.IsSuccess = false;
                baseDto.Message = msg;
            }
            return baseDto;
        }

        /// <summary>
        /// 插入TakeoutThirdPartSettings
        /// </summary>
        /// <param name="TakeoutThirdPartSettingsDto"></param>
        /// <returns></returns>
        public BaseDto<int> InsertTakeoutThirdPartSettings(TakeoutThirdPartSettingsDto takeoutthirdpartsettingsDto)
        {
            BaseDto<int> baseDto = new BaseDto<int>();
            try
            {
                _repository.Insert(Mapper.Map<TakeoutThirdPartSettingsEntity>(takeoutthirdpartsettingsDto));
                // The inserted entity is written only by this SaveChanges; a failure falls through
                // to the catch.
                baseDto.IsSuccess = _repository.SaveChanges() > 0;
            }
            catch (Exception ex)
            {
                string msg = "添加takeout_third_part_settings出错";
                LogHelper.Instance.LogError(msg, ex);
                baseDto.IsSuccess = false;
                baseDto.Message = msg;
            }
            return baseDto;
        }

        /// <summary>
        /// 删除TakeoutThirdPartSettings
        /// </summary>
        /// <param name="id"></param>
        /// <returns></returns>
        public BaseDto<int> DeleteTakeoutThirdPartSettings(int id)
        {
            BaseDto<int> baseDto = new BaseDto<int>();
            try
            {
                // Only Id is set on the entity handed to Delete, so the key alone selects the row.
                _repository.Delete(new TakeoutThirdPartSettingsEntity { Id = id });
                // Deleting an id that affects no row yields IsSuccess false without a message.
                baseDto.IsSuccess = _repository.SaveChanges() > 0;
            }
            catch (Exception ex)
            {
                string msg = "删除takeout_third_part_settings出错";

                LogHelper.Instance.LogError(msg, ex);
                baseDto.IsSuccess = false;
                baseDto.Message = msg;
            }
            return baseDto;
        }
    }
}
