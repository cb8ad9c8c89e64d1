/*
 * Handles the WchatUsersEntity table: a paged listing ordered by Id, plus update, insert and
 * delete, each wrapped in a BaseDto. The constructor registers AutoMapper maps in both directions
 * and gets the repository; both must exist before any method's Map or repository call. Every
 * method turns an exception into IsSuccess false with a fixed message after logging it, and write
 * methods report success only when SaveChanges returns a count above zero.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using LorveZo.Service.Repository;
using LorveZo.Service.Core.Entity;
using AutoMapper;
using LorveZo.Service.Core.Dto;
using LorveZo.Service.Core.Condto;
using PagedList;
using LorveZo.Tool.Config;
using LorveZo.Service.Core;

namespace LorveZo.Service.Business
{
    /// <summary>
    /// 微信用户
    /// </summary>
    public class WchatUsersService 
    {
        /// <summary>
        /// 当前Service的仓储对象（每一个Service都会有一个）
        /// </summary>
        private IRepository<WchatUsersEntity> _repository;
        /// <summary>
        /// The maps are added to AutoMapper's static configuration, which QueryWchatUsers relies on
        /// for entity-to-DTO and the write methods rely on for DTO-to-entity.
        /// </summary>
        public WchatUsersService()
        {
            //实体和DTO类转换注册
            Mapper.CreateMap<WchatUsersEntity, WchatUsersDto>();
            Mapper.CreateMap<WchatUsersDto, WchatUsersEntity>();
            //初始化仓储对象
            _repository = RepositoryFactory<WchatUsersEntity>.GetRepository(null);
        }
        /// <summary>
        /// 查询微信用户列表
        /// </summary>
        /// <param name="wchatusersCondDto">查询条件</param>
        /// <returns>返回执行结果以及分页的微信用户数据</returns>
        public BaseDto<PageDto<WchatUsersDto>> QueryWchatUsers(WchatUsersCondDto wchatusersCondDto)
        {
            // A null condition skips the whole try body, so callers receive this object with
            // IsSuccess and Result never assigned.
            BaseDto<PageDto<WchatUsersDto>> resultDto = new BaseDto<PageDto<WchatUsersDto>>();
            try
            {
                if (wchatusersCondDto != null)
                {
                    // Sorting by Id before paging keeps page contents stable. For example, with 7
                    // rows and PageSize 5, PageNumber 2 returns rows 6 and 7 and PageCount is 2.
                    // Page values below 1 throw inside PagedList and are caught.
                    var entityPages = _repository.Query(null).OrderBy(o => o.Id).ToPagedList(wchatusersCondDto.CurrentPageIndex,wchatusersCondDto.PageSize);
                    resultDto.IsSuccess = true;
                    var pageDto = new PageDto<WchatUsersDto>()
                    {
                        ToalPage = entityPages.PageCount,
                        CurrentPageIndex = entityPages.PageNumber,
                        PageSize = entityPages.PageSize,
                        TotalItem = entityPages.TotalItemCount,
                        Items = new List<WchatUsersDto>(),
                    };
                    // The page is fetched once by ToList, and each row is turned into a DTO by the
                    // registered map, keeping Id order.
                    entityPages.ToList().ForEach(c => pageDto.Items.Add(Mapper.Map<WchatUsersDto>(c)));
                    resultDto.Result = pageDto;
                }
            }
            catch (Exception e)
            {
                // All failures in the listing path share this message; details reach only the log.
                string message = "查询c_wchat_users列表出错";
                LogHelper.Instance.LogError(message, e);
                resultDto.IsSuccess = false;
                resultDto.Message = message;
            }

            return resultDto;
           
        }

        /// <summary>
        /// 更新微信用户信息
        /// </summary>
        /// <param name="wchatusersDto">传入的更新数据</param>
        /// <returns>返回执行结果</returns>
        public BaseDto<int> UpdateWchatUsers(WchatUsersDto wchatusersDto)
        {
            BaseDto<int> resultDto = new BaseDto<int>();
            try
            {
                //转换为实体
                _repository.Update(Mapper.Map<WchatUsersEntity>(wchatusersDto));
                // Any SaveChanges count above zero marks success; zero means false with no
                // message, and the int Result is not used.
                resultDto.IsSuccess = _repository.SaveChanges() > 0;
            }
            catch (Exception e)
            {
                string message = "更新c_wchat_users出错";
                LogHelper.Instance.LogError(message, e);
                resultDto.IsSuccess = false;
                resultDto.Message = message;
            }

            return resultDto;
        }
        /// <summary>
        /// 插入微信用户信息
        /// </summary>
        /// <param name="wchatusersDto">传入的插入数据</param>
        /// <returns>返回执行结果</returns>
        public BaseDto<int> InsertWchatUsers(WchatUsersDto wchatusersDto)
        {
            BaseDto<int> resultDto = new BaseDto<int>();
            try
            {
                //转换为实体
                _repository.Insert(Mapper.Map<WchatUsersEntity>(wchatusersDto));
                // The new entity comes from the DTO map; success again rests only on SaveChanges
                // returning more than zero.
                resultDto.IsSuccess = _repository.SaveChanges() > 0;
            }
            catch (Exception e)
            {
                string message = "添加c_wchat_users出错";
                LogHelper.Instance.LogError(message, e);
                resultDto.IsSuccess = false;
                resultDto.Message = message;
            }

            return resultDto;
        }
        /// <summary>
        /// 删除微信用户信息
        /// </summary>
        /// <param name="id">id</param>
        /// <returns>返回执行结果</returns>
        public BaseDto<int> DeleteWchatUsers(int id)
        {
            BaseDto<int> resultDto = new BaseDto<int>();
            try
            {
                // A new entity holding only the Id is handed to Delete, so no row is read first.
                _repository.Delete(new WchatUsersEntity 
                {
                    Id = id,
                });
                resultDto.IsSuccess = _repository.SaveChanges() > 0;
            }
            catch (Exception e)
            {
                string message = "删除c_wchat_users出错";
                LogHelper.Instance.LogError(message, e);
                resultDto.IsSuccess = false;
                resultDto.Message = message;
            }

            return resultDto;
        }
    }
}
