/*
 * Provides paged reads and single-row insert, update and delete for point-setting rows, plus a
 * lookup of the first row whose Gain_type is "consume". Each CRUD method maps between
 * PointSettingDto and PointSettingEntity with AutoMapper and works through the repository. Each
 * one returns a BaseDto instead of throwing: failures are logged and become IsSuccess false with a
 * fixed message. The consume lookup alone reads through the inherited CurrentDbContext and lets
 * exceptions reach the caller.
 */
using AutoMapper;
using PagedList;
using System;
using System.Collections.Generic;
using System.Data.Entity;
using System.Linq;
using LorveZo.Service.Core;
using LorveZo.Service.Core.Condto;
using LorveZo.Service.Core.Dto;
using LorveZo.Service.Core.Entity;
using LorveZo.Service.Repository;

namespace LorveZo.Service.Business
{
    public class PointSettingService : BaseService<PointSettingEntity>
    {
        private IRepository<PointSettingEntity> _repository;
        /// <summary>
        /// The optional context goes to BaseService, but _repository always comes from
        /// RepositoryFactory, so the CRUD methods never touch the passed context directly.
        /// </summary>
        public PointSettingService(DbContext dbContext = null)
            : base(dbContext)
        {
            // Both directions are needed because reads map entity to DTO and writes map DTO to
            // entity, and they are registered again each time an instance is built.
            Mapper.CreateMap<PointSettingEntity, PointSettingDto>();
            Mapper.CreateMap<PointSettingDto, PointSettingEntity>();
            _repository = RepositoryFactory<PointSettingEntity>.GetRepository();
        }
                
        /// <summary>
        /// A null condition skips the query and returns the BaseDto as constructed, with Result
        /// never assigned and no message. CurrentPageIndex is the one-based page PagedList expects:
        /// with 23 rows and PageSize 10, PageCount is 3 and page 3 holds 3 items.
        /// </summary>
        public BaseDto<PageDto<PointSettingDto>> QueryPointSetting(PointSettingCondDto pointsettingCondDto)
        {
            BaseDto<PageDto<PointSettingDto>> baseDto = new BaseDto<PageDto<PointSettingDto>>();
            try
            {
                if (pointsettingCondDto != null)
                {
                    var query = _repository.Query();

                    // Ordering by Id fixes which rows land on each page; a page index or size
                    // below 1 makes ToPagedList throw, which the catch reports as a failure.
                    var pagedLiquor = query.OrderBy(o => o.Id).ToPagedList(pointsettingCondDto.CurrentPageIndex, pointsettingCondDto.PageSize);

                    baseDto.IsSuccess = true;

                    var result = new PageDto<PointSettingDto>
                    {
                        ToalPage = pagedLiquor.PageCount,
                        CurrentPageIndex = pagedLiquor.PageNumber,
                        PageSize = pagedLiquor.PageSize,
                        TotalItem = pagedLiquor.TotalItemCount,
                        Items = new List<PointSettingDto>()
                    };
                    pagedLiquor.ToList().ForEach(c => result.Items.Add(Mapper.Map<PointSettingDto>(c)));

                    baseDto.Result = result;
                }
            }
            catch (Exception e)
            {
                var msg = "查询c_point_setting列表出错";
                LorveZo.Service.Core.LogHelper.Instance.LogError(msg, e);
                baseDto.IsSuccess = false;
                baseDto.Message = msg;
            }

            return baseDto;
        }
        /// <summary>
        /// IsSuccess is true only when SaveChanges reports at least one affected row, so a save
        /// that changes nothing gives false with no Message.
        /// </summary>
        public BaseDto<int> UpdatePointSetting(PointSettingDto pointsettingDto)
        {
            BaseDto<int> baseDto = new BaseDto<int>();
            try
            {
                var model = Mapper.Map<PointSettingEntity>(pointsettingDto);
                _repository.Update(model, false);
                baseDto.IsSuccess = _repository.SaveChanges() > 0;

            }
            catch (Exception e)
            {
                var msg = "更新c_point_setting出错";
                LorveZo.Service.Core.LogHelper.Instance.LogError(msg, e);
                baseDto.IsSuccess = false;
                baseDto.Message = msg;
            }
            return baseDto;
        }

        public BaseDto<int> InsertPointSetting(PointSettingDto pointsettingDto)
        {
            BaseDto<int> baseDto = new BaseDto<int>();
            try
            {
                var model = Mapper.Map<PointSettingEntity>(pointsettingDto);
                _repository.Insert(model);
                baseDto.IsSuccess = _repository.SaveChanges() > 0;
            }
            catch (Exception e)
            {
                var msg = "添加c_point_setting出错";
                LorveZo.Service.Core.LogHelper.Instance.LogError(msg, e);
                baseDto.IsSuccess = false;
                baseDto.Message = msg;
            }
            return baseDto;
        }
        /// <summary>
        /// Deletes by key alone: the stub entity handed to the repository carries only Id.
        /// </summary>
        public BaseDto<int> DeletePointSetting(int id)
        {
            BaseDto<int> baseDto = new BaseDto<int>();
            try
            {
                _repository.Delete(new PointSettingEntity() { Id = id });
                baseDto.IsSuccess = _repository.SaveChanges() > 0;

            }
            catch (Exception e)
            {
                var msg = "删除c_point_setting出错";
                LorveZo.Service.Core.LogHelper.Instance.LogError(msg, e);
                baseDto.IsSuccess = false;
                baseDto.Message = msg;
            }
            return baseDto;
        }
        /// <summary>
        /// 取出消费的带ID的dto
        /// </summary>
        /// <returns></returns>
        public PointSettingDto GetConsumePointSetting()
        {
            // AsNoTracking leaves the result unattached. The projection reads only the six listed
            // columns. Ordering by Id makes FirstOrDefault pick the lowest-Id consume row, or null
            // when none exists.
            var dto = CurrentDbContext.Set<PointSettingEntity>().AsNoTracking().Where(it => it.Gain_type == "consume").OrderBy(it => it.Id).Select(o => new PointSettingDto 
            {
                 Gain_type = o.Gain_type,
                 User_id = o.User_id,
                 Id = o.Id,
                 Enabled = o.Enabled,
                 Base_level = o.Base_level,
                 Rate = o.Rate
            }).FirstOrDefault();
            return dto;
        }
    }
}
