/*
 * Offers paged listing, update, insert and delete of member address records, each returning a
 * BaseDto with a success flag and, for the listing, a mapped page. The constructor registers the
 * two-way maps on the static AutoMapper Mapper and fetches its repository from RepositoryFactory,
 * so every call on an instance goes through that one repository. Failures in any method are
 * caught, logged with a fixed message and turned into IsSuccess false rather than thrown.
 */
using System;
using System.Collections.Generic;
using System.Linq;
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
    public class MemberAddressesService 
    {
        /// <summary>
        /// Set once in the constructor and used by every method; no DbContext can be passed in, so
        /// this class cannot be given a context by its caller.
        /// </summary>
        IRepository<MemberAddressesEntity>  _repository;
        public MemberAddressesService()
        {
            Mapper.CreateMap<MemberAddressesEntity, MemberAddressesDto>();
            Mapper.CreateMap<MemberAddressesDto, MemberAddressesEntity>();
            _repository = RepositoryFactory<MemberAddressesEntity>.GetRepository();
        }
        
        public BaseDto<PageDto<MemberAddressesDto>> QueryMemberAddresses(MemberAddressesCondDto memberaddressesCondDto)
        {
            var baseDto = new BaseDto<PageDto<MemberAddressesDto>>();
            try
            {
                // With a null condition nothing is queried, IsSuccess is not set and Result stays
                // unassigned.
                if (memberaddressesCondDto != null)
                {
                    var condition = _repository.Query();
                    // Ordering by Id gives the Skip inside ToPagedList the sorted input that LINQ
                    // to Entities requires. For 7 rows and page size 3, page 3 returns one item
                    // and PageCount is 3. A page index or size below 1 throws and is reported
                    // through the catch.
                    var queryList = condition.OrderBy(o => o.Id).ToPagedList(memberaddressesCondDto.CurrentPageIndex, memberaddressesCondDto.PageSize);
                    baseDto.IsSuccess = true;

                    var pageDto = new PageDto<MemberAddressesDto>
                    {
                        ToalPage = queryList.PageCount,
                        CurrentPageIndex = queryList.PageNumber,
                        PageSize = queryList.PageSize,
                        TotalItem = queryList.TotalItemCount,
                        Items = new List<MemberAddressesDto>()
                    };
                    queryList.ToList().ForEach(c => pageDto.Items.Add(Mapper.Map<MemberAddressesDto>(c)));
                    baseDto.Result = pageDto;
                }
            }
            catch (Exception ex)
            {
                var errorInfo = "查询c_member_addresses列表出错";
                LogHelper.Instance.LogError(errorInfo, ex);
                baseDto.IsSuccess = false;
                baseDto.Message = errorInfo;
            }
            return baseDto;
        }
        
        public BaseDto<int> UpdateMemberAddresses(MemberAddressesDto memberaddressesDto)
        {
            var baseDto = new BaseDto<int>();
            try
            {
                
                _repository.Update(Mapper.Map<MemberAddressesEntity>(memberaddressesDto));
                // SaveChanges returns the count of affected rows; only a positive count is
                // reported as success.
                baseDto.IsSuccess=_repository.SaveChanges() > 0;
            }
            catch(Exception ex)
            {
                var errorInfo = "更新c_member_addresses出错";
                LogHelper.Instance.LogError(errorInfo, ex);
                baseDto.IsSuccess = false;
                baseDto.Message = errorInfo;   
            }
            return baseDto;
        }  

        public BaseDto<int> InsertMemberAddresses(MemberAddressesDto memberaddressesDto)
        {
            var baseDto = new BaseDto<int>();
            try
            {
                _repository.Insert(Mapper.Map<MemberAddressesEntity>(memberaddressesDto));
                // The insert is saved at once, so success means SaveChanges wrote at least one
                // row.
                baseDto.IsSuccess = _repository.SaveChanges() > 0;
            }
            catch (Exception ex)
            {
                var errorInfo = "添加c_member_addresses出错";
                LogHelper.Instance.LogError(errorInfo, ex);
                baseDto.IsSuccess = false;
                baseDto.Message = errorInfo;
            }
            return baseDto;
        }  

        public BaseDto<int> DeleteMemberAddresses(int id)
        {
            var baseDto = new BaseDto<int>();
            try
            {
                
                // Only the Id is set on the entity handed to Delete, so no existing row is fetched
                // before removal.
                _repository.Delete(new MemberAddressesEntity { Id = id });
                baseDto.IsSuccess = _repository.SaveChanges() > 0;
            }
            catch(Exception ex)
            {
                var errorInfo = "删除c_member_addresses出错";
                LogHelper.Instance.LogError(errorInfo, ex);
                baseDto.IsSuccess = false;
                baseDto.Message = errorInfo;   
            }
            return baseDto;
        }
    }
}
