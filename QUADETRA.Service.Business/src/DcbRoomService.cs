/*
 * Handles paged reading, update, insert and delete of DcbRoomEntity rows, translating to and from
 * DcbRoomDto through AutoMapper. Construction registers the maps both ways and acquires the
 * repository used by all four methods. A query returns one page ordered by Id, together with its
 * page count and total. Each write succeeds only when SaveChanges returns a positive count.
 * Exceptions are logged and surface as IsSuccess false with a fixed message.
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
    /// 充电宝-机柜格子Service
    /// </summary>
    public class DcbRoomService
    {        
	    /// <summary>
	    /// Shared by all four methods and never replaced after the constructor sets it.
	    /// </summary>
	    private IRepository<DcbRoomEntity> _repository;
        
        /// <summary>
        /// 初始化DCB机柜格子服务类
        /// </summary>
        public DcbRoomService()
        {
            // The entity-to-DTO map serves the query and the DTO-to-entity map serves update and
            // insert. Mapping with no registered map would fail, so the registration has to happen
            // here, before any method runs.
            AutoMapper.Mapper.CreateMap<DcbRoomEntity, DcbRoomDto>();
            AutoMapper.Mapper.CreateMap<DcbRoomDto, DcbRoomEntity>();

            this._repository = RepositoryFactory<DcbRoomEntity>.GetRepository(null);
        }

        /// <summary>
        /// 查询充电宝-机柜格子
        /// </summary>
        /// <param name="dcbroomCondDto">DCB机柜格子Condition Dto</param>
        /// <returns></returns>
        public BaseDto<PageDto<DcbRoomDto>> QueryDcbRoom(DcbRoomCondDto dcbroomCondDto)
        {
            BaseDto<PageDto<DcbRoomDto>> result = new BaseDto<PageDto<DcbRoomDto>>();

            try
            {
                if (dcbroomCondDto != null)
                {
                    // No criterion from the condition DTO reaches this query; it contributes only
                    // paging values.
                    var predicate = _repository.Query(null, null, null);
                    // A fixed order by Id means the same page number returns the same rows between
                    // requests. With CurrentPageIndex 2 and PageSize 5 over 12 rows, rows 6 to 10
                    // come back with PageCount 3 and TotalItem 12.
                    var page = predicate.OrderBy(o => o.Id).ToPagedList(dcbroomCondDto.CurrentPageIndex, dcbroomCondDto.PageSize);
                   
					// Success is marked early. An exception while building or mapping the page
					// still resets it to false in the catch.
					result.IsSuccess = true;
                    var pageDto = new PageDto<DcbRoomDto>
                    {
                        ToalPage = page.PageCount,
                        CurrentPageIndex = page.PageNumber,
                        PageSize = page.PageSize,
                        TotalItem = page.TotalItemCount,
                        Items = new List<DcbRoomDto>()
                    };

                    // Each row is mapped separately into the pre-created Items list, so an empty
                    // page yields an empty list rather than null.
                    page.ToList().ForEach(c => pageDto.Items.Add(AutoMapper.Mapper.Map<DcbRoomDto>(c)));
					result.Result = pageDto;
                }
            } 
			catch (Exception ex)
            {
                string message = "查询dcb_room列表出错";
                LogHelper.Instance.LogError(message, ex);
                result.IsSuccess = false;
                result.Message = message;
            }

            return result;
        }

        /// <summary>
        /// 更新充电宝-机柜格子
        /// </summary>
        /// <param name="dcbroomDto">实体对象Json</param>
        /// <returns></returns>
        public BaseDto<int> UpdateDcbRoom(DcbRoomDto dcbroomDto)
        {
            BaseDto<int> result = new BaseDto<int>();

            try
            {
                this._repository.Update(AutoMapper.Mapper.Map<DcbRoomEntity>(dcbroomDto), false);
                // Success depends solely on the count from SaveChanges being above zero; a zero
                // count leaves Message empty.
                result.IsSuccess =  this._repository.SaveChanges() > 0;
            }
            catch (Exception ex)
            {
                string message = "更新dcb_room出错";
                LogHelper.Instance.LogError(message, ex);
                result.IsSuccess = false;
                result.Message = message;
            }

            return result;
        }

        /// <summary>
        /// 插入充电宝-机柜格子
        /// </summary>
        /// <param name="dcbroomDto">实体对象Json</param>
        /// <returns></returns>
        public BaseDto<int> InsertDcbRoom(DcbRoomDto dcbroomDto)
        {
            BaseDto<int> result = new BaseDto<int>();

            try
            {
                this._repository.Insert(AutoMapper.Mapper.Map<DcbRoomEntity>(dcbroomDto));
                // This follows the same rule as update: success only when SaveChanges returns a
                // positive count.
                result.IsSuccess = this._repository.SaveChanges() > 0;
            }
            catch (Exception ex)
            {
                string message = "添加dcb_room出错";
                LogHelper.Instance.LogError(message, ex);
                result.IsSuccess = false;
                result.Message = message;
            }

            return result;
        }

        /// <summary>
        /// 删除充电宝-机柜格子
        /// </summary>
        /// <param name="id">Id</param>
        /// <returns></returns>
        public BaseDto<int> DeleteDcbRoom(int id)
        {
            BaseDto<int> result = new BaseDto<int>();

            try
            {
				// Only the key identifies the row to delete, so a bare entity built from the Id is
				// enough.
				this._repository.Delete(new DcbRoomEntity(){ Id=id});
                result.IsSuccess = this._repository.SaveChanges() > 0;
            }
            catch (Exception ex)
            {
                string message = "删除dcb_room出错";
                LogHelper.Instance.LogError(message, ex);
                result.IsSuccess = false;
                result.Message = message;
            }

            return result;
        }
    }
}
