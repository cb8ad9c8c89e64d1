/*
 * Reads and writes merchant pay type records through the inherited Repository, maps each entity to
 * or from MerchantPayTypesDto with AutoMapper, and wraps most results in BaseDto. The constructor
 * registers both mappings before any method uses Mapper. Each read or write runs inside try/catch,
 * so exceptions are logged and never rethrown. A failed list call or write comes back with
 * IsSuccess false and a Message, while the by-id lookup returns null instead.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using LorveZo.Service.Core;
using LorveZo.Service.Repository;
using LorveZo.Service.Core.Entity;
using LorveZo.Service.Core.Dto;
using LorveZo.Service.Core.Condto;
using System.Data.SqlClient;
using System.Data;
using System.Data.Entity;
using AutoMapper;
using PagedList;

namespace LorveZo.Service.Business
{
    public class MerchantPayTypesService : BaseService<MerchantPayTypesEntity>
    {
        public MerchantPayTypesService(DbContext dbContext = null)
            : base(dbContext)
        {
            // Both directions are registered because reads map entity to DTO, while insert and
            // update map DTO to entity.
            Mapper.CreateMap<MerchantPayTypesEntity, MerchantPayTypesDto>();
            Mapper.CreateMap<MerchantPayTypesDto, MerchantPayTypesEntity>();
        }

        #region 取得c_merchant_pay_types
        public BaseDto<PageDto<MerchantPayTypesDto>> QueryMerchantPayTypes(MerchantPayTypesCondDto merchantpaytypesCondDto)
        {
            BaseDto<PageDto<MerchantPayTypesDto>> returnDto = new BaseDto<PageDto<MerchantPayTypesDto>>();
            try
            {
                // When the condition is null, nothing runs: IsSuccess is never set and Result is
                // left unassigned.
                if (merchantpaytypesCondDto != null)
                {
                    var merchantpaytypesQuery = Repository.Query(null);
                    // The OrderBy by Id matters because Entity Framework needs an ordered query
                    // before the Skip/Take that ToPagedList issues. It also keeps page contents
                    // stable between calls. CurrentPageIndex is 1-based. For example, with 25 rows
                    // and PageSize 10, page 3 holds rows 21–25 and PageCount is 3.
                    IPagedList<MerchantPayTypesEntity> merchantpaytypesEntityList = merchantpaytypesQuery.OrderBy(o => o.Id).ToPagedList(merchantpaytypesCondDto.CurrentPageIndex, merchantpaytypesCondDto.PageSize);
                    returnDto.IsSuccess = true;
                    PageDto<MerchantPayTypesDto> merchantpaytypesPageDto = new PageDto<MerchantPayTypesDto>
                    {
                        ToalPage = merchantpaytypesEntityList.PageCount,
                        CurrentPageIndex = merchantpaytypesEntityList.PageNumber,
                        PageSize = merchantpaytypesEntityList.PageSize,
                        TotalItem = merchantpaytypesEntityList.TotalItemCount,
                        Items = new List<MerchantPayTypesDto>()
                    };
                    // Only the current page's entities are materialised and mapped here;
                    // TotalItemCount above already reflects the whole table.
                    merchantpaytypesEntityList.ToList().ForEach(entity => merchantpaytypesPageDto.Items.Add(Mapper.Map<MerchantPayTypesDto>(entity)));
                    returnDto.Result = merchantpaytypesPageDto;
                }
            }
            catch (Exception ex)
            {
                var messgae = "查询c_merchant_pay_types列表出错";
                LogHelper.Instance.LogError(messgae, ex);
                returnDto.IsSuccess = false;
                returnDto.Message = messgae;
            }
            return returnDto;
        }
        #endregion

        #region 取得c_merchant_pay_types
        public BaseDto<List<MerchantPayTypesDto>> QueryMerchantPayTypes()
        {
            BaseDto<List<MerchantPayTypesDto>> returnDto = new BaseDto<List<MerchantPayTypesDto>>();
            // IsSuccess is preset to true and Result to an empty list, so a caller gets an empty
            // list rather than null even when the query throws. In that case IsSuccess is flipped
            // to false.
            returnDto.IsSuccess = true;
            returnDto.Result = new List<MerchantPayTypesDto>();
            try
            {
                // Only rows with Is_del 0, Active 0 and Allow_recharge 1 are returned.
                // AsNoTracking keeps the read-only entities out of the context's change tracker.
                var merchantpaytypesQuery = Repository.Query(q => q.Is_del == 0 && q.Active == 0&&q.Allow_recharge==1).AsNoTracking();
                var list = merchantpaytypesQuery.ToList();
                list.ForEach(c => returnDto.Result.Add(Mapper.Map<MerchantPayTypesDto>(c)));
            }
            catch (Exception ex)
            {
                var messgae = "查询c_merchant_pay_types列表出错";
                LogHelper.Instance.LogError(messgae, ex);
                returnDto.IsSuccess = false;
                returnDto.Message = messgae;
            }
            return returnDto;
        }
        #endregion


        public BaseDto<List<MerchantPayTypesDto>> GetMerchantPayTypes()
        {
            BaseDto<List<MerchantPayTypesDto>> returnDto = new BaseDto<List<MerchantPayTypesDto>>();
            returnDto.IsSuccess = true;
            returnDto.Result = new List<MerchantPayTypesDto>();
            try
            {
                // Uses the same filter as the parameterless QueryMerchantPayTypes but without the
                // Allow_recharge condition, so it can return a superset of that list.
                var merchantpaytypesQuery = Repository.Query(q => q.Is_del == 0 && q.Active == 0).AsNoTracking();
                var list = merchantpaytypesQuery.ToList();
                list.ForEach(c => returnDto.Result.Add(Mapper.Map<MerchantPayTypesDto>(c)));
            }
            catch (Exception ex)
            {
                var messgae = "查询c_merchant_pay_types列表出错";
                LogHelper.Instance.LogError(messgae, ex);
                returnDto.IsSuccess = false;
                returnDto.Message = messgae;
            }
            return returnDto;
        }
        #region 根据ID取得c_merchant_pay_types
        public MerchantPayTypesDto QueryMerchantPayTypesById(int id)
        {
            MerchantPayTypesDto merchantpaytypesDto = null;
            try
            {
                // An id of zero or less skips the query and returns null.
                if (id > 0)
                {
                    // FirstOrDefault yields null when no row has this Id.
                    var merchantpaytypesEntity = Repository.Query(q => q.Id == id).AsNoTracking().FirstOrDefault();
                    merchantpaytypesDto = Mapper.Map<MerchantPayTypesDto>(merchantpaytypesEntity);
                }
            }
            catch (Exception ex)
            {
                // The error is only logged, so a caller sees null both for a missing row and for a
                // failure.
                var messgae = "查询c_merchant_pay_types列表出错";
                LogHelper.Instance.LogError(messgae, ex);
            }
            return merchantpaytypesDto;
        }
        #endregion

        #region 更新c_merchant_pay_types
        public BaseDto<int> UpdateMerchantPayTypes(MerchantPayTypesDto merchantpaytypesDto)
        {
            BaseDto<int> returnDto = new BaseDto<int>();
            try
            {
                Repository.Update(Mapper.Map<MerchantPayTypesEntity>(merchantpaytypesDto));
                // Success means SaveChanges reported at least one affected row. Result is never
                // assigned, so it stays 0.
                returnDto.IsSuccess = Repository.SaveChanges() > 0;
            }
            catch (Exception ex)
            {
                var messgae = "更新c_merchant_pay_types出错";
                LogHelper.Instance.LogError(messgae, ex);
                returnDto.IsSuccess = false;
                returnDto.Message = messgae;
            }
            return returnDto;
        }
        #endregion

        #region 添加c_merchant_pay_types
        public BaseDto<int> InsertMerchantPayTypes(MerchantPayTypesDto merchantpaytypesDto)
        {
            BaseDto<int> returnDto = new BaseDto<int>();
            try
            {

                // The entity is a fresh mapping of the DTO, so every mapped field comes from the
                // caller's DTO.
                Repository.Insert(Mapper.Map<MerchantPayTypesEntity>(merchantpaytypesDto));
                returnDto.IsSuccess = Repository.SaveChanges() > 0;
            }
            catch (Exception ex)
            {
                var messgae = "添加c_merchant_pay_types出错";
                LogHelper.Instance.LogError(messgae, ex);
                returnDto.IsSuccess = false;
                returnDto.Message = messgae;
            }
            return returnDto;
        }
        #endregion

        #region 删除c_merchant_pay_types
        public BaseDto<int> DeleteMerchantPayTypes(int id)
        {
            BaseDto<int> returnDto = new BaseDto<int>();
            try
            {
                // The entity passed in carries only the Id. IsSuccess is true only if SaveChanges
                // affected at least one row.
                Repository.Delete(new MerchantPayTypesEntity { Id = id });
                returnDto.IsSuccess = Repository.SaveChanges() > 0;
            }
            catch (Exception ex)
            {
                var messgae = "删除c_merchant_pay_types出错";
                LogHelper.Instance.LogError(messgae, ex);
                returnDto.IsSuccess = false;
                returnDto.Message = messgae;
            }
            return returnDto;
        }
        #endregion
    }
}
