/*
 * Reads a page of CartsEntity rows and updates, inserts or deletes one row at a time for callers
 * using CartsDto. The constructor registers AutoMapper maps both ways and sets up the shared
 * repository, which every method needs. The query maps each entity on the page to a DTO; writes
 * map the DTO to an entity, call the repository and commit through SaveChanges. Exceptions are
 * caught, logged with a fixed message and returned as a failed BaseDto instead of being rethrown.
 */
using AutoMapper;
using LorveZo.Service.Core.Condto;
using LorveZo.Service.Core.Dto;
using LorveZo.Service.Core.Entity;
using LorveZo.Service.Core;
using LorveZo.Service.Repository;
using System.Collections.Generic;
using System.Linq;
using System;
using PagedList;

namespace LorveZo.Service.Business
{
    public class CartsService
    {
        /// <summary>
        /// Filled by the constructor; every method reads from or writes through it.
        /// </summary>
        private IRepository<LorveZo.Service.Core.Entity.CartsEntity> _repository = null;

        public CartsService()
        {
            // These static Mapper registrations repeat on every construction and must exist before
            // any Map call in this class.
            Mapper.CreateMap<LorveZo.Service.Core.Entity.CartsEntity, LorveZo.Service.Core.Dto.CartsDto>();
            Mapper.CreateMap<LorveZo.Service.Core.Dto.CartsDto, LorveZo.Service.Core.Entity.CartsEntity>();

            // With a null argument the factory decides which context backs this repository.
            this._repository = RepositoryFactory<LorveZo.Service.Core.Entity.CartsEntity>.GetRepository(null);
        }

        public BaseDto<PageDto<CartsDto>> QueryCarts(CartsCondDto cartsCondDto)
        {
            var result = new BaseDto<PageDto<CartsDto>>();

            try
            {
                // Null conditions skip the query, so Result stays unset.
                if (cartsCondDto != null)
                {
                    var query = _repository.Query();

                    // Sorting by Id keeps page contents stable. ToPagedList takes a 1-based page
                    // index and throws for an index or size below 1, which the catch reports as a
                    // failure. Example: 7 rows at PageSize 3 give PageCount 3; page 3 has 1 item.
                    IPagedList<LorveZo.Service.Core.Entity.CartsEntity> list = query.OrderBy(o => o.Id).ToPagedList(cartsCondDto.CurrentPageIndex, cartsCondDto.PageSize);

                    result.IsSuccess = true;

                    var pageResult = new PageDto<CartsDto>
                    {
                        ToalPage = list.PageCount,
                        CurrentPageIndex = list.PageNumber,
                        PageSize = list.PageSize,
                        TotalItem = list.TotalItemCount,
                        Items = new List<CartsDto>()
                    };

                    // Each entity of the materialised page is mapped to a CartsDto.
                    list.ToList().ForEach(c => pageResult.Items.Add(Mapper.Map<CartsDto>(c)));
                    result.Result = pageResult;
                }

            }
            catch (Exception ex)
            {
                // The caller gets only this fixed message (error querying the c_carts list);
                // details are logged.
                string msg = "查询c_carts列表出错";
                LogHelper.Instance.LogError(msg, ex);

                result.IsSuccess = false;
                result.Message = msg;
            }

            return result;
        }

        public BaseDto<int> UpdateCarts(CartsDto cartsDto)
        {
            var result = new BaseDto<int>();

            try
            {
                _repository.Update(Mapper.Map<CartsDto, LorveZo.Service.Core.Entity.CartsEntity>(cartsDto), false);
                // Success requires SaveChanges to report at least one affected row.
                result.IsSuccess = _repository.SaveChanges() > 0;

            }
            catch (Exception ex)
            {
                string msg = "更新c_carts出错";
                LogHelper.Instance.LogError(msg, ex);
                result.IsSuccess = false;
                result.Message = msg;
            }

            return result;
        }

        public BaseDto<int> InsertCarts(CartsDto cartsDto)
        {
            var result = new BaseDto<int>();

            try
            {
                _repository.Insert(Mapper.Map<CartsDto, LorveZo.Service.Core.Entity.CartsEntity>(cartsDto));
                result.IsSuccess = _repository.SaveChanges() > 0;
            }
            catch (Exception ex)
            {
                string msg = "添加c_carts出错";
                LogHelper.Instance.LogError(msg, ex);

                result.IsSuccess = false;
                result.Message = msg;
            }

            return result;
        }

        public BaseDto<int> DeleteCarts(int id)
        {
            var result = new BaseDto<int>();
            try
            {
                // Delete is given an entity with only Id set, without reading the row first.
                _repository.Delete(new LorveZo.Service.Core.Entity.CartsEntity { Id = id });
                result.IsSuccess = _repository.SaveChanges() > 0;
            }
            catch (Exception ex)
            {
                string msg = "删除c_carts出错";
                LogHelper.Instance.LogError(msg, ex);

                result.IsSuccess = false;
                result.Message = msg;
            }

            return result;
        }
    }
}
