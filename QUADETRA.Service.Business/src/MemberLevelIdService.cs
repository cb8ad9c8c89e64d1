/*
 * Provides paged listing, an unpaged lookup by optional id, and update, insert and delete for
 * member level records, all returning a BaseDto. The Repository comes from BaseService, built on
 * an optional DbContext. The constructor registers the two-way AutoMapper maps that the listing,
 * lookup, update and insert steps rely on. Every method traps exceptions and logs them; the lookup
 * method does not set Message on failure, while the others set a fixed message.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Data.Entity;
using LorveZo.Service.Core;
using LorveZo.Service.Core.Dto;
using LorveZo.Service.Core.Entity;
using LorveZo.Service.Core.Condto;
using LorveZo.Service.Repository;
using AutoMapper;
using PagedList;
using System.Linq.Expressions;

namespace LorveZo.Service.Business
{
    public class MemberLevelIdService : BaseService<MemberLevelIdEntity>
    {
        public MemberLevelIdService(DbContext dbContext = null) : base(dbContext)
        {
            Mapper.CreateMap<MemberLevelIdEntity, MemberLevelIdDto>();
            Mapper.CreateMap<MemberLevelIdDto, MemberLevelIdEntity>();
        }
        
        public BaseDto<PageDto<MemberLevelIdDto>> QueryMemberLevelId(MemberLevelIdCondDto memberlevelidCondDto)
        {
            var baseDto = new BaseDto<PageDto<MemberLevelIdDto>>();
            try
            {
                // A null condition returns without querying; IsSuccess is not set and Result stays
                // unassigned.
                if (memberlevelidCondDto != null)
                {
                    var condition = Repository.Query();
                    // Paging relies on the Id ordering, since LINQ to Entities rejects Skip on an
                    // unordered query. Page 2 with size 10 over 25 rows yields rows 11 to 20 and
                    // PageCount 3. A page index or size below 1 makes PagedList throw into the
                    // catch.
                    var queryList = condition.OrderBy(o => o.Id).ToPagedList(memberlevelidCondDto.CurrentPageIndex, memberlevelidCondDto.PageSize);
                    baseDto.IsSuccess = true;

                    var pageDto = new PageDto<MemberLevelIdDto>
                    {
                        ToalPage = queryList.PageCount,
                        CurrentPageIndex = queryList.PageNumber,
                        PageSize = queryList.PageSize,
                        TotalItem = queryList.TotalItemCount,
                        Items = new List<MemberLevelIdDto>()
                    };
                    queryList.ToList().ForEach(c => pageDto.Items.Add(Mapper.Map<MemberLevelIdDto>(c)));
                    baseDto.Result = pageDto;
                }
            }
            catch (Exception ex)
            {
                var errorInfo = "查询c_member_level_id列表出错";
                LogHelper.Instance.LogError(errorInfo, ex);
                baseDto.IsSuccess = false;
                baseDto.Message = errorInfo;
            }
            return baseDto;
        }
        /// <summary>
        /// An id of 0, the default, or any negative value returns every row in the order the query
        /// yields them. A positive id such as 5 keeps only rows whose Id is 5. Nothing is paged, so
        /// with no id the whole table is read into memory.
        /// </summary>
        public BaseDto<List<MemberLevelIdDto>> GetMemberLevelIdList(int id = 0)
        {
            BaseDto<List<MemberLevelIdDto>> returnVal = new BaseDto<List<MemberLevelIdDto>>();
            try
            {
                var query = Repository.Query();
                if (id > 0)
                {
                    query = query.Where(d => d.Id == id);
                }
                if (query != null)
                {
                    returnVal.Result = new List<MemberLevelIdDto>();
                    // Each entity is converted with the map registered in the constructor; on an
                    // exception IsSuccess is false and Result may stay unassigned.
                    query.ToList().ForEach(m => returnVal.Result.Add(Mapper.Map<MemberLevelIdDto>(m)));
                    returnVal.IsSuccess = true;
                }
            }
            catch (Exception ex)
            {
                returnVal.IsSuccess = false;
                LogHelper.Instance.LogError("获取积分等级错误：", ex);
            }
            return returnVal;
        }
        public BaseDto<int> UpdateMemberLevelId(MemberLevelIdDto memberlevelidDto)
        {
            var baseDto = new BaseDto<int>();
            try
            {
                
                Repository.Update(Mapper.Map<MemberLevelIdEntity>(memberlevelidDto));
                // Success requires SaveChanges to report at least one affected row.
                baseDto.IsSuccess=Repository.SaveChanges() > 0;
            }
            catch(Exception ex)
            {
                var errorInfo = "更新c_member_level_id出错";
                LogHelper.Instance.LogError(errorInfo, ex);
                baseDto.IsSuccess = false;
                baseDto.Message = errorInfo;   
            }
            return baseDto;
        }  

        public BaseDto<int> InsertMemberLevelId(MemberLevelIdDto memberlevelidDto)
        {
            var baseDto = new BaseDto<int>();
            try
            {
                Repository.Insert(Mapper.Map<MemberLevelIdEntity>(memberlevelidDto));
                baseDto.IsSuccess = Repository.SaveChanges() > 0;
            }
            catch (Exception ex)
            {
                var errorInfo = "添加c_member_level_id出错";
                LogHelper.Instance.LogError(errorInfo, ex);
                baseDto.IsSuccess = false;
                baseDto.Message = errorInfo;
            }
            return baseDto;
        }  

        public BaseDto<int> DeleteMemberLevelId(int id)
        {
            var baseDto = new BaseDto<int>();
            try
            {
                
                // Delete receives an entity with just the Id, so the row is not loaded first; if
                // no row is affected, IsSuccess is false.
                Repository.Delete(new MemberLevelIdEntity { Id = id });
                baseDto.IsSuccess = Repository.SaveChanges() > 0;
            }
            catch(Exception ex)
            {
                var errorInfo = "删除c_member_level_id出错";
                LogHelper.Instance.LogError(errorInfo, ex);
                baseDto.IsSuccess = false;
                baseDto.Message = errorInfo;   
            }
            return baseDto;
        }
    }
}
