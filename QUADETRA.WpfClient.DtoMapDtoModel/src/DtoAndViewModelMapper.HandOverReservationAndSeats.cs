using AutoMapper;
using LorveZo.DataTransportObject.HandOver;
using LorveZo.DataTransportObject.LoginModel;
using LorveZo.DataTransportObject.PagingModel;
using LorveZo.DataTransportObject.PredetermineModel;
using LorveZo.DataTransportObject.PredetermineModel.PredetermineInfo;
using LorveZo.DataTransportObject.QueueAreaModel;
using LorveZo.DataTransportObject.Hall;

namespace DtoMapDtoModel
{
    /// <summary>
    /// Dto到模型的映射扩展
    /// </summary>
    public static partial class DtoAndViewModelMapper
    {
        /// <summary>
        /// 把模型映射给Dto
        /// </summary>
        /// <param name="src"></param>
        /// <param name="dst"></param>
        public static void MapViewModelToDTO(this RespondHandOverTodayStatisticsInitBodyDTOViewModel src, RespondHandOverTodayStatisticsInitBodyDTO dst)
        {
            // This writes into the DTO the caller already holds rather than creating a new one, so
            // references to it stay valid. The static Mapper needs a map from the view model type
            // to the DTO type set up before this first runs, or AutoMapper throws at the call.
            Mapper.Map(src, dst);
        }

        /// <summary>
        /// 把Dto映射给模型
        /// </summary>
        /// <param name="dst"></param>
        /// <param name="src"></param>
        public static void MapDTOToViewModel(this RespondHandOverTodayStatisticsInitSurveyDTOViewModel dst, RespondHandOverTodayStatisticsInitSurveyDTO src)
        {
            // The receiver is the view model, but AutoMapper still takes the source first, so the
            // DTO is passed first. Swapping the two arguments would copy the screen's values back
            // over the server data.
            Mapper.Map(src, dst);
        }
        /// <summary>
        /// 把模型映射给Dto
        /// </summary>
        /// <param name="src"></param>
        /// <param name="dst"></param>
        public static void MapViewModelToDTO(this RespondHandOverTodayStatisticsInitSurveyDTOViewModel src, RespondHandOverTodayStatisticsInitSurveyDTO dst)
        {
            // The reverse direction needs its own map registration, separate from the DTO to view
            // model one above. Each pair of methods here relies on two configured maps, one per
            // direction.
            Mapper.Map(src, dst);
        }

        /// <summary>
        /// 把Dto映射给模型
        /// </summary>
        /// <param name="dst"></param>
        /// <param name="src"></param>
        public static void MapDTOToViewModel(this RespondHandOverTodayStatisticsInitBodyItemDTOViewModel dst, RespondHandOverTodayStatisticsInitBodyItemDTO src)
        {
            // Item-level map. Collections of these items inside the parent statistics types are
            // mapped element by element through this same type pair, so this map must be
            // configured as well as the parent's.
            Mapper.Map(src, dst);
        }
        /// <summary>
        /// 把模型映射给Dto
        /// </summary>
        /// <param name="src"></param>
        /// <param name="dst"></param>
        public static void MapViewModelToDTO(this RespondHandOverTodayStatisticsInitBodyItemDTOViewModel src, RespondHandOverTodayStatisticsInitBodyItemDTO dst)
        {
            Mapper.Map(src, dst);
        }

        /// <summary>
        /// 把Dto映射给模型
        /// </summary>
        /// <param name="dst"></param>
        /// <param name="src"></param>
        public static void MapDTOToViewModel(this RequestHandOverTodayStatisticsPrintDTOViewModel dst, RequestHandOverTodayStatisticsPrintDTO src)
        {
            Mapper.Map(src, dst);
        }
        /// <summary>
        /// 把模型映射给Dto
        /// </summary>
        /// <param name="src"></param>
        /// <param name="dst"></param>
        public static void MapViewModelToDTO(this RequestHandOverTodayStatisticsPrintDTOViewModel src, RequestHandOverTodayStatisticsPrintDTO dst)
        {
            Mapper.Map(src, dst);
        }

