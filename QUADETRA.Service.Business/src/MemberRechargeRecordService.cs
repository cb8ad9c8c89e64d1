/*
 * Handles the recharge record table as DTOs: a paged list, two update variants, two insert
 * variants and a delete by Id. The constructor registers AutoMapper maps in both directions and
 * takes its repository from the factory. The class has no base class and no context parameter, so
 * all data access goes through that one repository. Each write maps the DTO to a new entity,
 * stages it on the repository and calls SaveChanges. Every public method catches any exception,
 * logs it and returns a failed BaseDto with a fixed message rather than throwing.
 */
using System;
using System.Linq;
using AutoMapper;
using System.Data;

using LorveZo.Service.Repository;
using LorveZo.Service.Core;
using LorveZo.Service.Core.Dto;
using LorveZo.Service.Core.Entity;
using PagedList;
using LorveZo.Service.Core.Condto;
using System.Collections.Generic;
using System.Transactions;

namespace LorveZo.Service.Business
{
    /// <summary>c_member_recharge_record业务类
    /// </summary>
    public class MemberRechargeRecordService
    {
        /// <summary>
        /// The class's only data access path, created once per service instance in the constructor
        /// and shared by every method.
        /// </summary>
        private IRepository<MemberRechargeRecordEntity>   _repository;
        
        public MemberRechargeRecordService()
        {
            // The paged query and the returned-object insert use entity-to-DTO, and every write
            // uses DTO-to-entity, so both maps must be registered before any method runs.
            Mapper.CreateMap<MemberRechargeRecordEntity, MemberRechargeRecordDto>();
            Mapper.CreateMap<MemberRechargeRecordDto, MemberRechargeRecordEntity>();

            _repository = RepositoryFactory<MemberRechargeRecordEntity>.GetRepository();

        }

        /// <summary>查询c_member_recharge_record列表
        /// </summary>
        /// <param name="memberrechargerecordCondDto">分页搜寻</param>
        /// <returns>c_member_recharge_record列表</returns>
        public BaseDto<PageDto<MemberRechargeRecordDto>> QueryMemberRechargeRecord(MemberRechargeRecordCondDto memberrechargerecordCondDto)
        {
            var returnVal = new BaseDto<PageDto<MemberRechargeRecordDto>>();
            try
            {
                // A null condition skips the query, so Result stays unset and this method sets
                // neither IsSuccess nor Message.
                if (memberrechargerecordCondDto != null)
                {
                    var item = _repository.Query(null);
                    // Sorting by Id fixes the page order. PagedList counts pages from 1 and throws
                    // for a page number or size below 1, which the catch turns into a failure. For
                    // example, 7 rows with PageSize 3 give PageCount 3, and page 3 holds 1 item.
                    var dbs = item.OrderBy(o => o.Id).ToPagedList(
                        memberrechargerecordCondDto.CurrentPageIndex, memberrechargerecordCondDto.PageSize);

                    returnVal.IsSuccess = true;
                    var pageDto = new PageDto<MemberRechargeRecordDto>
                    {
                        ToalPage = dbs.PageCount,
                        CurrentPageIndex = dbs.PageNumber,
                        PageSize = dbs.PageSize,
                        TotalItem = dbs.TotalItemCount,
                        Items = new List<MemberRechargeRecordDto>()
                    };

                    // The page's entities are mapped one by one into Items, keeping the Id order.
                    dbs.ToList().ForEach(c => pageDto.Items.Add(Mapper.Map<MemberRechargeRecordDto>(c)));
                    returnVal.Result = pageDto;
                }
            }
            catch (Exception e)  
            {
                string msg = "查询c_member_recharge_record列表出错";
                LogHelper.Instance.LogError(msg, e);

                returnVal.IsSuccess = false;
                returnVal.Message = msg;
            }

            return returnVal;
        }

