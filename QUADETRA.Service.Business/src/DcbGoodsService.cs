/*
 * Provides paged reading, update, insert and delete of DcbGoodsEntity rows, with DcbGoodsDto as
 * the shape callers send and receive. The constructor registers two AutoMapper maps and obtains
 * the repository before any method can run. Queries page an Id-ordered set and copy paging figures
 * into a PageDto. Writes stage one change and succeed only if SaveChanges returns more than zero.
 * Failures are logged and returned as IsSuccess false with a fixed message.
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
    /// 充电宝-商品Service
    /// </summary>
    public class DcbGoodsService
    {        
	    private IRepository<DcbGoodsEntity> _repository;
        
        public DcbGoodsService()
        {
            AutoMapper.Mapper.CreateMap<DcbGoodsEntity, DcbGoodsDto>();
            AutoMapper.Mapper.CreateMap<DcbGoodsDto, DcbGoodsEntity>();

            // Every method below works through this one repository, so any change staged by one
            // method is saved by that same method's SaveChanges call.
            this._repository = RepositoryFactory<DcbGoodsEntity>.GetRepository(null);
        }

        /// <summary>
        /// 查询充电宝-商品
        /// </summary>
        /// <returns></returns>
        public BaseDto<PageDto<DcbGoodsDto>> QueryDcbGoods(DcbGoodsCondDto dcbgoodsCondDto)
        {
            BaseDto<PageDto<DcbGoodsDto>> result = new BaseDto<PageDto<DcbGoodsDto>>();

            try
            {
                // The query runs only for a non-null condition; otherwise the returned BaseDto
                // carries no page and IsSuccess is never assigned.
                if (dcbgoodsCondDto != null)
                {
                    var predicate = _repository.Query(null, null, null);
                    // Only CurrentPageIndex and PageSize are taken from the condition. With 45
                    // rows and size 20, page 1 holds items 1 to 20, page 3 holds items 41 to 45,
                    // and PageCount is 3. An index of 0 makes ToPagedList throw.
                    var page = predicate.OrderBy(o => o.Id).ToPagedList(dcbgoodsCondDto.CurrentPageIndex, dcbgoodsCondDto.PageSize);
                   
					result.IsSuccess = true;
                    var pageDto = new PageDto<DcbGoodsDto>
                    {
                        ToalPage = page.PageCount,
                        CurrentPageIndex = page.PageNumber,
                        PageSize = page.PageSize,
                        TotalItem = page.TotalItemCount,
                        Items = new List<DcbGoodsDto>()
                    };

                    // Materialising the page runs its query. Each entity then becomes a DTO
                    // through the map registered in the constructor.
                    page.ToList().ForEach(c => pageDto.Items.Add(AutoMapper.Mapper.Map<DcbGoodsDto>(c)));
					result.Result = pageDto;
                }
            } 
			catch (Exception ex)
            {
                string message = "查询dcb_goods列表出错";
                // The exception itself goes only to the log; the caller sees the fixed text in
                // Message.
                LogHelper.Instance.LogError(message, ex);
                result.IsSuccess = false;
                result.Message = message;
            }

            return result;
        }

        /// <summary>
        /// 更新充电宝-商品
        /// </summary>
        /// <param name="dcbgoodsDto">实体对象Json</param>
        /// <returns></returns>
        public BaseDto<int> UpdateDcbGoods(DcbGoodsDto dcbgoodsDto)
        {
            BaseDto<int> result = new BaseDto<int>();

            try
            {
                // The DTO is mapped to a new entity, so every mapped field, including ones the
                // caller left at defaults, is handed to Update.
                this._repository.Update(AutoMapper.Mapper.Map<DcbGoodsEntity>(dcbgoodsDto), false);
                result.IsSuccess =  this._repository.SaveChanges() > 0;
            }
            catch (Exception ex)
            {
                string message = "更新dcb_goods出错";
                LogHelper.Instance.LogError(message, ex);
                result.IsSuccess = false;
                result.Message = message;
            }

            return result;
        }

        /// <summary>
        /// 插入充电宝-商品
        /// </summary>
        /// <param name="dcbgoodsDto">实体对象Json</param>
        /// <returns></returns>
        public BaseDto<int> InsertDcbGoods(DcbGoodsDto dcbgoodsDto)
        {
            BaseDto<int> result = new BaseDto<int>();

            try
            {
                // Insert receives a freshly mapped entity; nothing is stored until SaveChanges on
                // the next line.
                this._repository.Insert(AutoMapper.Mapper.Map<DcbGoodsEntity>(dcbgoodsDto));
                result.IsSuccess = this._repository.SaveChanges() > 0;
            }
            catch (Exception ex)
            {
                string message = "添加dcb_goods出错";
                LogHelper.Instance.LogError(message, ex);
                result.IsSuccess = false;
                result.Message = message;
            }

            return result;
        }

        /// <summary>
        /// 删除充电宝-商品
        /// </summary>
        /// <param name="id">Id</param>
        /// <returns></returns>
        public BaseDto<int> DeleteDcbGoods(int id)
        {
            BaseDto<int> result = new BaseDto<int>();

            try
            {
				// The entity passed here carries only the Id; its other fields stay at their
				// defaults.
				this._repository.Delete(new DcbGoodsEntity(){ Id=id});
                result.IsSuccess = this._repository.SaveChanges() > 0;
            }
            catch (Exception ex)
            {
                string message = "删除dcb_goods出错";
                LogHelper.Instance.LogError(message, ex);
                result.IsSuccess = false;
                result.Message = message;
            }

            return result;
        }
    }
}