        /// <summary>
        /// 把Dto映射给模型
        /// </summary>
        /// <param name="dst"></param>
        /// <param name="src"></param>
        public static void MapDTOToViewModel(this RespondHandOverLogsDTOViewModel dst, RespondHandOverLogsDTO src)
        {
            // Members that exist on only one side are not copied. Any destination value that has
            // no matching source member is left as it was before the call.
            Mapper.Map(src, dst);
        }
        /// <summary>
        /// 把模型映射给Dto
        /// </summary>
        /// <param name="src"></param>
        /// <param name="dst"></param>
        public static void MapViewModelToDTO(this RespondHandOverLogsDTOViewModel src, RespondHandOverLogsDTO dst)
        {
            Mapper.Map(src, dst);
        }

        /// <summary>
        /// 把Dto映射给模型
        /// </summary>
        /// <param name="dst"></param>
        /// <param name="src"></param>
        public static void MapDTOToViewModel(this RespondHandOverLogsArrayDTOViewModel dst, RespondHandOverLogsArrayDTO src)
        {
            // Array wrapper for the handover logs. Its elements go through the logs map above, so
            // both pairs must be configured together.
            Mapper.Map(src, dst);
        }
        /// <summary>
        /// 把模型映射给Dto
        /// </summary>
        /// <param name="src"></param>
        /// <param name="dst"></param>
        public static void MapViewModelToDTO(this RespondHandOverLogsArrayDTOViewModel src, RespondHandOverLogsArrayDTO dst)
        {
            Mapper.Map(src, dst);
        }

        /// <summary>
        /// 把Dto映射给模型
        /// </summary>
        /// <param name="dst"></param>
        /// <param name="src"></param>
        public static void MapDTOToViewModel(this RespondHandOverLogsBalanceDTOViewModel dst, RespondHandOverLogsBalanceDTO src)
        {
            Mapper.Map(src, dst);
        }
        /// <summary>
        /// 把模型映射给Dto
        /// </summary>
        /// <param name="src"></param>
        /// <param name="dst"></param>
        public static void MapViewModelToDTO(this RespondHandOverLogsBalanceDTOViewModel src, RespondHandOverLogsBalanceDTO dst)
        {
            Mapper.Map(src, dst);
        }

        /// <summary>
        /// 把Dto映射给模型
        /// </summary>
        /// <param name="dst"></param>
        /// <param name="src"></param>
        public static void MapDTOToViewModel(this RespondHandOverLogsDownCashDTOViewModel dst, RespondHandOverLogsDownCashDTO src)
        {
            Mapper.Map(src, dst);
        }
        /// <summary>
        /// 把模型映射给Dto
        /// </summary>
        /// <param name="src"></param>
        /// <param name="dst"></param>
        public static void MapViewModelToDTO(this RespondHandOverLogsDownCashDTOViewModel src, RespondHandOverLogsDownCashDTO dst)
        {
            Mapper.Map(src, dst);
        }

        /// <summary>
        /// 把Dto映射给模型
        /// </summary>
        /// <param name="dst"></param>
        /// <param name="src"></param>
        public static void MapDTOToViewModel(this RespondHandOverLogsUpCashDTOViewModel dst, RespondHandOverLogsUpCashDTO src)
        {
            Mapper.Map(src, dst);
        }
        /// <summary>
        /// 把模型映射给Dto
        /// </summary>
        /// <param name="src"></param>
        /// <param name="dst"></param>
        public static void MapViewModelToDTO(this RespondHandOverLogsUpCashDTOViewModel src, RespondHandOverLogsUpCashDTO dst)
        {
            Mapper.Map(src, dst);
        }

        /// <summary>
        /// 把Dto映射给模型
        /// </summary>
        /// <param name="dst"></param>
        /// <param name="src"></param>
        public static void MapDTOToViewModel(this PredetermineInfoUIDTOViewModel dst, PredetermineInfoUIDTO src)
        {
            // Arguments are again source first; the receiver of this extension is the destination.
            Mapper.Map(src, dst);
        }
        /// <summary>
        /// 把模型映射给Dto
        /// </summary>
        /// <param name="src"></param>
        /// <param name="dst"></param>
        public static void MapViewModelToDTO(this PredetermineInfoUIDTOViewModel src, PredetermineInfoUIDTO dst)
        {
            Mapper.Map(src, dst);
        }

