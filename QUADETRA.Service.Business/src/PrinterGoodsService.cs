/*
 * Provides paged listing and single-row insert, update and delete for printer-goods rows. Each
 * method converts between PrinterGoodsDto and PrinterGoodsEntity with AutoMapper, calls the
 * repository obtained in the constructor, and commits with SaveChanges. Results come back in a
 * BaseDto: a caught exception is logged and reported as IsSuccess false with a fixed message, so
 * callers must check the flag rather than expect an exception.
 */
using AutoMapper;
using PagedList;
using System;
using System.Collections.Generic;
using System.Linq;
using LorveZo.Service.Core;
using LorveZo.Service.Core.Condto;
using LorveZo.Service.Core.Dto;
using LorveZo.Service.Core.Entity;
using LorveZo.Service.Repository;

namespace LorveZo.Service.Business
{
    public class PrinterGoodsService
    {
        private IRepository<PrinterGoodsEntity> _repository;
        /// <summary>
        /// Creating the maps here makes every method usable only after construction, and each new
        /// instance registers them again.
        /// </summary>
        public PrinterGoodsService()
            : base()
        {
            Mapper.CreateMap<PrinterGoodsEntity, PrinterGoodsDto>();
            Mapper.CreateMap<PrinterGoodsDto, PrinterGoodsEntity>();
            _repository = RepositoryFactory<PrinterGoodsEntity>.GetRepository();
        }
        
                
        /// <summary>
        /// Does nothing but return the empty BaseDto when the condition is null. With 7 rows and
        /// PageSize 5, page 1 lists Ids in ascending order up to the fifth row and page 2 the last
        /// 2, with ToalPage 2.
        /// </summary>
        public BaseDto<PageDto<PrinterGoodsDto>> QueryPrinterGoods(PrinterGoodsCondDto printergoodsCondDto)
        {
            BaseDto<PageDto<PrinterGoodsDto>> baseDto = new BaseDto<PageDto<PrinterGoodsDto>>();
            try
            {
                if (printergoodsCondDto != null)
                {
                    var query = _repository.Query();
                    
                    // The Id ordering keeps pages from overlapping between calls; a non-positive
                    // page index or size throws inside ToPagedList and is caught below.
                    var pagedLiquor = query.OrderBy(o => o.Id).ToPagedList(printergoodsCondDto.CurrentPageIndex, printergoodsCondDto.PageSize);

                    baseDto.IsSuccess = true;
                    
                    var result = new PageDto<PrinterGoodsDto>
                    {
                        ToalPage = pagedLiquor.PageCount,
                        CurrentPageIndex = pagedLiquor.PageNumber,
                        PageSize = pagedLiquor.PageSize,
                        TotalItem = pagedLiquor.TotalItemCount,
                        Items = new List<PrinterGoodsDto>()
                    };
                    // Each entity on the page is mapped to its DTO, keeping the Id order.
                    pagedLiquor.ToList().ForEach(c => result.Items.Add(Mapper.Map<PrinterGoodsDto>(c)));

                    baseDto.Result = result;
                }
            }
            catch (Exception e)
            {
                var msg = "查询c_printer_goods列表出错";
                LorveZo.Service.Core.LogHelper.Instance.LogError(msg, e);
                baseDto.IsSuccess = false;
                baseDto.Message = msg;
            }

            return baseDto;
        }
        /// <summary>
        /// IsSuccess reflects whether SaveChanges affected any row; an update that touches nothing
        /// returns false with no Message.
        /// </summary>
        public BaseDto<int> UpdatePrinterGoods(PrinterGoodsDto printergoodsDto)
        {
            BaseDto<int> baseDto = new BaseDto<int>();
            try
            {
                var model = Mapper.Map<PrinterGoodsEntity>(printergoodsDto);
                _repository.Update(model, false);
                baseDto.IsSuccess = _repository.SaveChanges() > 0;
                              
            }
            catch (Exception e)
            {
                var msg = "更新c_printer_goods出错";
                LorveZo.Service.Core.LogHelper.Instance.LogError(msg, e);
                baseDto.IsSuccess = false;
                baseDto.Message = msg;
            }
            return baseDto;
        }

        public BaseDto<int> InsertPrinterGoods(PrinterGoodsDto printergoodsDto)
        {
            BaseDto<int> baseDto = new BaseDto<int>();
            try
            {
                var model = Mapper.Map<PrinterGoodsEntity>(printergoodsDto);
                _repository.Insert(model);
                baseDto.IsSuccess = _repository.SaveChanges() > 0;
            }
            catch (Exception e)
            {
                var msg = "添加c_printer_goods出错";
                LorveZo.Service.Core.LogHelper.Instance.LogError(msg, e);
                baseDto.IsSuccess = false;
                baseDto.Message = msg;
            }
            return baseDto;
        }
        /// <summary>
        /// The stub entity holds only Id, so the row is removed by key without loading it first.
        /// </summary>
        public BaseDto<int> DeletePrinterGoods(int id)
        {
            BaseDto<int> baseDto = new BaseDto<int>();
            try
            {
                _repository.Delete(new PrinterGoodsEntity() { Id = id });
                baseDto.IsSuccess = _repository.SaveChanges() > 0;
                     
            }
            catch (Exception e)
            {
                var msg = "删除c_printer_goods出错";
                LorveZo.Service.Core.LogHelper.Instance.LogError(msg, e);
                baseDto.IsSuccess = false;
                baseDto.Message = msg;
            }
            return baseDto;
        }
    }
}
