/*
 * Serves the rows of one member-level point table as DTOs: a consume-rate lookup for a level, a
 * paged list, a full list, and single-row update, insert and delete. The constructor registers
 * AutoMapper maps in both directions and gets a repository from the factory, and every method
 * after that relies on those maps to convert between entity and DTO. Reads run either directly on
 * the base context or through a repository. Each write is staged on the repository and then saved,
 * and the SaveChanges result sets the success flag. Every method except the rate lookup catches
 * any exception, logs it and returns a failed BaseDto with a fixed message instead of throwing.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using AutoMapper;
using System.Linq.Expressions;
using System.Data.Entity;
using System.Transactions;
using MySql.Data.MySqlClient;

using LorveZo.Service.Repository;
using LorveZo.Service.Core;
using LorveZo.Service.Core.Dto;
using LorveZo.Service.Core.Entity;
using LorveZo.Service.Core.Condto;
using PagedList;


namespace LorveZo.Service.Business
{
    /// <summary>c_member_level_point业务类
    /// </summary>
    public class MemberLevelPointService : BaseService<MemberLevelPointEntity>
    {
        /// <summary>
        /// Repository used by the paged query and by all three write methods, while
        /// GetMemberLevelPointList reads through the base Repository property instead.
        /// </summary>
        private IRepository<MemberLevelPointEntity>   _repository;

        #region -- 构造方法 --
        /// <summary>构造方法
        /// </summary>
        public MemberLevelPointService(DbContext dbContext = null)
            : base(dbContext)
        {
            // Both directions are registered because reads map entity to DTO and writes map DTO to
            // entity, and Mapper.Map for these types relies on these maps being in place.
            Mapper.CreateMap<MemberLevelPointEntity, MemberLevelPointDto>();
            Mapper.CreateMap<MemberLevelPointDto, MemberLevelPointEntity>();

            _repository = RepositoryFactory<MemberLevelPointEntity>.GetRepository();

        }

        #endregion

        #region -- 公共方法 --

        /// <summary>查询会员级别的推广等级配置
        /// </summary>
        /// <returns>会员级别的推广等级配置</returns>
        public MemberLevelPointDto GetMemLevelPointSet(int levelId)
        {
            // Picks the consume gain-type row for the given level, takes the lowest Id when
            // several match, and returns null when none does. Only Level_id and Rate are
            // projected, so every other DTO property keeps its default. AsNoTracking keeps the
            // entity out of the context's change tracker, and no exception handling wraps this
            // query.
            var dtos = CurrentDbContext.Set<MemberLevelPointEntity>().AsNoTracking()
                                       .Where(it => it.Gain_type == "consume" && it.Level_id == levelId)
                                       .OrderBy(it => it.Id)
                                       .Select(o => new MemberLevelPointDto() {
                                             Level_id = o.Level_id,
                                             Rate = o.Rate

                                            }).FirstOrDefault();
           
            return dtos;
        }
        
        /// <summary>查询c_member_level_point列表
        /// </summary>
        /// <param name="memberlevelpointCondDto">分页搜寻</param>
        /// <returns>c_member_level_point列表</returns>
        public BaseDto<PageDto<MemberLevelPointDto>> QueryMemberLevelPoint(MemberLevelPointCondDto memberlevelpointCondDto)
        {
            var returnVal = new BaseDto<PageDto<MemberLevelPointDto>>();
            try
            {
                // A null condition skips the query entirely, so the returned BaseDto has no Result
                // and this method sets neither IsSuccess nor Message.
                if (memberlevelpointCondDto != null)
                {
                    var item = _repository.Query(null);
                    // Ordering by Id gives the pages a fixed sequence. PagedList numbers pages
                    // from 1 and rejects a page number or size below 1, and that exception lands
                    // in the catch. For example, 45 rows with PageSize 20 give PageCount 3, and
                    // page 3 holds 5 items.
                    var dbs = item.OrderBy(o => o.Id).ToPagedList(
                        memberlevelpointCondDto.CurrentPageIndex, memberlevelpointCondDto.PageSize);

                    returnVal.IsSuccess = true;
                    var pageDto = new PageDto<MemberLevelPointDto>
                    {
                        ToalPage = dbs.PageCount,
                        CurrentPageIndex = dbs.PageNumber,
                        PageSize = dbs.PageSize,
                        TotalItem = dbs.TotalItemCount,
                        Items = new List<MemberLevelPointDto>()
                    };

                    // Each entity on the current page is mapped to a DTO in Id order.
                    dbs.ToList().ForEach(c => pageDto.Items.Add(Mapper.Map<MemberLevelPointDto>(c)));
                    returnVal.Result = pageDto;
                }
            }
            catch (Exception e)  

            {
                string msg = "查询c_member_level_point列表出错";
                LogHelper.Instance.LogError(msg, e);

                returnVal.IsSuccess = false;
                returnVal.Message = msg;
            }

            return returnVal;
        }

        /// <summary>查询c_member_level_point列表
        /// </summary>
        /// <returns>c_member_level_point列表</returns>
        public BaseDto<List<MemberLevelPointDto>> GetMemberLevelPointList()
        {
            var returnVal = new BaseDto<List<MemberLevelPointDto>>();
            try
            {
                var item = Repository.Query(null);
                // When the query returns null, Result stays unset and neither IsSuccess nor
                // Message is set.
                if (item != null)
                {
                    returnVal.Result = new List<MemberLevelPointDto>();
                    item.ToList().ForEach(m => returnVal.Result.Add(Mapper.Map<MemberLevelPointDto>(m)));
                    returnVal.IsSuccess = true;
                }
            }
            catch (Exception e)
            {
                returnVal.IsSuccess = false;
                returnVal.Message = "获取 c_member_level_point列表错误";

                LogHelper.Instance.LogError("获取 c_member_level_point列表错误", e);
            }

            return returnVal;
        }

        /// <summary>更新c_member_level_point
        /// </summary>
        /// <param name="memberlevelpointDto">c_member_level_point实体</param>
        /// <returns>true or false</returns>
        public BaseDto<int> UpdateMemberLevelPoint(MemberLevelPointDto memberlevelpointDto)
        {
            var returnVal = new BaseDto<int>();
            try
            {
                _repository.Update(Mapper.Map<MemberLevelPointEntity>(memberlevelpointDto),false);
                // Success means the save wrote at least one change, so a save that writes nothing
                // returns false with no Message.
                returnVal.IsSuccess = _repository.SaveChanges() > 0;
            }
            catch (Exception e)  
            {
                string msg = "更新c_member_level_point出错";
                LogHelper.Instance.LogError(msg, e);

                returnVal.IsSuccess = false;
                returnVal.Message = msg;
            }

            return returnVal;
        }

        /// <summary>添加c_member_level_point
        /// </summary>
        /// <param name="memberlevelpointDto">c_member_level_point实体</param>
        /// <returns>true or false</returns>
        public BaseDto<int> InsertMemberLevelPoint(MemberLevelPointDto memberlevelpointDto)
        {
            var returnVal = new BaseDto<int>();
            try
            {
                _repository.Insert(Mapper.Map<MemberLevelPointEntity>(memberlevelpointDto));
                returnVal.IsSuccess = _repository.SaveChanges() > 0;
            }
            catch (Exception e)  
            {
                string msg = "添加c_member_level_point出错";
                LogHelper.Instance.LogError(msg, e);

                returnVal.IsSuccess = false;
                returnVal.Message = msg;
            }

            return returnVal;
        }

        /// <summary>删除c_member_level_point
        /// </summary>
        /// <param name="id">系统自增ID</param>
        /// <returns>true or false</returns>
        public BaseDto<int> DeleteMemberLevelPoint(int id)
        {
            var returnVal = new BaseDto<int>();
            try
            {
                // The stub carries only the Id, so this method reads nothing before it asks the
                // repository to delete that row.
                _repository.Delete(new MemberLevelPointEntity() {Id=id});
                returnVal.IsSuccess = _repository.SaveChanges() > 0;
            }
            catch (Exception e)  
            {
                string msg = "删除c_member_level_point出错";
                LogHelper.Instance.LogError(msg, e);

                returnVal.IsSuccess = false;
                returnVal.Message = msg;
            }

            return returnVal;
        }
        #endregion
    }
}