        /// <summary>
        /// 把Dto映射给模型
        /// </summary>
        /// <param name="dst"></param>
        /// <param name="src"></param>
        public static void MapDTOToViewModel(this RespondReserveOrderInfoDTOViewModel dst, RespondReserveOrderInfoDTO src)
        {
            // Reservation order data is nested: reservation, products, single product, goods and
            // goods kinds. Each level below has its own pair of methods and needs its own
            // configured maps for the nested members to be converted.
            Mapper.Map(src, dst);
        }
        /// <summary>
        /// 把模型映射给Dto
        /// </summary>
        /// <param name="src"></param>
        /// <param name="dst"></param>
        public static void MapViewModelToDTO(this RespondReserveOrderInfoDTOViewModel src, RespondReserveOrderInfoDTO dst)
        {
            Mapper.Map(src, dst);
        }

        /// <summary>
        /// 把Dto映射给模型
        /// </summary>
        /// <param name="dst"></param>
        /// <param name="src"></param>
        public static void MapDTOToViewModel(this RespondReserveOrderInfoCReservationDTOViewModel dst, RespondReserveOrderInfoCReservationDTO src)
        {
            // Nested reservation part of the order info above. Keep its map registered in both
            // directions alongside the parent's.
            Mapper.Map(src, dst);
        }
        /// <summary>
        /// 把模型映射给Dto
        /// </summary>
        /// <param name="src"></param>
        /// <param name="dst"></param>
        public static void MapViewModelToDTO(this RespondReserveOrderInfoCReservationDTOViewModel src, RespondReserveOrderInfoCReservationDTO dst)
        {
            Mapper.Map(src, dst);
        }

        /// <summary>
        /// 把Dto映射给模型
        /// </summary>
        /// <param name="dst"></param>
        /// <param name="src"></param>
        public static void MapDTOToViewModel(this RespondReserveOrderInfoCReserveProductsDTOViewModel dst, RespondReserveOrderInfoCReserveProductsDTO src)
        {
            Mapper.Map(src, dst);
        }
        /// <summary>
        /// 把模型映射给Dto
        /// </summary>
        /// <param name="src"></param>
        /// <param name="dst"></param>
        public static void MapViewModelToDTO(this RespondReserveOrderInfoCReserveProductsDTOViewModel src, RespondReserveOrderInfoCReserveProductsDTO dst)
        {
            Mapper.Map(src, dst);
        }

        /// <summary>
        /// 把Dto映射给模型
        /// </summary>
        /// <param name="dst"></param>
        /// <param name="src"></param>
        public static void MapDTOToViewModel(this RespondReserveOrderInfoCReserveProductDTOViewModel dst, RespondReserveOrderInfoCReserveProductDTO src)
        {
            Mapper.Map(src, dst);
        }
        /// <summary>
        /// 把模型映射给Dto
        /// </summary>
        /// <param name="src"></param>
        /// <param name="dst"></param>
        public static void MapViewModelToDTO(this RespondReserveOrderInfoCReserveProductDTOViewModel src, RespondReserveOrderInfoCReserveProductDTO dst)
        {
            Mapper.Map(src, dst);
        }

        /// <summary>
        /// 把Dto映射给模型
        /// </summary>
        /// <param name="dst"></param>
        /// <param name="src"></param>
        public static void MapDTOToViewModel(this RespondReserveOrderInfoCGoodDTOViewModel dst, RespondReserveOrderInfoCGoodDTO src)
        {
            Mapper.Map(src, dst);
        }
        /// <summary>
        /// 把模型映射给Dto
        /// </summary>
        /// <param name="src"></param>
        /// <param name="dst"></param>
        public static void MapViewModelToDTO(this RespondReserveOrderInfoCGoodDTOViewModel src, RespondReserveOrderInfoCGoodDTO dst)
        {
            Mapper.Map(src, dst);
        }

