/*
 * Pages through feature records and inserts, updates and deletes single ones, converting between
 * FeaturesEntity and FeaturesDto with AutoMapper. The constructor registers both mapping
 * directions and fetches a repository from RepositoryFactory, and every method then works through
 * that one _repository field. Each method catches any exception, logs it with a fixed text and
 * returns a BaseDto whose IsSuccess tells the outcome; only the query fills Result.
 */
using System.Data.Entity;
using System.Linq;
using AutoMapper;
using PagedList;
using LorveZo.Service.Core;
using LorveZo.Service.Core.Condto;
using LorveZo.Service.Core.Dto;
using LorveZo.Service.Core.Entity;
using LorveZo.Service.Repository;
namespace LorveZo.Service.Business
{
    public class FeaturesService
    {
        /// <summary>
        /// Set once in the constructor; each write method stages a change on it and calls
        /// SaveChanges on the same object.
        /// </summary>
        private IRepository<FeaturesEntity> _repository = null;

        public FeaturesService()
        {
            // 设置需要进行AutoMapper的属性
            Mapper.CreateMap<FeaturesEntity, FeaturesDto>();
            Mapper.CreateMap<FeaturesDto, FeaturesEntity>();
            _repository = RepositoryFactory<FeaturesEntity>.GetRepository();
        }

        public BaseDto<PageDto<FeaturesDto>> QueryFeatures(FeaturesCondDto featuresCondDto)
        {
            BaseDto<PageDto<FeaturesDto>> baseDto = new BaseDto<PageDto<FeaturesDto>>();
            try
            {
                if (featuresCondDto != null)
                {
                    var q = _repository.Query();
                    // Ordering by Id gives Entity Framework the sorted input it needs before it
                    // can skip rows. ToPagedList counts all rows, then skips (page−1)×size and
                    // takes size: page 3 of size 10 over 45 rows yields rows 21–30 and a PageCount
                    // of 5. A page index or size below 1 makes PagedList throw, which ends in the
                    // catch.
                    var result = q.OrderBy(o=>o.Id).ToPagedList(featuresCondDto.CurrentPageIndex, featuresCondDto.PageSize);
                    // Set before mapping, so if a mapping throws, the catch resets it to false.
                    baseDto.IsSuccess = true;
                    var pageDto = new PageDto<FeaturesDto>
                    {
                        ToalPage = result.PageCount,
                        CurrentPageIndex = result.PageNumber,
                        PageSize = result.PageSize,
                        TotalItem = result.TotalItemCount,
                        Items = new System.Collections.Generic.List<FeaturesDto>()
                    };
                    result.ToList().ForEach(c => pageDto.Items.Add(Mapper.Map<FeaturesDto>(c)));
                    baseDto.Result = pageDto;
                }
            }
            catch (System.Exception ex)
            {
                string message = "查询c_features列表出错";
                LogHelper.Instance.LogError(message, ex);
                baseDto.IsSuccess = false;
                baseDto.Message = message;
            }
            return baseDto;
        }
        
        public BaseDto<int> UpdateFeatures(FeaturesDto featuresDto)
        {
            BaseDto<int> baseDto = new BaseDto<int>();
            try
            {
                _repository.Update(Mapper.Map<FeaturesEntity>(featuresDto), false);
                // Success needs SaveChanges to report more than zero rows. A zero count fails
                // without any Message, and Result stays unset in every write method.
                baseDto.IsSuccess = _repository.SaveChanges() > 0;
            }
            catch (System.Exception ex)
            {
                string message = "更新c_features出错";
                LogHelper.Instance.LogError(message, ex);
                baseDto.IsSuccess = false;
                baseDto.Message = message;
            }
            return baseDto;
        }

        public BaseDto<int> InsertFeatures(FeaturesDto featuresDto)
        {
            BaseDto<int> baseDto = new BaseDto<int>();
            try
            {
                _repository.Insert(Mapper.Map<FeaturesEntity>(featuresDto));
                baseDto.IsSuccess = _repository.SaveChanges() > 0;
            }
            catch (System.Exception ex)
            {
                string message = "添加c_features出错";
                LogHelper.Instance.LogError(message, ex);
                baseDto.IsSuccess = false;
                baseDto.Message = message;
            }
            return baseDto;
        }

        public BaseDto<int> DeleteFeatures(int id)
        {
            BaseDto<int> baseDto = new BaseDto<int>();
            try
            {
                _repository.Delete(new FeaturesEntity { Id = id });
                baseDto.IsSuccess = _repository.SaveChanges() > 0;
            }
            catch (System.Exception ex)
            {
                string message = "删除c_features出错";
                LogHelper.Instance.LogError(message, ex);
                baseDto.IsSuccess = false;
                baseDto.Message = message;
            }
            return baseDto;
        }
    }
}
