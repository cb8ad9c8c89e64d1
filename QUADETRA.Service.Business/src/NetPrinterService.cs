/*
 * Lists NetPrinterEntity rows a page at a time and updates, inserts or deletes them, handing
 * callers NetPrinterDto objects wrapped in a BaseDto. The constructor registers both AutoMapper
 * directions and gets a repository. Each method maps between DTO and entity, calls one repository
 * operation and, for writes, takes success from the count SaveChanges returns. None lets an
 * exception escape: the failure is logged and becomes IsSuccess false with a fixed Message, so
 * callers check the flag rather than catch.
 */
using AutoMapper;
using PagedList;
using System;
using System.Collections.Generic;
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
    /// net_printerService业务类
	/// </summary>
    public class NetPrinterService
    {
        /// <summary>
        /// All four methods share this repository for the life of the instance; it is set once in
        /// the constructor and never replaced.
        /// </summary>
        private IRepository<NetPrinterEntity> _repository;
        /// <summary>
        /// The maps are registered on AutoMapper's static Mapper, which is process-wide, so each
        /// new instance registers them again. They come first because every Mapper.Map call below
        /// depends on them.
        /// </summary>
        public NetPrinterService()
        {
            //初始化automapper
            Mapper.CreateMap<NetPrinterEntity, NetPrinterDto>();
            Mapper.CreateMap<NetPrinterDto, NetPrinterEntity>();

            _repository = RepositoryFactory<NetPrinterEntity>.GetRepository();
        }

        /// <summary>
        /// 查询所有的net_printer，有分页
        /// </summary>
        /// <param name="netprinterCondDto">查询条件</param>
        /// <returns></returns>
        public BaseDto<PageDto<NetPrinterDto>> QueryNetPrinter(NetPrinterCondDto netprinterCondDto)
        {
            BaseDto<PageDto<NetPrinterDto>> baseDto = new BaseDto<PageDto<NetPrinterDto>>();
            try
            {
                // A null condition skips the query and nothing is logged. The returned BaseDto
                // keeps whatever IsSuccess, Result and Message its constructor gave it.
                if (netprinterCondDto != null)
                {
                    IQueryable<NetPrinterEntity> netprinterEntityIqueryable = _repository.Query();
                    // Ordering by Id fixes the row sequence, so consecutive pages neither overlap
                    // nor skip rows. ToPagedList counts pages from 1: 45 rows with PageSize 20 and
                    // CurrentPageIndex 3 give PageCount 3 and a page holding rows 41 to 45, five
                    // items. A page index or size below 1 throws, which ends in the catch below.
                    IPagedList<NetPrinterEntity> netprinterEntityList = netprinterEntityIqueryable.OrderBy(o => o.Id).ToPagedList(netprinterCondDto.CurrentPageIndex, netprinterCondDto.PageSize);
                    baseDto.IsSuccess = true;
                    PageDto<NetPrinterDto> pageDto = new PageDto<NetPrinterDto>
                    {
                        ToalPage = netprinterEntityList.PageCount,
                        CurrentPageIndex = netprinterEntityList.PageNumber,
                        PageSize = netprinterEntityList.PageSize,
                        TotalItem = netprinterEntityList.TotalItemCount,
                        Items = new List<NetPrinterDto>()
                    };
                    netprinterEntityList.ToList().ForEach(c =>
                    {
                        pageDto.Items.Add(Mapper.Map<NetPrinterDto>(c));
                    });
                    baseDto.Result = pageDto;
                }
            }
            catch (Exception ex)
            {
                string strLog = "查询net_printer列表出错";
                // The exception goes only to the log; the caller sees just this fixed text in
                // Message.
                LogHelper.Instance.LogError(strLog, ex);
                baseDto.IsSuccess = false;
                baseDto.Message = strLog;
            }
            return baseDto;
        }

        /// <summary>
        /// 更新net_printer数据
        /// </summary>
        /// <param name="netprinterDto">更新对象</param>
        /// <returns></returns>
        public BaseDto<int> UpdateNetPrinter(NetPrinterDto netprinterDto)
        {
            BaseDto<int> resultDto = new BaseDto<int>();
            try
            {
                _repository.Update(Mapper.Map<NetPrinterEntity>(netprinterDto), false);
                // Success needs SaveChanges to report at least one affected row. A count of zero
                // returns false with no Message, unlike the exception path. Result is never
                // assigned here.
                resultDto.IsSuccess = _repository.SaveChanges() > 0;
            }
            catch (Exception ex)
            {
                string strLog = "更新net_printer出错";
                LogHelper.Instance.LogError(strLog, ex);
                resultDto.IsSuccess = false;
                resultDto.Message = strLog;
            }
            return resultDto;
        }

        /// <summary>
        /// 添加net_printer
        /// </summary>
        /// <param name="netprinterDto"></param>
        /// <returns></returns>
        public BaseDto<int> InsertNetPrinter(NetPrinterDto netprinterDto)
        {
            BaseDto<int> resultDto = new BaseDto<int>();
            try
            {
                _repository.Insert(Mapper.Map<NetPrinterEntity>(netprinterDto));
                resultDto.IsSuccess = _repository.SaveChanges() > 0;
            }
            catch (Exception ex)
            {
                string strLog = "添加net_printer出错";
                LogHelper.Instance.LogError(strLog, ex);
                resultDto.IsSuccess = false;
                resultDto.Message = strLog;
            }
            return resultDto;
        }

        /// <summary>
        /// 删除net_printer
        /// </summary>
        /// <param name="id"></param>
        /// <returns></returns>
        public BaseDto<int> DeleteNetPrinter(int id)
        {
            BaseDto<int> resultDto = new BaseDto<int>();
            try
            {
                _repository.Delete(new NetPrinterEntity { Id = id });
                resultDto.IsSuccess = _repository.SaveChanges() > 0;
            }
            catch (Exception ex)
            {
                string strLog = "删除net_printer出错";
                LogHelper.Instance.LogError(strLog, ex);
                resultDto.IsSuccess = false;
                resultDto.Message = strLog;
            }
            return resultDto;
        }
    }
}