        /// <summary>
        /// 把Dto映射给模型
        /// </summary>
        /// <param name="dst"></param>
        /// <param name="src"></param>
        public static void MapDTOToViewModel(this RespondReserveOrderInfoCGoodsKindDTOViewModel dst, RespondReserveOrderInfoCGoodsKindDTO src)
        {
            Mapper.Map(src, dst);
        }
        /// <summary>
        /// 把模型映射给Dto
        /// </summary>
        /// <param name="src"></param>
        /// <param name="dst"></param>
        public static void MapViewModelToDTO(this RespondReserveOrderInfoCGoodsKindDTOViewModel src, RespondReserveOrderInfoCGoodsKindDTO dst)
        {
            Mapper.Map(src, dst);
        }

        /// <summary>
        /// 把Dto映射给模型
        /// </summary>
        /// <param name="dst"></param>
        /// <param name="src"></param>
        public static void MapDTOToViewModel(this RespondCancelReservationOperationGetNearnestDTOViewModel dst, RespondCancelReservationOperationGetNearnestDTO src)
        {
            // The type name is used exactly as declared in the transfer objects and must match for
            // the overload to be chosen.
            Mapper.Map(src, dst);
        }
        /// <summary>
        /// 把模型映射给Dto
        /// </summary>
        /// <param name="src"></param>
        /// <param name="dst"></param>
        public static void MapViewModelToDTO(this RespondCancelReservationOperationGetNearnestDTOViewModel src, RespondCancelReservationOperationGetNearnestDTO dst)
        {
            Mapper.Map(src, dst);
        }

        /// <summary>
        /// 把Dto映射给模型
        /// </summary>
        /// <param name="dst"></param>
        /// <param name="src"></param>
        public static void MapDTOToViewModel(this RespondCancelReservationOperationGetNearnestArrayDTOViewModel dst, RespondCancelReservationOperationGetNearnestArrayDTO src)
        {
            Mapper.Map(src, dst);
        }
        /// <summary>
        /// 把模型映射给Dto
        /// </summary>
        /// <param name="src"></param>
        /// <param name="dst"></param>
        public static void MapViewModelToDTO(this RespondCancelReservationOperationGetNearnestArrayDTOViewModel src, RespondCancelReservationOperationGetNearnestArrayDTO dst)
        {
            Mapper.Map(src, dst);
        }

        /// <summary>
        /// 把Dto映射给模型
        /// </summary>
        /// <param name="dst"></param>
        /// <param name="src"></param>
        public static void MapDTOToViewModel(this RespondCancelReservationOperationHasEarnestDTOViewModel dst, RespondCancelReservationOperationHasEarnestDTO src)
        {
            Mapper.Map(src, dst);
        }
        /// <summary>
        /// 把模型映射给Dto
        /// </summary>
        /// <param name="src"></param>
        /// <param name="dst"></param>
        public static void MapViewModelToDTO(this RespondCancelReservationOperationHasEarnestDTOViewModel src, RespondCancelReservationOperationHasEarnestDTO dst)
        {
            Mapper.Map(src, dst);
        }

        /// <summary>
        /// 把Dto映射给模型
        /// </summary>
        /// <param name="dst"></param>
        /// <param name="src"></param>
        public static void MapDTOToViewModel(this RespondCancelReservationOperationHasEarnestMemberInfoDTOViewModel dst, RespondCancelReservationOperationHasEarnestMemberInfoDTO src)
        {
            Mapper.Map(src, dst);
        }
        /// <summary>
        /// 把模型映射给Dto
        /// </summary>
        /// <param name="src"></param>
        /// <param name="dst"></param>
        public static void MapViewModelToDTO(this RespondCancelReservationOperationHasEarnestMemberInfoDTOViewModel src, RespondCancelReservationOperationHasEarnestMemberInfoDTO dst)
        {
            Mapper.Map(src, dst);
        }

