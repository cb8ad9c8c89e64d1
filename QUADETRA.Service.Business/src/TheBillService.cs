/*
 * Provides CRUD access to bill records using a repository that RepositoryFactory creates for each
 * service instance. AutoMapper maps are registered in both directions in the constructor, so the
 * paged query can return TheBillDto items and update and insert can accept them. Every method
 * wraps its outcome in a BaseDto, and on failure it logs the exception and reports a fixed message
 * instead of throwing.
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
    /// 账单记录服务类
    /// </summary>
    public class TheBillService
    {
        /// <summary>
        /// Each service instance holds its own repository, and that repository's SaveChanges
        /// commits the writes below.
        /// </summary>
        IRepository<TheBillEntity> _repository = RepositoryFactory<TheBillEntity>.GetRepository();

        public TheBillService()
        {
            //创建映射关系
            Mapper.CreateMap<TheBillEntity, LorveZo.Service.Core.Dto.TheBillDto>();
            // The DTO-to-entity map is used by UpdateTheBill and InsertTheBill; the other
            // direction is used by QueryTheBill.
            Mapper.CreateMap<LorveZo.Service.Core.Dto.TheBillDto, TheBillEntity>();
        }

        /// <summary>
        /// 分页查询TheBill列表
        /// </summary>
        /// <param name="TheBillCondDto"></param>
        /// <returns></returns>
        public BaseDto<PageDto<TheBillDto>> QueryTheBill(TheBillCondDto thebillCondDto)
        {
            BaseDto<PageDto<TheBillDto>> baseDto = new BaseDto<PageDto<TheBillDto>>();
            try
            {
                // With a null condition no query runs and the result is returned without IsSuccess
                // or Result being set here.
                if (thebillCondDto != null)
                {
                    // Ordering by Id lets EF page the query; PagedList pages start at 1, so page 1
                    // with PageSize 10 returns rows 1 to 10 of the ordered set.
                    var pageList = _repository.Query().OrderBy(o => o.Id).ToPagedList(thebillCondDto.CurrentPageIndex, thebillCondDto.PageSize);

                    baseDto.IsSuccess = true;
                    var pageDto = new PageDto<TheBillDto>()
                    {
                        ToalPage = pageList.PageCount,
                        CurrentPageIndex = pageList.PageNumber,
                        PageSize = pageList.PageSize,
                        TotalItem = pageList.TotalItemCount,
                        Items = new List<TheBillDto>()
                    };

                    // The page is loaded with ToList before each entity is mapped into a
                    // TheBillDto.
                    pageList.ToList().ForEach(c => pageDto.Items.Add(Mapper.Map<TheBillDto>(c)));

                    baseDto.Result = pageDto;
                }
            }
            catch (Exception ex)
            {
                string msg = "查询the_bill列表出错";
                LogHelper.Instance.LogError(msg, ex);
                baseDto.IsSuccess = false;
                baseDto.Message = msg;
            }
            return baseDto;
        }

        /// <summary>
        /// 更新TheBill
        /// </summary>
        /// <param name="TheBillDto"></param>
        /// <returns></returns>
        public BaseDto<int> UpdateTheBill(TheBillDto thebillDto)
        {
            BaseDto<int> baseDto = new BaseDto<int>();
            try
            {
                _repository.Update(Mapper.Map<TheBillEntity>(thebillDto));
                // Success requires SaveChanges to report more than zero affected rows.
                baseDto.IsSuccess = _repository.SaveChanges() > 0;
            }
            catch (Exception ex)
            {
                string msg = "更新the_bill出错";
                LogHelper.Instance.LogError(msg, ex);
                baseDto.IsSuccess = false;
                baseDto.Message = msg;
            }
            return baseDto;
        }

        /// <summary>
        /// 插入TheBill
        /// </summary>
        /// <param name="TheBillDto"></param>
        /// <returns></returns>
        public BaseDto<int> InsertTheBill(TheBillDto thebillDto)
        {
            BaseDto<int> baseDto = new BaseDto<int>();
            try
            {
                _repository.Insert(Mapper.Map<TheBillEntity>(thebillDto));
                // A failed insert is logged and returned as IsSuccess false with the fixed message
                // below.
                baseDto.IsSuccess = _repository.SaveChanges() > 0;
            }
            catch (Exception ex)
            {
                string msg = "添加the_bill出错";
                LogHelper.Instance.LogError(msg, ex);
                baseDto.IsSuccess = false;
                baseDto.Message = msg;
            }
            return baseDto;
        }

        /// <summary>
        /// 删除TheBill
        /// </summary>
        /// <param name="id"></param>
        /// <returns></returns>
        public BaseDto<int> DeleteTheBill(int id)
        {
            BaseDto<int> baseDto = new BaseDto<int>();
            try
            {
                // The entity passed to Delete carries only Id, so the row is chosen by key alone.
                _repository.Delete(new TheBillEntity { Id = id });
                // When the id affects no row, IsSuccess is false and no message is set.
                baseDto.IsSuccess = _repository.SaveChanges() > 0;
            }
            catch (Exception ex)
            {
                // Only this fixed text reaches the caller, while the exception detail goes to the
                // log.
                string msg = "删除the_bill出错";

                LogHelper.Instance.LogError(msg, ex);
                baseDto.IsSuccess = false;
                baseDto.Message = msg;
            }
            return baseDto;
        }
    }
}
