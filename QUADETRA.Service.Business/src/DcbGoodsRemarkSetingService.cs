/*
 * Provides paged reading, update, insert and delete of DcbGoodsRemarkSetingEntity rows, converting
 * to and from DcbGoodsRemarkSetingDto with AutoMapper. The constructor registers both mapping
 * directions and gets the repository that all four methods share. Every method reports through a
 * BaseDto. A write counts as successful only when SaveChanges returns a positive number. Any
 * exception is logged, and the caller gets IsSuccess false plus a fixed message.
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
    /// 充电宝-商品备注设置Service
    /// </summary>
    public class DcbGoodsRemarkSetingService
    {        
	    /// <summary>
	    /// Assigned once in the constructor. Each write method stages its change here and calls
	    /// SaveChanges straight after.
	    /// </summary>
	    private IRepository<DcbGoodsRemarkSetingEntity> _repository;
        
        public DcbGoodsRemarkSetingService()
        {
            // Both directions are needed: the query maps entities to DTOs, while update and insert
            // map DTOs back to entities. The maps go into AutoMapper's static configuration, so
            // they must exist before any method below runs.
            AutoMapper.Mapper.CreateMap<DcbGoodsRemarkSetingEntity, DcbGoodsRemarkSetingDto>();
            AutoMapper.Mapper.CreateMap<DcbGoodsRemarkSetingDto, DcbGoodsRemarkSetingEntity>();

            this._repository = RepositoryFactory<DcbGoodsRemarkSetingEntity>.GetRepository(null);
        }

        /// <summary>
        /// 查询充电宝-商品备注设置
        /// </summary>
        /// <returns></returns>
        public BaseDto<PageDto<DcbGoodsRemarkSetingDto>> QueryDcbGoodsRemarkSeting(DcbGoodsRemarkSetingCondDto dcbgoodsremarksetingCondDto)
        {
            BaseDto<PageDto<DcbGoodsRemarkSetingDto>> result = new BaseDto<PageDto<DcbGoodsRemarkSetingDto>>();

            try
            {
                // A null condition skips the query entirely, so the result returns with IsSuccess
                // never set, no Result and no Message.
                if (dcbgoodsremarksetingCondDto != null)
                {
                    // The condition DTO adds no filter here; only its paging fields are read on
                    // the next line.
                    var predicate = _repository.Query(null, null, null);
                    // Ordering by Id first keeps page contents stable across requests. ToPagedList
                    // treats the index as 1-based and throws when the index or size is below 1,
                    // which ends in the catch below. For example, index 3 and size 10 over 23 rows
                    // skips 20, returns 3 items and reports 3 pages.
                    var page = predicate.OrderBy(o => o.Id).ToPagedList(dcbgoodsremarksetingCondDto.CurrentPageIndex, dcbgoodsremarksetingCondDto.PageSize);
                   
					// This is set before the items are mapped; if mapping throws, the catch sets
					// it back to false.
					result.IsSuccess = true;
                    var pageDto = new PageDto<DcbGoodsRemarkSetingDto>
                    {
                        ToalPage = page.PageCount,
                        CurrentPageIndex = page.PageNumber,
                        PageSize = page.PageSize,
                        TotalItem = page.TotalItemCount,
                        Items = new List<DcbGoodsRemarkSetingDto>()
                    };

                    page.ToList().ForEach(c => pageDto.Items.Add(AutoMapper.Mapper.Map<DcbGoodsRemarkSetingDto>(c)));
					result.Result = pageDto;
                }
            } 
			catch (Exception ex)
            {
                string message = "查询dcb_goods_remark_seting列表出错";
                LogHelper.Instance.LogError(message, ex);
                result.IsSuccess = false;
                result.Message = message;
            }

            return result;
        }

        /// <summary>
        /// 更新充电宝-goods_remark_seting
        /// </summary>
        /// <param name="dcbgoodsremarksetingDto">实体对象Json</param>
        /// <returns></returns>
        public BaseDto<int> UpdateDcbGoodsRemarkSeting(DcbGoodsRemarkSetingDto dcbgoodsremarksetingDto)
        {
            BaseDto<int> result = new BaseDto<int>();

            try
            {
                this._repository.Update(AutoMapper.Mapper.Map<DcbGoodsRemarkSetingEntity>(dcbgoodsremarksetingDto), false);
                // A save reporting zero changes gives IsSuccess false with Message unset, which
                // callers can tell apart from the exception path.
                result.IsSuccess =  this._repository.SaveChanges() > 0;
            }
            catch (Exception ex)
            {
                string message = "更新dcb_goods_remark_seting出错";
                LogHelper.Instance.LogError(message, ex);
                result.IsSuccess = false;
                result.Message = message;
            }

            return result;
        }

        /// <summary>
        /// 插入充电宝-goods_remark_seting
        /// </summary>
        /// <param name="dcbgoodsremarksetingDto">实体对象Json</param>
        /// <returns></returns>
        public BaseDto<int> InsertDcbGoodsRemarkSeting(DcbGoodsRemarkSetingDto dcbgoodsremarksetingDto)
        {
            BaseDto<int> result = new BaseDto<int>();

            try
            {
                this._repository.Insert(AutoMapper.Mapper.Map<DcbGoodsRemarkSetingEntity>(dcbgoodsremarksetingDto));
                result.IsSuccess = this._repository.SaveChanges() > 0;
            }
            catch (Exception ex)
            {
                string message = "添加dcb_goods_remark_seting出错";
                LogHelper.Instance.LogError(message, ex);
                result.IsSuccess = false;
                result.Message = message;
            }

            return result;
        }

        /// <summary>
        /// 删除充电宝-商品备注设置
        /// </summary>
        /// <param name="id">Id</param>
        /// <returns></returns>
        public BaseDto<int> DeleteDcbGoodsRemarkSeting(int id)
        {
            BaseDto<int> result = new BaseDto<int>();

            try
            {
				// Deleting needs only the key, so the code builds a new entity holding just this
				// Id rather than loading the row first.
				this._repository.Delete(new DcbGoodsRemarkSetingEntity(){ Id=id});
                result.IsSuccess = this._repository.SaveChanges() > 0;
            }
            catch (Exception ex)
            {
                string message = "删除dcb_goods_remark_seting出错";
                LogHelper.Instance.LogError(message, ex);
                result.IsSuccess = false;
                result.Message = message;
            }

            return result;
        }
    }
}
