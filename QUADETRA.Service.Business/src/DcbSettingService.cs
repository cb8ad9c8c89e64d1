/*
 * Handles paged reading, update, insert and delete of DcbSettingEntity rows, with DcbSettingDto as
 * the exchanged shape. The constructor must run first, because it registers the AutoMapper maps
 * and obtains the repository every method uses. Reading returns one Id-ordered page plus totals in
 * a PageDto. Each write saves at once and counts as successful only when SaveChanges returns more
 * than zero. Exceptions are logged, and the caller receives IsSuccess false with a fixed message.
 */
using System.Collections.Generic;
using System.Linq;
using PagedList;
using LorveZo.Service.Core;
using LorveZo.Service.Core.Condto;
using LorveZo.Service.Core.Dto;
using LorveZo.Service.Core.Entity;
using LorveZo.Service.Repository;
using System;

namespace LorveZo.Service.Business
{
    /// <summary>
    /// 充电宝-充电宝配置Service
    /// </summary>
    public class DcbSettingService
    {        
	    /// <summary>
	    /// Obtained in the constructor and used by every method for both staging and saving
	    /// changes.
	    /// </summary>
	    private IRepository<DcbSettingEntity> _repository;
        
        public DcbSettingService()
        {
            // Registers the entity-to-DTO map used by the query and the DTO-to-entity map used by
            // update and insert. The registration is global and runs again with every new
            // instance.
            AutoMapper.Mapper.CreateMap<DcbSettingEntity, DcbSettingDto>();
            AutoMapper.Mapper.CreateMap<DcbSettingDto, DcbSettingEntity>();

            this._repository = RepositoryFactory<DcbSettingEntity>.GetRepository(null);
        }

        /// <summary>
        /// 查询充电宝-充电宝配置
        /// </summary>
        /// <returns></returns>
        public BaseDto<PageDto<DcbSettingDto>> QueryDcbSetting(DcbSettingCondDto dcbsettingCondDto)
        {
            BaseDto<PageDto<DcbSettingDto>> result = new BaseDto<PageDto<DcbSettingDto>>();

            try
            {
                // With a null condition nothing is queried, and the caller gets a BaseDto whose
                // IsSuccess was never set and whose Result is absent.
                if (dcbsettingCondDto != null)
                {
                    var predicate = _repository.Query(null, null, null);
                    // The page index is 1-based. Index 1 with size 50 returns the first 50 rows by
                    // Id, and a size of 0 makes ToPagedList throw, which leads to the failure
                    // result.
                    var page = predicate.OrderBy(o => o.Id).ToPagedList(dcbsettingCondDto.CurrentPageIndex, dcbsettingCondDto.PageSize);
                   
					result.IsSuccess = true;
                    var pageDto = new PageDto<DcbSettingDto>
                    {
                        ToalPage = page.PageCount,
                        CurrentPageIndex = page.PageNumber,
                        PageSize = page.PageSize,
                        TotalItem = page.TotalItemCount,
                        Items = new List<DcbSettingDto>()
                    };

                    // Running ToList executes the page query, and each entity is converted with
                    // the map registered in the constructor.
                    page.ToList().ForEach(c => pageDto.Items.Add(AutoMapper.Mapper.Map<DcbSettingDto>(c)));
					result.Result = pageDto;
                }
            } 
			catch (Exception ex)
            {
                string message = "查询c_dcb_setting列表出错";
                LogHelper.Instance.LogError(message, ex);
                result.IsSuccess = false;
                result.Message = message;
            }

            return result;
        }

        /// <summary>
        /// 更新充电宝-dcb_setting
        /// </summary>
        /// <param name="dcbsettingDto">实体对象Json</param>
        /// <returns></returns>
        public BaseDto<int> UpdateDcbSetting(DcbSettingDto dcbsettingDto)
        {
            BaseDto<int> result = new BaseDto<int>();

            try
            {
                this._repository.Update(AutoMapper.Mapper.Map<DcbSettingEntity>(dcbsettingDto), false);
                // A zero count from SaveChanges gives IsSuccess false without a Message, unlike
                // the exception path.
                result.IsSuccess =  this._repository.SaveChanges() > 0;
            }
            catch (Exception ex)
            {
                string message = "更新c_dcb_setting出错";
                LogHelper.Instance.LogError(message, ex);
                result.IsSuccess = false;
                result.Message = message;
            }

            return result;
        }

        /// <summary>
        /// 插入充电宝-dcb_setting
        /// </summary>
        /// <param name="dcbsettingDto">实体对象Json</param>
        /// <returns></returns>
        public BaseDto<int> InsertDcbSetting(DcbSettingDto dcbsettingDto)
        {
            BaseDto<int> result = new BaseDto<int>();

            try
            {
                this._repository.Insert(AutoMapper.Mapper.Map<DcbSettingEntity>(dcbsettingDto));
                // Nothing reaches storage until this call; success requires a positive count.
                result.IsSuccess = this._repository.SaveChanges() > 0;
            }
            catch (Exception ex)
            {
                string message = "添加c_dcb_setting出错";
                LogHelper.Instance.LogError(message, ex);
                result.IsSuccess = false;
                result.Message = message;
            }

            return result;
        }

        /// <summary>
        /// 删除充电宝-充电宝配置
        /// </summary>
        /// <param name="id">Id</param>
        /// <returns></returns>
        public BaseDto<int> DeleteDcbSetting(int id)
        {
            BaseDto<int> result = new BaseDto<int>();

            try
            {
				// A new entity holding only the Id stands for the row to remove, so the row is
				// never read before deletion.
				this._repository.Delete(new DcbSettingEntity(){ Id=id});
                result.IsSuccess = this._repository.SaveChanges() > 0;
            }
            catch (Exception ex)
            {
                string message = "删除c_dcb_setting出错";
                LogHelper.Instance.LogError(message, ex);
                result.IsSuccess = false;
                result.Message = message;
            }

            return result;
        }
    }
}
