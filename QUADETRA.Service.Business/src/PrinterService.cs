/*
 * Provides paged listing and single-row insert, update and delete for printer rows. Conversion
 * between PrinterDto and PrinterEntity uses AutoMapper maps set up in the constructor, and every
 * operation runs through one repository from RepositoryFactory. Errors never escape: each method
 * logs the exception and returns IsSuccess false with a fixed message.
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
    public class PrinterService
    {
        private IRepository<PrinterEntity> _repository;
        /// <summary>
        /// Both maps are registered because the listing converts entities to DTOs and insert and
        /// update convert DTOs to entities.
        /// </summary>
        public PrinterService()
            : base()
        {
            Mapper.CreateMap<PrinterEntity, PrinterDto>();
            Mapper.CreateMap<PrinterDto, PrinterEntity>();
            _repository = RepositoryFactory<PrinterEntity>.GetRepository();
        }
               
        /// <summary>
        /// A null condition returns the BaseDto unchanged. Otherwise paging is one-based: 10 rows
        /// with PageSize 4 give PageCount 3, and page 3 holds the last 2 rows by Id.
        /// </summary>
        public BaseDto<PageDto<PrinterDto>> QueryPrinter(PrinterCondDto printerCondDto)
        {
            BaseDto<PageDto<PrinterDto>> baseDto = new BaseDto<PageDto<PrinterDto>>();
            try
            {
                if (printerCondDto != null)
                {
                    var query = _repository.Query();
                    
                    // A page index or size under 1 throws from ToPagedList, and the catch turns
                    // that into a failed result.
                    var pagedLiquor = query.OrderBy(o => o.Id).ToPagedList(printerCondDto.CurrentPageIndex, printerCondDto.PageSize);

                    baseDto.IsSuccess = true;
                    
                    var result = new PageDto<PrinterDto>
                    {
                        ToalPage = pagedLiquor.PageCount,
                        CurrentPageIndex = pagedLiquor.PageNumber,
                        PageSize = pagedLiquor.PageSize,
                        TotalItem = pagedLiquor.TotalItemCount,
                        Items = new List<PrinterDto>()
                    };
                    pagedLiquor.ToList().ForEach(c => result.Items.Add(Mapper.Map<PrinterDto>(c)));

                    baseDto.Result = result;
                }
            }
            catch (Exception e)
            {
                var msg = "查询c_printer列表出错";
                LorveZo.Service.Core.LogHelper.Instance.LogError(msg, e);
                baseDto.IsSuccess = false;
                baseDto.Message = msg;
            }

            return baseDto;
        }
        /// <summary>
        /// Success means SaveChanges affected at least one row; zero affected rows returns false
        /// with no Message.
        /// </summary>
        public BaseDto<int> UpdatePrinter(PrinterDto printerDto)
        {
            BaseDto<int> baseDto = new BaseDto<int>();
            try
            {
                var model = Mapper.Map<PrinterEntity>(printerDto);
                _repository.Update(model, false);
                baseDto.IsSuccess = _repository.SaveChanges() > 0;
                              
            }
            catch (Exception e)
            {
                var msg = "更新c_printer出错";
                LorveZo.Service.Core.LogHelper.Instance.LogError(msg, e);
                baseDto.IsSuccess = false;
                baseDto.Message = msg;
            }
            return baseDto;
        }

        public BaseDto<int> InsertPrinter(PrinterDto printerDto)
        {
            BaseDto<int> baseDto = new BaseDto<int>();
            try
            {
                var model = Mapper.Map<PrinterEntity>(printerDto);
                _repository.Insert(model);
                baseDto.IsSuccess = _repository.SaveChanges() > 0;
            }
            catch (Exception e)
            {
                var msg = "添加c_printer出错";
                LorveZo.Service.Core.LogHelper.Instance.LogError(msg, e);
                baseDto.IsSuccess = false;
                baseDto.Message = msg;
            }
            return baseDto;
        }
        public BaseDto<int> DeletePrinter(int id)
        {
            BaseDto<int> baseDto = new BaseDto<int>();
            try
            {
                // Deletion is by key: the entity passed in carries only Id.
                _repository.Delete(new PrinterEntity() { Id = id });
                baseDto.IsSuccess = _repository.SaveChanges() > 0;
                     
            }
            catch (Exception e)
            {
                var msg = "删除c_printer出错";
                LorveZo.Service.Core.LogHelper.Instance.LogError(msg, e);
                baseDto.IsSuccess = false;
                baseDto.Message = msg;
            }
            return baseDto;
        }
    }
}
