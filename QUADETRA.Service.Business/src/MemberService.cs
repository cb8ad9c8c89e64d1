/*
 * Member records are read and written through a generic repository for the member entity, and
 * AutoMapper converts them to and from DTOs. The query methods filter, page or join in the
 * database and return DTOs. Paged listing, update, insert and delete wrap their outcome in a
 * BaseDto with a success flag and message. Every method catches its own exceptions and logs them,
 * so callers see a failed or empty result rather than an exception. The _repository field is
 * shared by every method, and the write methods each commit through its SaveChanges. The log
 * method runs raw parameterized SQL against the same database context.
 */
using AutoMapper;
using MySql.Data.MySqlClient;
using PagedList;
using System;
using System.Collections.Generic;
using System.Data.Entity;
using System.Data.Entity.Infrastructure;
using System.Linq;
using System.Linq.Expressions;
using LorveZo.Service.Core;
using LorveZo.Service.Core.Condto;
using LorveZo.Service.Core.Dto;
using LorveZo.Service.Core.Entity;
using LorveZo.Service.Repository;
using LorveZo.SqlServiceHelper.Model;

namespace LorveZo.Service.Business
{
    public class MemberService
    {
        /// <summary>
        /// Shared by every method; QueryMember replaces it with a fresh repository from the
        /// factory, and later calls on this instance use that replacement.
        /// </summary>
        private IRepository<MemberEntity> _repository;

        public MemberService()
        {
            // Both directions are registered on AutoMapper's static mapper, so the Mapper.Map
            // calls below can turn entities into DTOs and DTOs back into entities.
            Mapper.CreateMap<MemberEntity, MemberDto>();
            Mapper.CreateMap<MemberDto, MemberEntity>();
            _repository=RepositoryFactory<MemberEntity>.GetRepository();
        }

        /// <summary>
        /// 仓储层
        /// </summary>
        public IRepository<MemberEntity> Repository
        {
            get { return _repository; }
        }

        /// <summary>
        /// 查询会员
        /// </summary>
        public BaseDto<PageDto<MemberDto>> QueryMember(MemberCondDto memberCondDto, Func<IQueryable<MemberEntity>, IOrderedQueryable<MemberEntity>> orderBy = null)
        {
            // A null condition object skips the try body, so the caller gets this result with
            // nothing set.
            BaseDto<PageDto<MemberDto>> result = new BaseDto<PageDto<MemberDto>>();
            try
            {
              if (memberCondDto!=null)
              {
                  IPagedList<MemberEntity> pagedItems = null;
                  IQueryable<MemberEntity> memberQueryable = null;
                  // This overwrites the shared field, so the update, insert and delete methods
                  // called afterwards on this instance go through the new repository and its
                  // context.
                  _repository = RepositoryFactory<MemberEntity>.GetRepository();
                  // A non-empty key is matched as a substring against name, mobile, sid and serial
                  // number. A row matching any one of the four is kept.
                  if(!string.IsNullOrEmpty(memberCondDto.Key))
                  {
                      // Rows whose Active equals -3 are excluded here and in the no-key branch, so
                      // both paths filter them the same way.
                      memberQueryable = _repository.Query(q => (q.Name.Contains(memberCondDto.Key) || q.Mobile.Contains(memberCondDto.Key) || q.Sid.Contains(memberCondDto.Key) || q.Serial_number.Contains(memberCondDto.Key)), orderBy).Where(q =>q.Active!=-3);
                  }
                  else
                  {
                      memberQueryable = _repository.Query().Where(q => q.Active != -3);
                  }
                  // The caller's ordering takes precedence. Otherwise the query is ordered by Id,
                  // because Entity Framework only pages with Skip on an ordered query.
                  if(orderBy!=null)
                  {
                    // ToPagedList runs a count and a page query and treats CurrentPageIndex as
                    // 1-based. A page index or page size below 1 makes PagedList throw, which
                    // lands in the catch below.
                    pagedItems = orderBy(memberQueryable).AsNoTracking().ToPagedList(memberCondDto.CurrentPageIndex, memberCondDto.PageSize);
                  }
                  else
                  {
                      pagedItems = memberQueryable.AsNoTracking().OrderBy(o => o.Id).ToPagedList(memberCondDto.CurrentPageIndex, memberCondDto.PageSize);
                  }
                  result.IsSuccess = true;
                  // Paging figures come from the paged list. For example, 45 matching rows with a
                  // PageSize of 20 give ToalPage 3, and page 3 holds 5 items.
                  var pageResult = new PageDto<MemberDto>
                  {
                       ToalPage = pagedItems.PageCount,
                       CurrentPageIndex = pagedItems.PageNumber,
                       PageSize = pagedItems.PageSize,
                       TotalItem = pagedItems.TotalItemCount,
                       Items = new List<MemberDto>()
                  };
                  // Each entity on the page is converted with the entity-to-DTO map registered in
                  // the constructor.
                  pagedItems.ToList().ForEach(c => pageResult.Items.Add(Mapper.Map<MemberDto>(c)));
                  result.Result = pageResult;
              }
            }
            catch (Exception ex)
            {
                // On failure the message is logged with the exception. The caller receives
                // IsSuccess false and this message, with Result left unset.
                string errMsg =  "查询c_member列表出错";
                LogHelper.Instance.LogError(errMsg, ex);
                result.IsSuccess = false;
                result.Message = errMsg;
            }
            return result;
        }