        /// <summary>
        /// 把Dto映射给模型
        /// </summary>
        /// <param name="dst"></param>
        /// <param name="src"></param>
        public static void MapDTOToViewModel(this RequestPagingDTOViewModel dst, RequestPagingDTO src)
        {
            // Paging request mapping. Both directions go through the same static configuration as
            // the rest of this class.
            Mapper.Map(src, dst);
        }
        /// <summary>
        /// 把模型映射给Dto
        /// </summary>
        /// <param name="src"></param>
        /// <param name="dst"></param>
        public static void MapViewModelToDTO(this RequestPagingDTOViewModel src, RequestPagingDTO dst)
        {
            Mapper.Map(src, dst);
        }

        /// <summary>
        /// 把Dto映射给模型
        /// </summary>
        /// <param name="dst"></param>
        /// <param name="src"></param>
        public static void MapDTOToViewModel(this CombineSeatDTOViewModel dst, CombineSeatDTO src)
        {
            // Table merging spans several request and response types below. Each one is mapped
            // separately, so adding a member to one does not change the others.
            Mapper.Map(src, dst);
        }
        /// <summary>
        /// 把模型映射给Dto
        /// </summary>
        /// <param name="src"></param>
        /// <param name="dst"></param>
        public static void MapViewModelToDTO(this CombineSeatDTOViewModel src, CombineSeatDTO dst)
        {
            Mapper.Map(src, dst);
        }

        /// <summary>
        /// 把Dto映射给模型
        /// </summary>
        /// <param name="dst"></param>
        /// <param name="src"></param>
        public static void MapDTOToViewModel(this RequestCombineDeskDTOViewModel dst, RequestCombineDeskDTO src)
        {
            Mapper.Map(src, dst);
        }
        /// <summary>
        /// 把模型映射给Dto
        /// </summary>
        /// <param name="src"></param>
        /// <param name="dst"></param>
        public static void MapViewModelToDTO(this RequestCombineDeskDTOViewModel src, RequestCombineDeskDTO dst)
        {
            Mapper.Map(src, dst);
        }

        /// <summary>
        /// 把Dto映射给模型
        /// </summary>
        /// <param name="dst"></param>
        /// <param name="src"></param>
        public static void MapDTOToViewModel(this RequestCancelCombineDeskDTOViewModel dst, RequestCancelCombineDeskDTO src)
        {
            Mapper.Map(src, dst);
        }
        /// <summary>
        /// 把模型映射给Dto
        /// </summary>
        /// <param name="src"></param>
        /// <param name="dst"></param>
        public static void MapViewModelToDTO(this RequestCancelCombineDeskDTOViewModel src, RequestCancelCombineDeskDTO dst)
        {
            Mapper.Map(src, dst);
        }

        /// <summary>
        /// 把Dto映射给模型
        /// </summary>
        /// <param name="dst"></param>
        /// <param name="src"></param>
        public static void MapDTOToViewModel(this RequestCombineDeskInitSeatDTOViewModel dst, RequestCombineDeskInitSeatDTO src)
        {
            Mapper.Map(src, dst);
        }
        /// <summary>
        /// 把模型映射给Dto
        /// </summary>
        /// <param name="src"></param>
        /// <param name="dst"></param>
        public static void MapViewModelToDTO(this RequestCombineDeskInitSeatDTOViewModel src, RequestCombineDeskInitSeatDTO dst)
        {
            Mapper.Map(src, dst);
        }

        /// <summary>
        /// 把Dto映射给模型
        /// </summary>
        /// <param name="dst"></param>
        /// <param name="src"></param>
        public static void MapDTOToViewModel(this RespondCombineDeskInitSeatDTOViewModel dst, RespondCombineDeskInitSeatDTO src)
        {
            Mapper.Map(src, dst);
        }
        /// <summary>
        /// 把模型映射给Dto
        /// </summary>
        /// <param name="src"></param>
        /// <param name="dst"></param>
        public static void MapViewModelToDTO(this RespondCombineDeskInitSeatDTOViewModel src, RespondCombineDeskInitSeatDTO dst)
        {
            Mapper.Map(src, dst);
        }
        /// <summary>
        /// 把Dto映射给模型
        /// </summary>
        /// <param name="dst"></param>
        /// <param name="src"></param>
        public static void MapDTOToViewModel(this CSeatUserDTOViewModel dst, CSeatUserDTO src)
        {
            // Receiver is the destination; the DTO passed second is the source.
            Mapper.Map(src, dst);
        }

