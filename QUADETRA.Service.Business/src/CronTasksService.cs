/*
 * Lists cron task records page by page and inserts, updates or deletes single records, mapping
 * CronTasksEntity to and from CronTasksDto with AutoMapper. One repository obtained in the
 * constructor serves every call. Each method wraps its work so that a failure is logged and
 * returned as IsSuccess false with a fixed message instead of an exception.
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

namespace LorveZo.Service.Business {
    public class CronTasksService {

        /// <summary>
        /// Obtained with no context argument, once per service instance.
        /// </summary>
        private IRepository<CronTasksEntity> _repository;

		/// <summary>
		/// The two maps go into AutoMapper's static configuration, which every Map call below
		/// depends on; each new instance registers them again.
		/// </summary>
		public CronTasksService()
        {
             //实体配置
            Mapper.CreateMap<CronTasksEntity, CronTasksDto>();
            Mapper.CreateMap<CronTasksDto, CronTasksEntity>();
            _repository = RepositoryFactory<CronTasksEntity>.GetRepository();
        }

        public BaseDto<PageDto<CronTasksDto>> QueryCronTasks(CronTasksCondDto crontasksCondDto)
        {
            var baseDto = new BaseDto<PageDto<CronTasksDto>>();
            try
            {
                // With no condition nothing is queried, and the returned object carries no page.
                if (crontasksCondDto != null)
                {
                    var query = _repository.Query();
                    // Paging requires the OrderBy. For example, index 1 with size 50 over 7 rows
                    // returns all 7 rows on one page with PageCount 1. An index or size below 1
                    // makes ToPagedList throw.
                    var result = query.OrderBy(o=>o.Id).ToPagedList(crontasksCondDto.CurrentPageIndex, crontasksCondDto.PageSize);
                    
                    baseDto.IsSuccess = true;
                    var page = new PageDto<CronTasksDto>{ToalPage = result.PageCount, CurrentPageIndex = result.PageNumber, PageSize = result.PageSize,TotalItem = result.TotalItemCount,Items = new List<CronTasksDto>()};
                    // The page query runs once at ToList, and then each row is mapped to a DTO.
                    result.ToList().ForEach(c=>page.Items.Add(Mapper.Map<CronTasksDto>(c)));
                    baseDto.Result = page;
                }
            }
            catch (Exception ex)
            {
                var msg = "查询cron_tasks列表出错";
                LogHelper.Instance.LogError(msg, ex);
                baseDto.IsSuccess = false;
                baseDto.Message = msg;
            }
            return baseDto;
        }


        public BaseDto<int> UpdateCronTasks(CronTasksDto crontasksDto)
        {
            var baseDto = new BaseDto<int>();
            try
            {
                //通过API更新数据库时，直接提交事务
                _repository.Update(Mapper.Map<CronTasksEntity>(crontasksDto));
                
                // SaveChanges returning 0 counts as failure, but no message is set; Result is not
                // used.
                baseDto.IsSuccess= _repository.SaveChanges() > 0;
            }
            catch (Exception ex)
            {
                var msg = "更新cron_tasks出错";
                LogHelper.Instance.LogError(msg, ex);
                  baseDto.IsSuccess = false;
                baseDto.Message = msg;
            }
            return baseDto;
        }

        public BaseDto<int> InsertCronTasks(CronTasksDto crontasksDto)
        {
            var baseDto = new BaseDto<int>();
            try
            {
                //通过API更新数据库时，直接提交事务
                _repository.Insert(Mapper.Map<CronTasksEntity>(crontasksDto));
                
                baseDto.IsSuccess= _repository.SaveChanges() > 0;
            }
            catch (Exception ex)
            {
                var msg = "添加cron_tasks出错";
                LogHelper.Instance.LogError(msg, ex);
                baseDto.IsSuccess = false;
                baseDto.Message = msg;
            }
            return baseDto;
        }

        public BaseDto<int> DeleteCronTasks(int id)
        {
            var baseDto = new BaseDto<int>();
            try
            {
                //通过API更新数据库时，直接提交事务
                _repository.Delete(new CronTasksEntity{Id = id});
                
                // The entity given to Delete carries only Id, so the record is addressed by key
                // alone.
                baseDto.IsSuccess= _repository.SaveChanges() > 0;
            }
            catch (Exception ex)
            {
                // Only this fixed text reaches the caller, while the exception itself is logged.
                var msg = "删除cron_tasks出错";
                LogHelper.Instance.LogError(msg, ex);
                baseDto.IsSuccess = false;
                baseDto.Message = msg;
            }
            return baseDto;
        }


    }
}
