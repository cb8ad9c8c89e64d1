/*
 * Provides paged listing and single-row insert, update and delete for printer-category rows. Each
 * method maps between PrinterCatesDto and PrinterCatesEntity with AutoMapper maps registered in
 * the constructor and works through one repository taken from RepositoryFactory. Each returns a
 * BaseDto rather than throwing: exceptions are logged and become IsSuccess false with a fixed
 * message naming the table and operation.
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
    public class PrinterCatesService
    {
        private IRepository<PrinterCatesEntity> _repository;
        /// <summary>
        /// Registers both mapping directions before any method can map: listing maps entities to
        /// DTOs, while writes map DTOs to entities. The base call reaches only object.
        /// </summary>
        public PrinterCatesService()
            : base()
        {
            Mapper.CreateMap<PrinterCatesEntity, PrinterCatesDto>();
            Mapper.CreateMap<PrinterCatesDto, PrinterCatesEntity>();
            _repository = RepositoryFactory<PrinterCatesEntity>.GetRepository();
        }
        
                
        /// <summary>
        /// Returns the BaseDto untouched when the condition is null. Otherwise rows are ordered by
        /// Id and cut to the requested one-based page: for 45 rows with PageSize 20, the result
        /// reports 3 pages and a TotalItem of 45, and page 3 lists 5 items.
        /// </summary>
        public BaseDto<PageDto<PrinterCatesDto>> QueryPrinterCates(PrinterCatesCondDto printercatesCondDto)
        {
            BaseDto<PageDto<PrinterCatesDto>> baseDto = new BaseDto<PageDto<PrinterCatesDto>>();
            try
            {
                if (printercatesCondDto != null)
                {
                    var query = _repository.Query();
                    
                    // A page index or size below 1 makes ToPagedList throw, so the call ends in
                    // the catch with IsSuccess false.
                    var pagedLiquor = query.OrderBy(o => o.Id).ToPagedList(printercatesCondDto.CurrentPageIndex, printercatesCondDto.PageSize);

                    baseDto.IsSuccess = true;
                    
                    var result = new PageDto<PrinterCatesDto>
                    {
                        ToalPage = pagedLiquor.PageCount,
                        CurrentPageIndex = pagedLiquor.PageNumber,
                        PageSize = pagedLiquor.PageSize,
                        TotalItem = pagedLiquor.TotalItemCount,
                        Items = new List<PrinterCatesDto>()
                    };
                    pagedLiquor.ToList().ForEach(c => result.Items.Add(Mapper.Map<PrinterCatesDto>(c)));

                    baseDto.Result = result;
                }
            }
            catch (Exception e)
            {
                var msg = "查询c_printer_cates列表出错";
                LorveZo.Service.Core.LogHelper.Instance.LogError(msg, e);
                baseDto.IsSuccess = false;
                baseDto.Message = msg;
            }

            return baseDto;
        }
        /// <summary>
        /// Success requires SaveChanges to report at least one affected row; zero rows gives
        /// IsSuccess false without a Message.
        /// </summary>
        public BaseDto<int> UpdatePrinterCates(PrinterCatesDto printercatesDto)
        {
            BaseDto<int> baseDto = new BaseDto<int>();
            try
            {
                var model = Mapper.Map<PrinterCatesEntity>(printercatesDto);
                _repository.Update(model, false);
                baseDto.IsSuccess = _repository.SaveChanges() > 0;
                              
            }
            catch (Exception e)
            {
                var msg = "更新c_printer_cates出错";
                LorveZo.Service.Core.LogHelper.Instance.LogError(msg, e);
                baseDto.IsSuccess = false;
                baseDto.Message = msg;
            }
            return baseDto;
        }

        public BaseDto<int> InsertPrinterCates(PrinterCatesDto printercatesDto)
        {
            BaseDto<int> baseDto = new BaseDto<int>();
            try
            {
                var model = Mapper.Map<PrinterCatesEntity>(printercatesDto);
                _repository.Insert(model);
                // As with update, success means at least one row was written by SaveChanges.
                baseDto.IsSuccess = _repository.SaveChanges() > 0;
            }
            catch (Exception e)
            {
                var msg = "添加c_printer_cates出错";
                LorveZo.Service.Core.LogHelper.Instance.LogError(msg, e);
                baseDto.IsSuccess = false;
                baseDto.Message = msg;
            }
            return baseDto;
        }
        public BaseDto<int> DeletePrinterCates(int id)
        {
            BaseDto<int> baseDto = new BaseDto<int>();
            try
            {
                // Only Id is set on the entity passed to Delete, so deletion is by key and needs
                // no prior read.
                _repository.Delete(new PrinterCatesEntity() { Id = id });
                baseDto.IsSuccess = _repository.SaveChanges() > 0;
                     
            }
            catch (Exception e)
            {
                var msg = "删除c_printer_cates出错";
                LorveZo.Service.Core.LogHelper.Instance.LogError(msg, e);
                baseDto.IsSuccess = false;
                baseDto.Message = msg;
            }
            return baseDto;
        }
    }
}
