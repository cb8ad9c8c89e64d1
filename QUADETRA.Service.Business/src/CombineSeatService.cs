/*
 * Gives paged listing and single-row insert, update and delete for combine-seat records, mapping
 * CombineSeatEntity to and from CombineSeatDto with AutoMapper. Data access goes through the
 * Repository inherited from BaseService, which is built from the optional DbContext given to the
 * constructor, so a caller can pass a context it already holds. Failures are logged and returned
 * as IsSuccess false with a fixed message rather than thrown.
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
using System.Data.Entity;
using System.Transactions;
using LorveZo.Service.Repository;

namespace LorveZo.Service.Business
{
    public class CombineSeatService : BaseService<CombineSeatEntity>
    {
        /// <summary>
        /// A null dbContext is passed on unchanged; the base class decides which context Repository
        /// then uses.
        /// </summary>
        public CombineSeatService(DbContext dbContext = null)
            : base(dbContext)
        {            
             //实体配置
            Mapper.CreateMap<CombineSeatEntity, CombineSeatDto>();
            Mapper.CreateMap<CombineSeatDto, CombineSeatEntity>();
        }

        public BaseDto<PageDto<CombineSeatDto>> QueryCombineSeat(CombineSeatCondDto combineseatCondDto)
        {
            var baseDto = new BaseDto<PageDto<CombineSeatDto>>();
            try
            {
                if (combineseatCondDto != null)
                {
                    var query = Repository.Query();
                    // Ordering by Id gives Entity Framework a fixed order to skip rows in. A page
                    // index or size under 1 makes ToPagedList throw, and the error is reported
                    // through the catch.
                    var result = query.OrderBy(o=>o.Id).ToPagedList(combineseatCondDto.CurrentPageIndex, combineseatCondDto.PageSize);
                    
                    baseDto.IsSuccess = true;
                    // The page metadata is copied from the paged list. For example, 45 rows at
                    // size 20 give PageCount 3 and TotalItemCount 45.
                    var page = new PageDto<CombineSeatDto>{ToalPage = result.PageCount, CurrentPageIndex = result.PageNumber, PageSize = result.PageSize,TotalItem = result.TotalItemCount,Items = new List<CombineSeatDto>()};
                    result.ToList().ForEach(c=>page.Items.Add(Mapper.Map<CombineSeatDto>(c)));
                    baseDto.Result = page;
                }
            }
            catch (Exception ex)
            {
                var msg = "查询c_combine_seat列表出错";
                LogHelper.Instance.LogError(msg, ex);
                baseDto.IsSuccess = false;
                baseDto.Message = msg;
            }
            return baseDto;
        }


        public BaseDto<int> UpdateCombineSeat(CombineSeatDto combineseatDto)
        {
            var baseDto = new BaseDto<int>();
            try
            {
                Repository.Update(Mapper.Map<CombineSeatEntity>(combineseatDto));
                
                // IsSuccess is true only if the save affected at least one row; Result stays
                // unset.
                baseDto.IsSuccess=Repository.SaveChanges() > 0;
            }
            catch (Exception ex)
            {
                var msg = "更新c_combine_seat出错";
                LogHelper.Instance.LogError(msg, ex);
                  baseDto.IsSuccess = false;
                baseDto.Message = msg;
            }
            return baseDto;
        }

        public BaseDto<int> InsertCombineSeat(CombineSeatDto combineseatDto)
        {
            var baseDto = new BaseDto<int>();
            try
            {
                Repository.Insert(Mapper.Map<CombineSeatEntity>(combineseatDto));
                
                baseDto.IsSuccess=Repository.SaveChanges() > 0;
            }
            catch (Exception ex)
            {
                var msg = "添加c_combine_seat出错";
                LogHelper.Instance.LogError(msg, ex);
                baseDto.IsSuccess = false;
                baseDto.Message = msg;
            }
            return baseDto;
        }

        public BaseDto<int> DeleteCombineSeat(int id)
        {
            var baseDto = new BaseDto<int>();
            try
            {
                // Only the key is filled in, so the delete is addressed by Id alone.
                Repository.Delete(new CombineSeatEntity{Id = id});
                
                baseDto.IsSuccess= Repository.SaveChanges() > 0;
            }
            catch (Exception ex)
            {
                // The caller sees only this fixed text; the exception detail goes to the log
                // alone.
                var msg = "删除c_combine_seat出错";
                LogHelper.Instance.LogError(msg, ex);
                baseDto.IsSuccess = false;
                baseDto.Message = msg;
            }
            return baseDto;
        }

    }
}