        /// <summary>
        /// 根据会员sid查询会员
        /// </summary>
        public MemberDto QueryMembersBySid(string sid)
        {
            MemberDto result=null;
            try
            {
                // A null or empty sid skips the query and returns null.
                if (!string.IsNullOrEmpty(sid))
                {
                    // Only the first row with an exactly equal Sid is used. AsNoTracking keeps the
                    // loaded entity out of the context, so later SaveChanges calls do not see it.
                    var entity = _repository.Query(q => q.Sid == sid).AsNoTracking().FirstOrDefault();
                    if(entity != null)
                    {
                        result = Mapper.Map<MemberDto>(entity);
                    }
                }
            }
            catch (Exception ex)
            {
                // Errors are logged and swallowed. A null return can therefore mean no sid, no
                // match or a failed query.
                LogHelper.Instance.LogError("根据会员sid查询会员错误", ex);
            }
            return result;
        }

        /// <summary>
        /// 根据会员唯一的序列号查询会员
        /// </summary>
        public MemberDto QueryMembersBySerialNum(string serialNum)
        {
            MemberDto result = null;
            try
            {
                // Behaves like QueryMembersBySid but matches Serial_number exactly. An empty or
                // missing serial number, no match and an exception all return null.
                if (!string.IsNullOrEmpty(serialNum))
                {
                    var entity = _repository.Query(q => q.Serial_number == serialNum).AsNoTracking().FirstOrDefault();
                    if (entity != null)
                    {
                        result = Mapper.Map<MemberDto>(entity);
                    }
                }
            }
            catch (Exception ex)
            {
                LogHelper.Instance.LogError("根据会员序列号查询会员错误", ex);
            }
            return result;
        }


