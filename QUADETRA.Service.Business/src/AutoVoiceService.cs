/*
 * Pages, updates, inserts and deletes AutoVoiceEntity rows for callers that work with
 * AutoVoiceDto. The constructor registers AutoMapper maps in both directions and obtains a
 * repository. Each method maps between DTO and entity, calls the repository and, for writes,
 * commits with SaveChanges. Every method catches any exception, logs it with a fixed message, and
 * reports the outcome through a BaseDto instead of throwing.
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
    public class AutoVoiceService
    {
        /// <summary>
        /// Set once in the constructor and used by every method below.
        /// </summary>
        private IRepository<LorveZo.Service.Core.Entity.AutoVoiceEntity> _repository = null;

        public AutoVoiceService()
        {
            // These maps are registered on AutoMapper's static Mapper each time a service is
            // constructed. Every Mapper.Map call in this class depends on them, so they must exist
            // before any method runs.
            Mapper.CreateMap<LorveZo.Service.Core.Entity.AutoVoiceEntity, LorveZo.Service.Core.Dto.AutoVoiceDto>();
            Mapper.CreateMap<LorveZo.Service.Core.Dto.AutoVoiceDto, LorveZo.Service.Core.Entity.AutoVoiceEntity>();

            // No context is passed, so the repository factory alone decides which context this
            // service uses.
            this._repository = RepositoryFactory<LorveZo.Service.Core.Entity.AutoVoiceEntity>.GetRepository(null);
        }

        public BaseDto<PageDto<AutoVoiceDto>> QueryAutoVoice(AutoVoiceCondDto autovoiceCondDto)
        {
            var result = new BaseDto<PageDto<AutoVoiceDto>>();

            try
            {
                // With a null condition object nothing is queried; the result comes back with
                // Result unset and IsSuccess left as BaseDto sets it.
                if (autovoiceCondDto != null)
                {
                    var query = _repository.Query();

                    // Sorting by Id gives the pages a fixed order. ToPagedList treats
                    // CurrentPageIndex as 1-based and throws for a page index or size below 1,
                    // which ends in the catch below. Example: 45 rows, PageSize 10, page 5 gives
                    // PageCount 5, TotalItemCount 45 and 5 items.
                    IPagedList<LorveZo.Service.Core.Entity.AutoVoiceEntity> list = query.OrderBy(o => o.Id).ToPagedList(autovoiceCondDto.CurrentPageIndex, autovoiceCondDto.PageSize);

                    result.IsSuccess = true;

                    var pageResult = new PageDto<AutoVoiceDto>
                    {
                        ToalPage = list.PageCount,
                        CurrentPageIndex = list.PageNumber,
                        PageSize = list.PageSize,
                        TotalItem = list.TotalItemCount,
                        Items = new List<AutoVoiceDto>()
                    };

                    // Each entity on the page is turned into a DTO through the entity-to-DTO map
                    // registered in the constructor.
                    list.ToList().ForEach(c => pageResult.Items.Add(Mapper.Map<AutoVoiceDto>(c)));
                    result.Result = pageResult;
                }          
                
            }
            catch (Exception ex)
            {
                // The caller gets only this fixed message (error querying the c_auto_voice list);
                // the exception details go to the log.
                string msg = "查询c_auto_voice列表出错";
                LogHelper.Instance.LogError(msg, ex);

                result.IsSuccess = false;
                result.Message = msg;
            }

            return result;
        }

        public BaseDto<int> UpdateAutoVoice(AutoVoiceDto autovoiceDto)
        {
            var result = new BaseDto<int>();

            try
            {
                // The DTO is mapped into a new entity object, not into a row loaded from the
                // store.
                _repository.Update(Mapper.Map<AutoVoiceDto, LorveZo.Service.Core.Entity.AutoVoiceEntity>(autovoiceDto), false);
                // Success means SaveChanges reported at least one affected row; zero rows gives
                // false with no message.
                result.IsSuccess = _repository.SaveChanges() > 0;

            }
            catch (Exception ex)
            {
                string msg = "更新c_auto_voice出错";
                LogHelper.Instance.LogError(msg, ex);
                result.IsSuccess = false;
                result.Message = msg;
            }

            return result;
        }

        public BaseDto<int> InsertAutoVoice(AutoVoiceDto autovoiceDto)
        {
            var result = new BaseDto<int>();

            try
            {
                _repository.Insert(Mapper.Map<AutoVoiceDto, LorveZo.Service.Core.Entity.AutoVoiceEntity>(autovoiceDto));
                result.IsSuccess = _repository.SaveChanges() > 0;
            }
            catch (Exception ex)
            {
                string msg = "添加c_auto_voice出错";
                LogHelper.Instance.LogError(msg, ex);

                result.IsSuccess = false;
                result.Message = msg;
            }

            return result;
        }

        public BaseDto<int> DeleteAutoVoice(int id)
        {
            var result = new BaseDto<int>();
            try
            {
                // Delete receives an entity with only Id set, so no row is read first.
                _repository.Delete(new LorveZo.Service.Core.Entity.AutoVoiceEntity { Id = id });
                result.IsSuccess = _repository.SaveChanges() > 0;
            }
            catch (Exception ex)
            {
                string msg = "删除c_auto_voice出错";
                LogHelper.Instance.LogError(msg, ex);

                result.IsSuccess = false;
                result.Message = msg;
            }

            return result;
        }
    }
}