        /// <summary>
        /// 把模型映射给Dto
        /// </summary>
        /// <param name="src"></param>
        /// <param name="dst"></param>
        public static void MapViewModelToDTO(this CSeatUserDTOViewModel src, CSeatUserDTO dst)
        {
            Mapper.Map(src, dst);
        }

        /// <summary>
        /// 把Dto映射给模型
        /// </summary>
        /// <param name="dst"></param>
        /// <param name="src"></param>
        public static void MapDTOToViewModel(this CReservationByRespondPredetermineDTOViewModel dst, CReservationByRespondPredetermineDTO src)
        {
            Mapper.Map(src, dst);
        }
        /// <summary>
        /// 把模型映射给Dto
        /// </summary>
        /// <param name="src"></param>
        /// <param name="dst"></param>
        public static void MapViewModelToDTO(this CReservationByRespondPredetermineDTOViewModel src, CReservationByRespondPredetermineDTO dst)
        {
            Mapper.Map(src, dst);
        }

        /// <summary>
        /// 把Dto映射给模型
        /// </summary>
        /// <param name="dst"></param>
        /// <param name="src"></param>
        public static void MapDTOToViewModel(this CSeatByRespondPredetermineDTOViewModel dst, CSeatByRespondPredetermineDTO src)
        {
            Mapper.Map(src, dst);
        }
        /// <summary>
        /// 把模型映射给Dto
        /// </summary>
        /// <param name="src"></param>
        /// <param name="dst"></param>
        public static void MapViewModelToDTO(this CSeatByRespondPredetermineDTOViewModel src, CSeatByRespondPredetermineDTO dst)
        {
            Mapper.Map(src, dst);
        }

        /// <summary>
        /// 把Dto映射给模型
        /// </summary>
        /// <param name="dst"></param>
        /// <param name="src"></param>
        public static void MapDTOToViewModel(this OrderByRespondPredetermineDTOViewModel dst, OrderByRespondPredetermineDTO src)
        {
            Mapper.Map(src, dst);
        }
        /// <summary>
        /// 把模型映射给Dto
        /// </summary>
        /// <param name="src"></param>
        /// <param name="dst"></param>
        public static void MapViewModelToDTO(this OrderByRespondPredetermineDTOViewModel src, OrderByRespondPredetermineDTO dst)
        {
            Mapper.Map(src, dst);
        }

        /// <summary>
        /// 把Dto映射给模型
        /// </summary>
        /// <param name="dst"></param>
        /// <param name="src"></param>
        public static void MapDTOToViewModel(this RespondRegisterDTOViewModel dst, RespondRegisterDTO src)
        {
            Mapper.Map(src, dst);
        }
        /// <summary>
        /// 把模型映射给Dto
        /// </summary>
        /// <param name="src"></param>
        /// <param name="dst"></param>
        public static void MapViewModelToDTO(this RespondRegisterDTOViewModel src, RespondRegisterDTO dst)
        {
            Mapper.Map(src, dst);
        }

        /// <summary>
        /// 把Dto映射给模型
        /// </summary>
        /// <param name="dst"></param>
        /// <param name="src"></param>
        public static void MapDTOToViewModel(this RequestPredetermineDTOViewModel dst, RequestPredetermineDTO src)
        {
            Mapper.Map(src, dst);
        }
        /// <summary>
        /// 把模型映射给Dto
        /// </summary>
        /// <param name="src"></param>
        /// <param name="dst"></param>
        public static void MapViewModelToDTO(this RequestPredetermineDTOViewModel src, RequestPredetermineDTO dst)
        {
            Mapper.Map(src, dst);
        }

        /// <summary>
        /// 把Dto映射给模型
        /// </summary>
        /// <param name="dst"></param>
        /// <param name="src"></param>
        public static void MapDTOToViewModel(this RespondPredetermineDTOViewModel dst, RespondPredetermineDTO src)
        {
            Mapper.Map(src, dst);
        }
        /// <summary>
        /// 把模型映射给Dto
        /// </summary>
        /// <param name="src"></param>
        /// <param name="dst"></param>
        public static void MapViewModelToDTO(this RespondPredetermineDTOViewModel src, RespondPredetermineDTO dst)
        {
            Mapper.Map(src, dst);
        }