        /// <summary>
        /// 根据会员id查询会员
        /// </summary>
        public MemberDto QueryMembersById(int memberId)
        {
            try
            {
               // The projection runs in the database instead of through AutoMapper, so only these
               // listed properties are filled. LevelPointName is not set here.
               var result = _repository.GetDbSet().AsNoTracking().Where(it => it.Id == memberId).Select(oe =>
                       new MemberDto
                       {
                           Id = oe.Id,
                           Sid = oe.Sid,
                           Name = oe.Name,
                           Mobile = oe.Mobile,
                           Account_amount = oe.Account_amount,
                           Count_amount = oe.Count_amount,
                           Total_point = oe.Total_point,
                           Count_point = oe.Count_point,
                           Member_level_id = oe.Member_level_id,
                           Active = oe.Active,
                           Password = oe.Password,
                           Gender = oe.Gender,
                           Address = oe.Address,
                           Birthday = oe.Birthday,
                           member_level_expired = oe.member_level_expired,
                           Cid = oe.Cid,
                           Created = oe.Created,
                           Done_point = oe.Done_point,
                           Inviter_id = oe.Inviter_id,
                           Is_del = oe.Is_del,
                           Is_lunar_birthday = oe.Is_lunar_birthday,
                           Job = oe.Job,
                           Last_consume_time = oe.Last_consume_time,
                           Last_notice_time = oe.Last_notice_time,
                           Last_notice_year = oe.Last_notice_year,
                           Level_by_point = oe.Level_by_point,
                           Lunar_birthday = oe.Lunar_birthday,
                           Mark = oe.Mark,
                           Member_inviter_id = oe.Member_inviter_id,
                           Method = oe.Method,
                           Notice_times = oe.Notice_times,
                           Qd_time = oe.Qd_time,
                           Serial_number = oe.Serial_number,
                           Staff_id = oe.Staff_id,
                           Task_id = oe.Task_id,
                           Updated = oe.Updated,
                           User_id = oe.User_id
                       }).FirstOrDefault();
                // Null when no member has this Id.
                return result;
            }
            catch (Exception ex)
            {
                LogHelper.Instance.LogError("根据会员ids查询会员列表错误", ex);
                // Callers cannot tell a failed query from a missing member, because both return
                // null.
                return null;
            }
        }

        /// <summary>
        /// 更新c_member
        /// </summary>
        public BaseDto<int> UpdateMember(MemberDto memberDto)
        {
            BaseDto<int> result = new BaseDto<int>();
            try
            {
                // The DTO is mapped to a new entity and handed to the repository. The whole member
                // row is written from the DTO's values.
                _repository.Update(Mapper.Map<MemberEntity>(memberDto), false);
                // Success means SaveChanges reported at least one affected row. Result is never
                // assigned and keeps its default.
                result.IsSuccess = _repository.SaveChanges() > 0;

            }
            catch (Exception ex)
            {
                string errMsg = "更新c_member出错";
                LogHelper.Instance.LogError(errMsg, ex);
                result.IsSuccess = false;
                result.Message = errMsg;
            }
            return result;
        }


        /// <summary>
        /// 批量更新c_member
        /// </summary>
        public BaseDto<int> UpdateMember(List<MemberDto> memberDtoList)
        {
            BaseDto<int> result = new BaseDto<int>();
            try
            {
                // A null or empty list writes nothing and returns the result untouched.
                if (memberDtoList != null && memberDtoList.Count > 0)
                {
                    foreach(var dto in memberDtoList)
                    {
                        // Each entity is queued with Id as its key. Nothing reaches the database
                        // until the single SaveChanges after the loop.
                        _repository.Update(Mapper.Map<MemberEntity>(dto), k => k.Id);
                    }
                    // Result holds the total number of rows SaveChanges reports for the whole
                    // batch.
                    result.Result = _repository.SaveChanges();
                    result.IsSuccess = result.Result > 0;
                }

            }
            catch (Exception ex)
            {
                string errMsg = "更新c_member出错";
                LogHelper.Instance.LogError(errMsg, ex);
                result.IsSuccess = false;
                result.Message = errMsg;
            }
            return result;
        }

        /// <summary>
        /// 添加c_member
        /// </summary>
        public BaseDto<int> InsertMember(MemberDto memberDto)
        {
            BaseDto<int> result = new BaseDto<int>();

            try
            {
                // An existing Id counts as success without a write. Inserting a duplicate member
                // is therefore reported the same as a fresh insert.
                if (!_repository.Exist(p => p.Id == memberDto.Id))
                {
                    _repository.Insert(Mapper.Map<MemberEntity>(memberDto));
                    // Result stays at its default. Only IsSuccess reflects whether the insert
                    // saved any row.
                    result.IsSuccess = _repository.SaveChanges() > 0;
                }
                else
                {
                    result.IsSuccess = true;
                }

            }
            catch (Exception ex)
            {
                string errMsg = "添加c_member出错";
                LogHelper.Instance.LogError(errMsg, ex);
                result.IsSuccess = false;
                result.Message = errMsg;
            }
            return result;
        }


