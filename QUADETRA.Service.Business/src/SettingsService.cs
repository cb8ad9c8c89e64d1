/*
 * Reads and writes settings records through a repository, converting between SettingsEntity and
 * SettingsDto with AutoMapper. Each public method catches any exception, logs it and returns a
 * BaseDto with IsSuccess false and a message, so callers check the flag instead of handling
 * exceptions.
 */
using System;
using System.Collections.Generic;
using System.Linq;

using LorveZo.Service.Core;
using LorveZo.Service.Core.Condto;
using LorveZo.Service.Core.Dto;
using LorveZo.Service.Repository;

using AutoMapper;
using PagedList;
using LorveZo.Service.Core.Entity;

namespace LorveZo.Service.Business
{
    public class SettingsService
    {
        private IRepository<SettingsEntity> _repository;
        /// <summary>
        /// The maps are registered on the static Mapper before any Map call in the methods below,
        /// and they are registered again each time a SettingsService is constructed.
        /// </summary>
        public SettingsService()
        {
            Mapper.CreateMap<SettingsEntity, SettingsDto>();
            Mapper.CreateMap<SettingsDto, SettingsEntity>();
            _repository = RepositoryFactory<SettingsEntity>.GetRepository(null);
        }

        /// <summary>
        /// 查询设置分页列表
        /// </summary>
        /// <param name="settingsCondDto"></param>
        /// <returns></returns>
        public BaseDto<PageDto<SettingsDto>> QuerySettings(SettingsCondDto settingsCondDto)
        {
            var result = new BaseDto<PageDto<SettingsDto>>();
            try
            {
                // A null condition skips the query and returns the BaseDto untouched, with no
                // Result and no Message set.
                if (settingsCondDto != null)
                {
                    
                    // Ordering by Name gives pages a stable order. Entity Framework also refuses
                    // to skip rows from an unordered query, which ToPagedList does for later
                    // pages.
                    var settings = _repository.Query().OrderBy(o => o.Name);

                    // Page numbers start at 1: page 2 with size 10 holds items 11 to 20. A page
                    // index or size below 1 makes PagedList throw, and that exception lands in the
                    // catch below.
                    var pageResult = settings.ToPagedList(settingsCondDto.CurrentPageIndex, settingsCondDto.PageSize);

                    result.IsSuccess = true;
                    var pageDto = new PageDto<SettingsDto>
                        {
                            ToalPage = pageResult.PageCount,
                            CurrentPageIndex = pageResult.PageNumber,
                            PageSize = pageResult.PageSize,
                            TotalItem = pageResult.TotalItemCount,
                            Items = new List<SettingsDto>()
                        };
                    pageResult.ToList().ForEach(o => pageDto.Items.Add(Mapper.Map<SettingsDto>(o)));
                    result.Result = pageDto;

                }
            }
            catch (Exception e)
            {
                var msg = "查询settings列表出错";
                LogHelper.Instance.LogError(msg, e);
                result.IsSuccess = false;
                result.Message = msg;
            }
            return result;
        }
        /// <summary>
        /// 编辑设置
        /// </summary>
        /// <param name="settingsDto"></param>
        /// <returns></returns>
        public BaseDto<int> UpdateSettings(SettingsDto settingsDto)
        {
            var result = new BaseDto<int>();
            try
            {

                _repository.Update(Mapper.Map<SettingsEntity>(settingsDto), false);
                
                // Success means at least one row was saved; an update that saves no rows returns
                // false without a message.
                result.IsSuccess = _repository.SaveChanges() > 0;

            }
            catch (Exception e)
            {
                var msg = "更新settings出错";
                LogHelper.Instance.LogError(msg, e);
                result.IsSuccess = false;
                result.Message = msg;
            }
            return result;
        }

        /// <summary>
        /// 添加设置
        /// </summary>
        /// <param name="settingsDto"></param>
        /// <returns></returns>
        public BaseDto<int> InsertSettings(SettingsDto settingsDto)
        {
            var result = new BaseDto<int>();
            try
            {

                _repository.Insert(Mapper.Map<SettingsEntity>(settingsDto));

                result.IsSuccess = _repository.SaveChanges() > 0;

            }
            catch (Exception e)
            {
                var msg = "添加settings出错";
                LogHelper.Instance.LogError(msg, e);
                result.IsSuccess = false;
                result.Message = msg;
            }
            return result;
        }

        /// <summary>
        /// 删除设置
        /// </summary>
        /// <param name="name"></param>
        /// <returns></returns>
        public BaseDto<int> DeleteSettings(string name)
        {
            var result = new BaseDto<int>();
            try
            {

                // Only Name is set on the entity passed to Delete, so the row is picked by name
                // without being loaded first.
                _repository.Delete(new SettingsEntity() { Name = name });

                result.IsSuccess = _repository.SaveChanges() > 0;

            }
            catch (Exception e)
            {
                var msg = "删除settings出错";
                LogHelper.Instance.LogError(msg, e);
                result.IsSuccess = false;
                result.Message = msg;
            }
            return result;
        }

    }
}