        /// <summary>更新c_member_recharge_record
        /// </summary>
        /// <param name="memberrechargerecordDto">c_member_recharge_record实体</param>
        /// <returns>true or false</returns>
        public BaseDto<int> UpdateMemberRechargeRecord(MemberRechargeRecordDto memberrechargerecordDto)
        {
            var returnVal = new BaseDto<int>();
            try
            {
                // Passes false as the repository's second argument, while
                // UpdateMemberRechargeRecordEx passes an Id key selector in that position; the two
                // methods differ only in that argument.
                _repository.Update(Mapper.Map<MemberRechargeRecordEntity>(memberrechargerecordDto),false);
                // This is true only when the save writes at least one change, and zero changes
                // yields false with no Message.
                returnVal.IsSuccess = _repository.SaveChanges() > 0;
            }
            catch (Exception e)  
            {
                string msg = "更新c_member_recharge_record出错";
                LogHelper.Instance.LogError(msg, e);

                returnVal.IsSuccess = false;
                returnVal.Message = msg;
            }

            return returnVal;
        }
        /// <summary>更新c_member_recharge_record
        /// </summary>
        /// <param name="memberrechargerecordDto">c_member_recharge_record实体</param>
        /// <returns>true or false</returns>
        public BaseDto<int> UpdateMemberRechargeRecordEx(MemberRechargeRecordDto memberrechargerecordDto)
        {
            var returnVal = new BaseDto<int>();
            try
            {

                MemberRechargeRecordEntity entity = Mapper.Map<MemberRechargeRecordEntity>(memberrechargerecordDto);
                // The key selector names Id as the property that identifies the row for this
                // update.
                _repository.Update(entity, x => x.Id);
                returnVal.IsSuccess = _repository.SaveChanges() > 0;
            }
            catch (Exception e)
            {
                string msg = "更新c_member_recharge_record出错";
                LogHelper.Instance.LogError(msg, e);

                returnVal.IsSuccess = false;
                returnVal.Message = msg;
            }

            return returnVal;

        }

        /// <summary>添加c_member_recharge_record
        /// </summary>
        /// <param name="memberrechargerecordDto">c_member_recharge_record实体</param>
        /// <returns>true or false</returns>
        public BaseDto<int> InsertMemberRechargeRecord(MemberRechargeRecordDto memberrechargerecordDto)
        {
            var returnVal = new BaseDto<int>();
            try
            {
                _repository.Insert(Mapper.Map<MemberRechargeRecordEntity>(memberrechargerecordDto));
                returnVal.IsSuccess = _repository.SaveChanges() > 0;
            }
            catch (Exception e)  
            {
                string msg = "添加c_member_recharge_record出错";
                LogHelper.Instance.LogError(msg, e);

                returnVal.IsSuccess = false;
                returnVal.Message = msg;
            }

            return returnVal;
        }

        /// <summary>添加c_member_recharge_record,并返回对象
        /// </summary>
        /// <param name="memberrechargerecordDto">c_member_recharge_record实体</param>
        /// <returns>添加后的c_member_recharge_record</returns>
        public BaseDto<MemberRechargeRecordDto> InsertMemberRechargeRecordReturnObj(MemberRechargeRecordDto memberrechargerecordDto)
        {
            var returnVal = new BaseDto<MemberRechargeRecordDto>();
            try
            {
                // The entity is kept in a local variable so it can be read again after saving.
                MemberRechargeRecordEntity entity = Mapper.Map<MemberRechargeRecordEntity>(memberrechargerecordDto);
                _repository.Insert(entity);
                // The change count is ignored here, so IsSuccess is true whenever no exception is
                // thrown, even if nothing was written.
                _repository.SaveChanges();
                // Mapping the same entity after SaveChanges carries back any values the save wrote
                // onto it, such as a generated Id, and that is how this variant returns the stored
                // record rather than the input.
                returnVal.Result = Mapper.Map<MemberRechargeRecordDto>(entity);
                returnVal.IsSuccess = true;
            }
            catch (Exception ex)
            {
                string msg = "添加c_member_recharge_record出错";
                LogHelper.Instance.LogError(msg, ex);

                returnVal.IsSuccess = false;
                returnVal.Message = msg;
            }

            return returnVal;
        }

        /// <summary>删除c_member_recharge_record
        /// </summary>
        /// <param name="id">系统自增ID</param>
        /// <returns>true or false</returns>
        public BaseDto<int> DeleteMemberRechargeRecord(int id)
        {
            var returnVal = new BaseDto<int>();
            try
            {
                // Only the Id is set on the stub, so no row is loaded first, and success again
                // depends on SaveChanges reporting at least one change.
                _repository.Delete(new MemberRechargeRecordEntity() {Id=id});
                returnVal.IsSuccess = _repository.SaveChanges() > 0;
            }
            catch (Exception e)  
            {
                string msg = "删除c_member_recharge_record出错";
                LogHelper.Instance.LogError(msg, e);

                returnVal.IsSuccess = false;
                returnVal.Message = msg;
            }

            return returnVal;
        }

       
    }
}