        /// <summary>
        /// 根据电话号码查询会员列表
        /// </summary>
        public BaseDto<MemberDto> QueryMemberByMobile(string mobile)
        {
            BaseDto<MemberDto> result = new BaseDto<MemberDto>();
            try
            {
                if (!string.IsNullOrEmpty(mobile))
                {
                    // The level table is read without tracking and joined on the member's level
                    // id, to supply the level's Name as LevelPointName.
                    DbQuery<MemberLevelIdEntity> levelQuery = _repository.GetDbContext().Set<MemberLevelIdEntity>().AsNoTracking();
                    // This is an inner join. A member whose Member_level_id matches no level row
                    // is not returned, even if the mobile matches.
                    MemberDto memberDto = _repository.GetDbContext().Set<MemberEntity>().Where(p => p.Mobile == mobile).Join(levelQuery, o => o.Member_level_id, level => level.Id, (o, level) => new MemberDto
                    {
                        Member_level_id = o.Member_level_id,
                        Account_amount = o.Account_amount,
                        Active = o.Active,
                        Address = o.Address,
                        Birthday = o.Birthday,
                        member_level_expired = o.member_level_expired,
                        Cid = o.Cid,
                        Count_amount = o.Count_amount,
                        Count_point = o.Count_point,
                        Created = o.Created,
                        Done_point = o.Done_point,
                        Gender = o.Gender,
                        Id = o.Id,
                        Inviter_id = o.Inviter_id,
                        Is_del = o.Is_del,
                        Is_lunar_birthday = o.Is_lunar_birthday,
                        Job = o.Job,
                        Last_consume_time = o.Last_consume_time,
                        Last_notice_time = o.Last_notice_time,
                        Last_notice_year = o.Last_notice_year,
                        Level_by_point = o.Level_by_point,
                        Lunar_birthday = o.Lunar_birthday,
                        Mark = o.Mark,
                        Member_inviter_id = o.Member_inviter_id,
                        LevelPointName = level.Name,
                        Method = o.Method,
                        Mobile = o.Mobile,
                        Name = o.Name,
                        Notice_times = o.Notice_times,
                        Password = o.Password,
                        Qd_time = o.Qd_time,
                        Serial_number = o.Serial_number,
                        Sid = o.Sid,
                        Staff_id = o.Staff_id,
                        Task_id = o.Task_id,
                        Total_point = o.Total_point,
                        Updated = o.Updated,
                        User_id = o.User_id
                    }).FirstOrDefault();
                    // When nothing matches, IsSuccess is not set and Result stays null. An empty
                    // or null mobile behaves the same way.
                    if (memberDto != null)
                    {
                        result.Result = Mapper.Map<MemberDto>(memberDto);
                        result.IsSuccess = true;
                    }
                }
            }
            catch (Exception ex)
            {
                string errMsg = "根据电话号码查询会员出错";
                LogHelper.Instance.LogError(errMsg, ex);
                result.IsSuccess = false;
                result.Message = errMsg;
            }
            return result;
        }

        /// <summary>
        /// 批量添加c_member
        /// </summary>
        public BaseDto<int> InsertMember(List<MemberDto> memberDtoList)
        {
            BaseDto<int> result = new BaseDto<int>();

            try
            {
                // A null or empty list leaves the result untouched and saves nothing.
                if (memberDtoList != null && memberDtoList.Count>0)
                {
                    foreach(var member in memberDtoList)
                    {
                        // Every DTO is inserted with no existence check, unlike the single-item
                        // InsertMember. One SaveChanges then commits the batch.
                        _repository.Insert(Mapper.Map<MemberEntity>(member));
                    }
                    result.Result = _repository.SaveChanges();
                    // Success requires SaveChanges to report more than zero rows. Result carries
                    // that count.
                    result.IsSuccess = result.Result > 0;
                }
            }
            catch (Exception ex)
            {
                string errMsg = "添加c_member出错";
                LogHelper.Instance.LogError(errMsg, ex);
                result.IsSuccess = false;
                result.Message = errMsg;
            }
            return result;
        }