        /// <summary>
        /// 把Dto映射给模型
        /// </summary>
        /// <param name="dst"></param>
        /// <param name="src"></param>
        public static void MapDTOToViewModel(this RespondQueueAreaByArrangingElementDTOViewModel dst, RespondQueueAreaByArrangingElementDTO src)
        {
            Mapper.Map(src, dst);
        }
        /// <summary>
        /// 把模型映射给Dto
        /// </summary>
        /// <param name="src"></param>
        /// <param name="dst"></param>
        public static void MapViewModelToDTO(this RespondQueueAreaByArrangingElementDTOViewModel src, RespondQueueAreaByArrangingElementDTO dst)
        {
            Mapper.Map(src, dst);
        }

        /// <summary>
        /// 把Dto映射给模型
        /// </summary>
        /// <param name="dst"></param>
        /// <param name="src"></param>
        public static void MapDTOToViewModel(this RespondQueueAreaByArrangingDTOViewModel dst, RespondQueueAreaByArrangingDTO src)
        {
            Mapper.Map(src, dst);
        }
        /// <summary>
        /// 把模型映射给Dto
        /// </summary>
        /// <param name="src"></param>
        /// <param name="dst"></param>
        public static void MapViewModelToDTO(this RespondQueueAreaByArrangingDTOViewModel src, RespondQueueAreaByArrangingDTO dst)
        {
            Mapper.Map(src, dst);
        }

        /// <summary>
        /// 把Dto映射给模型
        /// </summary>
        /// <param name="dst"></param>
        /// <param name="src"></param>
        public static void MapDTOToViewModel(this RequestHallSeatDTOViewModel dst, RequestHallSeatDTO src)
        {
            Mapper.Map(src, dst);
        }
        /// <summary>
        /// 把模型映射给Dto
        /// </summary>
        /// <param name="src"></param>
        /// <param name="dst"></param>
        public static void MapViewModelToDTO(this RequestHallSeatDTOViewModel src, RequestHallSeatDTO dst)
        {
            Mapper.Map(src, dst);
        }

        /// <summary>
        /// 把Dto映射给模型
        /// </summary>
        /// <param name="dst"></param>
        /// <param name="src"></param>
        public static void MapDTOToViewModel(this PagingDTOViewModel dst, PagingDTO src)
        {
            // Paging result mapping, separate from the paging request pair above. Each pair needs
            // its own configured maps.
            Mapper.Map(src, dst);
        }
        /// <summary>
        /// 把模型映射给Dto
        /// </summary>
        /// <param name="src"></param>
        /// <param name="dst"></param>
        public static void MapViewModelToDTO(this PagingDTOViewModel src, PagingDTO dst)
        {
            Mapper.Map(src, dst);
        }

        /// <summary>
        /// 把Dto映射给模型
        /// </summary>
        /// <param name="dst"></param>
        /// <param name="src"></param>
        public static void MapDTOToViewModel(this RespondPredetermineByStateDTOViewModel dst, RespondPredetermineByStateDTO src)
        {
            Mapper.Map(src, dst);
        }

        /// <summary>
        /// 把模型映射给Dto
        /// </summary>
        /// <param name="src"></param>
        /// <param name="dst"></param>
        public static void MapViewModelToDTO(this RespondPredetermineByStateDTOViewModel src, RespondPredetermineByStateDTO dst)
        {
            Mapper.Map(src, dst);
        }

        /// <summary>
        /// 把Dto映射给模型
        /// </summary>
        /// <param name="dst"></param>
        /// <param name="src"></param>
        public static void MapDTOToViewModel(this RespondGetFoodKindsDTOViewModel dst, RespondGetFoodKindsDTO src)
        {
            // Food category data is shown here only in the DTO to view model direction.
            Mapper.Map(src, dst);
        }
    }
}
