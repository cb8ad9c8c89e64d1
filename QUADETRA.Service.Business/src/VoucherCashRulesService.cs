/*
 * Manages voucher face-value rules. Paged listing, update, insert and delete by id go through a
 * repository obtained from RepositoryFactory, while GetVoucherCashRules reads one voucher's rules
 * straight from the underlying DbContext. The CRUD methods map between VoucherCashRulesEntity and
 * VoucherCashRulesDto with AutoMapper and return a BaseDto whose IsSuccess carries the outcome;
 * any exception there is logged and turned into a fixed Message. GetVoucherCashRules has no such
 * handling, so its exceptions reach the caller.
 */
using AutoMapper;
using PagedList;
using System;
using System.Collections.Generic;
using System.Data.Entity;
using System.Linq;
using System.Linq.Expressions;
using LorveZo.Service.Core;
using LorveZo.Service.Core.Condto;
using LorveZo.Service.Core.Dto;
using LorveZo.Service.Core.Entity;
using LorveZo.Service.Repository;

namespace LorveZo.Service.Business
{
    /// <summary>
    /// 抵用券面值规则表服务类。
    /// </summary>
    public class VoucherCashRulesService
    {
        /// <summary>
        /// Set once in the constructor and shared by every method, so inserts, updates, deletes and
        /// the rule lookup all work through this one repository for the life of the service.
        /// </summary>
        private IRepository<VoucherCashRulesEntity> _repository;
        /// <summary>
        /// Initializes a new instance of the <see cref="VoucherCashRulesService" /> class.
        /// </summary>
        public VoucherCashRulesService()
        {
            // These maps are registered on AutoMapper's static Mapper. The paged query and the
            // write methods rely on both directions, while GetVoucherCashRules builds its DTOs by
            // hand and needs neither.
            Mapper.CreateMap<VoucherCashRulesEntity, VoucherCashRulesDto>();
            Mapper.CreateMap<VoucherCashRulesDto, VoucherCashRulesEntity>();
            _repository = RepositoryFactory<VoucherCashRulesEntity>.GetRepository();
        }

        /// <summary>
        /// 查询抵用券面值规则表列表。
        /// </summary>
        public BaseDto<PageDto<VoucherCashRulesDto>> QueryVoucherCashRules(VoucherCashRulesCondDto vouchercashrulesCondDto)
        {
            var result = new BaseDto<PageDto<VoucherCashRulesDto>>();
            try
            {
                
                if (vouchercashrulesCondDto != null)
                {
                    var query = _repository.Query(null, null);
                    // Only CurrentPageIndex and PageSize are read from the condition. Entity
                    // Framework requires the Id ordering before paging skips rows, and it keeps
                    // pages stable: with 23 rules and PageSize 10, PageCount is 3 and page 3 holds
                    // the last 3 rules. An index or size below 1 makes ToPagedList throw into the
                    // catch.
                    var list = query.OrderBy(o => o.Id).ToPagedList(vouchercashrulesCondDto.CurrentPageIndex, vouchercashrulesCondDto.PageSize);
                    result.IsSuccess=true;
                    var data = new PageDto<VoucherCashRulesDto>
                    {
                        ToalPage = list.PageCount,
                        CurrentPageIndex = list.PageNumber,
                        PageSize = list.PageSize,
                        TotalItem = list.TotalItemCount,
                        Items = new List<VoucherCashRulesDto>()
                    };
                    list.ToList().ForEach(c => data.Items.Add(Mapper.Map<VoucherCashRulesDto>(c)));
                    result.Result = data;
                }
                
            }
            catch (Exception ex)
            {
                const string errMessage = "查询c_voucher_cash_rules列表出错";
                LogHelper.Instance.LogError(errMessage, ex);
                result.IsSuccess = false;
                result.Message = errMessage;
            }
            return result;
        }

        /// <summary>
        /// 更新抵用券面值规则实体。
        /// </summary>
        /// <param name="vouchercashrulesDto">The vouchercashrules dto.</param>
        /// <returns>BaseDto.</returns>
        public BaseDto<int> UpdateVoucherCashRules(VoucherCashRulesDto vouchercashrulesDto)
        {
            var result = new BaseDto<int>();
            try
            {
                _repository.Update(Mapper.Map<VoucherCashRulesEntity>(vouchercashrulesDto));
                // IsSuccess is true only when the save reports at least one affected row. Zero
                // rows leaves IsSuccess false without a Message.
                result.IsSuccess = _repository.SaveChanges() > 0;
            }
            catch (Exception ex)
            {
                const string errmessage = "更新c_voucher_cash_rules出错";
                LogHelper.Instance.LogError(errmessage, ex);
                result.IsSuccess = false;
                result.Message = errmessage;
            }
            return result;
        }

        /// <summary>
        /// 插入抵用券面值规则实体。
        /// </summary>
        /// <param name="vouchercashrulesDto">The vouchercashrules dto.</param>
        /// <returns>BaseDto.</returns>
        public BaseDto<int> InsertVoucherCashRules(VoucherCashRulesDto vouchercashrulesDto)
        {
            var result = new BaseDto<int>();
            try
            {
                _repository.Insert(Mapper.Map<VoucherCashRulesEntity>(vouchercashrulesDto));
                result.IsSuccess = _repository.SaveChanges() > 0;
            }
            catch (Exception ex)
            {
                const string errmessage = "添加c_voucher_cash_rules出错";
                LogHelper.Instance.LogError(errmessage, ex);
                result.IsSuccess = false;
                result.Message = errmessage;
            }
            return result;
        }

        /// <summary>
        /// 删除抵用券面值规则实体。
        /// </summary>
        /// <param name="id">ID.</param>
        /// <returns>BaseDto.</returns>
        public BaseDto<int> DeleteVoucherCashRules(int id)
        {
            var result = new BaseDto<int>();
            try
            {
                // The stub carries only Id, so the rule is removed by key without a prior read.
                _repository.Delete(new VoucherCashRulesEntity{Id=id});
                result.IsSuccess = _repository.SaveChanges() > 0;
            }
            catch (Exception ex)
            {
                const string errmessage = "删除c_voucher_cash_rules出错";
                LogHelper.Instance.LogError(errmessage, ex);
                result.IsSuccess = false;
                result.Message = errmessage;
            }
            return result;
        }

        public List<VoucherCashRulesDto> GetVoucherCashRules(int voucherId)
        {
            // The expression captures voucherId, so Entity Framework translates the comparison to
            // SQL and sends the id as a query parameter.
            Expression<Func<VoucherCashRulesEntity, bool>> predicate = it => it.Voucher_id == voucherId;

            // AsNoTracking keeps the returned rows out of the context's change tracker. Projecting
            // into the DTO inside the query means only these five columns are selected. Nothing
            // runs against the database until ToList below.
            var entity = _repository.GetDbContext().Set<VoucherCashRulesEntity>().AsNoTracking().Where(predicate).Select(o => new VoucherCashRulesDto 
            {
                Id=o.Id,
                Max=o.Max,
                Voucher_id=o.Voucher_id,
                Min=o.Min,
                Value=o.Value
            });

            // A voucher with no rules yields an empty list, so callers get an empty collection
            // rather than null. For voucherId 7 with two rule rows, two DTOs come back in no
            // guaranteed order, because no ordering is applied.
            return entity == null ? new List<VoucherCashRulesDto>() : entity.ToList();
        }
        
    }
}