        /// <summary>
        /// 删除c_member
        /// </summary>
        public BaseDto<int> DeleteMember(int id)
        {
            BaseDto<int> result = new BaseDto<int>();

            try
            {
                // A stub entity carrying only the Id is passed to the repository, so the member
                // row is not loaded before the delete is queued.
                _repository.Delete(new MemberEntity { Id = id });
                // IsSuccess is true only when SaveChanges reports at least one affected row.
                result.IsSuccess = _repository.SaveChanges() > 0;
            }
            catch (Exception ex)
            {
                string errMsg = "删除c_member出错";
                LogHelper.Instance.LogError(errMsg, ex);
                result.IsSuccess = false;
                result.Message = errMsg;
            }
            return result;
        }


        /// <summary>
        /// 添加会员同步日志
        /// </summary>
        public BaseDto<int> AddMemberUpdateLog(OperationlogModel model)
        {
            BaseDto<int> result = new BaseDto<int>();
            try
            {
                // A null model skips the insert and returns the result untouched.
                if(model != null)
                {
                    // The values are bound as MySQL parameters instead of concatenated into the
                    // SQL text. The @GoodId placeholder feeds the goods_id column.
                    string sql = "insert into c_operation_log(";
                    sql += "type,created,operator_id,content,authorizer_id,come_from,order_id,is_syn,goods_id,member_id)";
                    sql += " values (";
                    sql += "@Type,@Created,@OperatorId,@Content,@AuthorizerId,@ComeFrom,@OrderId,@IsSyn,@GoodId,@MemberId);";
                    // The declared sizes are 50 for Content and 10 for ComeFrom. IsSyn is bound as
                    // a MySQL Byte and Created as a 32-bit integer.
                    var parameters = new[] {
                        new MySqlParameter("@Type",MySqlDbType.String ){Value=model.Type},
                        new MySqlParameter("@Created",MySqlDbType.Int32){Value=model.Created},
                        new MySqlParameter("@OperatorId",MySqlDbType.Int32){Value=model.OperatorId},
                        new MySqlParameter("@Content",MySqlDbType.String,50){Value=model.Content},
                        new MySqlParameter("@AuthorizerId",MySqlDbType.Int32){Value=model.AuthorizerId},
                        new MySqlParameter("@ComeFrom",MySqlDbType.String,10){Value=model.ComeFrom},
                        new MySqlParameter("@OrderId",MySqlDbType.Int32){Value=model.OrderId},
                        new MySqlParameter("@IsSyn",MySqlDbType.Byte){Value=model.IsSyn},
                        new MySqlParameter("@GoodId",MySqlDbType.Int32){Value=model.GoodsId},
                        new MySqlParameter("@MemberId",MySqlDbType.Int32){Value=model.MemberId}
                    };
                    // ExecuteSqlCommand runs the insert immediately and returns the affected row
                    // count, which becomes Result. It does not wait for SaveChanges.
                    result.Result= this.Repository.GetDbContext().Database.ExecuteSqlCommand(sql, parameters);
                    // This SaveChanges commits any other changes still pending on the shared
                    // context. The log row has already been written by the line above.
                    this.Repository.SaveChanges();
                    // Success is set whenever no exception occurs, regardless of the row count
                    // returned above.
                    result.IsSuccess = true;
                }
            }
            catch (Exception ex)
            {
                string errMsg = "删除c_order出错";
                LogHelper.Instance.LogError(errMsg, ex);
                result.IsSuccess = false;
                result.Message = errMsg;
            }
            return result;
        }

    }
}
