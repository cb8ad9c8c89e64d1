/*
 * Lists goods component choose detail records page by page and updates, inserts or deletes single
 * ones, mapping between GoodsComponentChooseDetailEntity and its DTO with AutoMapper. The
 * constructor registers both maps and obtains a repository from RepositoryFactory, and all four
 * methods share that repository through _repository. Errors are not passed to the caller: each
 * method catches the exception, logs it and returns a BaseDto with IsSuccess false and a fixed
 * Message.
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
    public class GoodsComponentChooseDetailService
    {
        /// <summary>
        /// Assigned once by the constructor and reused by every call on this instance.
        /// </summary>
        private IRepository<GoodsComponentChooseDetailEntity> _repository = null;

        public GoodsComponentChooseDetailService()
        {
            // 设置需要进行AutoMapper的属性
            Mapper.CreateMap<GoodsComponentChooseDetailEntity, GoodsComponentChooseDetailDto>();
            Mapper.CreateMap<GoodsComponentChooseDetailDto, GoodsComponentChooseDetailEntity>();
            _repository = RepositoryFactory<GoodsComponentChooseDetailEntity>.GetRepository();
        }

        public BaseDto<PageDto<GoodsComponentChooseDetailDto>> QueryGoodsComponentChooseDetail(GoodsComponentChooseDetailCondDto goodscomponentchoosedetailCondDto)
        {
            BaseDto<PageDto<GoodsComponentChooseDetailDto>> baseDto = new BaseDto<PageDto<GoodsComponentChooseDetailDto>>();
            try
            {
                if (goodscomponentchoosedetailCondDto != null)
                {
                    var q = _repository.Query();
                    // ToPagedList needs ordered input because Entity Framework only skips rows
                    // over a sorted query; it then runs a count and a skip/take. With page 2, size
                    // 5 and 12 rows, it returns rows 6–10, a PageNumber of 2 and a PageCount of 3.
                    // A page index or size under 1 throws inside PagedList and is reported through
                    // the catch.
                    var result = q.OrderBy(o=>o.Id).ToPagedList(goodscomponentchoosedetailCondDto.CurrentPageIndex, goodscomponentchoosedetailCondDto.PageSize);
                    // Raised before mapping, so the catch can still lower it if any item fails to
                    // map.
                    baseDto.IsSuccess = true;
                    var pageDto = new PageDto<GoodsComponentChooseDetailDto>
                    {
                        ToalPage = result.PageCount,
                        CurrentPageIndex = result.PageNumber,
                        PageSize = result.PageSize,
                        TotalItem = result.TotalItemCount,
                        Items = new System.Collections.Generic.List<GoodsComponentChooseDetailDto>()
                    };
                    // Items keep the Id order of the page, and each entity is converted with the
                    // Entity-to-Dto map registered in the constructor.
                    result.ToList().ForEach(c => pageDto.Items.Add(Mapper.Map<GoodsComponentChooseDetailDto>(c)));
                    baseDto.Result = pageDto;
                }
            }
            catch (System.Exception ex)
            {
                // The caller sees only this fixed text; the exception details go to the log alone.
                string message = "查询c_goods_component_choose_detail列表出错";
                LogHelper.Instance.LogError(message, ex);
                baseDto.IsSuccess = false;
                baseDto.Message = message;
            }
            return baseDto;
        }
        
        public BaseDto<int> UpdateGoodsComponentChooseDetail(GoodsComponentChooseDetailDto goodscomponentchoosedetailDto)
        {
            BaseDto<int> baseDto = new BaseDto<int>();
            try
            {
                _repository.Update(Mapper.Map<GoodsComponentChooseDetailEntity>(goodscomponentchoosedetailDto), false);
                // A count of zero from SaveChanges reports failure without a Message, whereas an
                // exception fills one in.
                baseDto.IsSuccess = _repository.SaveChanges() > 0;
            }
            catch (System.Exception ex)
            {
                string message = "更新c_goods_component_choose_detail出错";
                LogHelper.Instance.LogError(message, ex);
                baseDto.IsSuccess = false;
                baseDto.Message = message;
            }
            return baseDto;
        }

        public BaseDto<int> InsertGoodsComponentChooseDetail(GoodsComponentChooseDetailDto goodscomponentchoosedetailDto)
        {
            BaseDto<int> baseDto = new BaseDto<int>();
            try
            {
                _repository.Insert(Mapper.Map<GoodsComponentChooseDetailEntity>(goodscomponentchoosedetailDto));
                baseDto.IsSuccess = _repository.SaveChanges() > 0;
            }
            catch (System.Exception ex)
            {
                string message = "添加c_goods_component_choose_detail出错";
                LogHelper.Instance.LogError(message, ex);
                baseDto.IsSuccess = false;
                baseDto.Message = message;
            }
            return baseDto;
        }

        public BaseDto<int> DeleteGoodsComponentChooseDetail(int id)
        {
            BaseDto<int> baseDto = new BaseDto<int>();
            try
            {
                // A stub holding only the key stands in for the stored row; its other properties
                // stay at their defaults.
                _repository.Delete(new GoodsComponentChooseDetailEntity { Id = id });
                baseDto.IsSuccess = _repository.SaveChanges() > 0;
            }
            catch (System.Exception ex)
            {
                string message = "删除c_goods_component_choose_detail出错";
                LogHelper.Instance.LogError(message, ex);
                baseDto.IsSuccess = false;
                baseDto.Message = message;
            }
            return baseDto;
        }
    }
}
