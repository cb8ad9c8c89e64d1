/*
 * Copies data in place between DTO types and their view-model counterparts, in both directions,
 * with one pair of extension methods per type pair. Each method is a single call to AutoMapper's
 * static Mapper that writes into an object the caller already holds, instead of returning a new
 * one. In both directions the view model is the receiver: MapDTOToViewModel fills it from the DTO,
 * and MapViewModelToDTO fills the DTO from it. All methods share the one static mapping
 * configuration, so a map for each type pair and direction must be registered there before any of
 * these methods is called.
 */
using LorveZo.DataTransportObject.FastFood;
using AutoMapper;
using LorveZo.DataTransportObject.OrderManagementModel;
using LorveZo.DataTransportObject.Coupon;
using LorveZo.DataTransportObject.QueueAreaModel;
using LorveZo.DataTransportObject.Hall;
using LorveZo.DataTransportObject.Settings.Kitchen;
using LorveZo.DataTransportObject.LogsModel;

namespace DtoMapDtoModel
{
    public static partial class DtoAndViewModelMapper
    {
        #region 快捷点菜
        /// <summary>
        /// The destination comes first because it is the extension receiver, while the data flows
        /// from the second argument. Overload resolution uses the receiver's compile-time type, so
        /// a view model held as object or as a base type will not bind to this overload.
        /// </summary>
        public static void MapDTOToViewModel(this RespondGdDTOViewModel dst, RespondGdDTO src)
        {
            // Passing a destination makes Map copy onto that instance, so bindings and other
            // references to this view model keep pointing at the same object. Example: a
            // same-named property valued 3 on the DTO and 0 on the view model ends at 3 on the
            // view model.
            Mapper.Map<RespondGdDTO, RespondGdDTOViewModel>(src, dst);
        }

        /// <summary>
        /// The reverse direction uses a separate map from view model to DTO. If only the
        /// DTO-to-view-model map is registered, this call fails at run time.
        /// </summary>
        public static void MapViewModelToDTO(this RespondGdDTOViewModel src, RespondGdDTO dst)
        {
            // The return value of Map is dropped, so the caller sees the result only through the
            // DTO it passed in. With a null dst, the mapped object would go nowhere.
            Mapper.Map<RespondGdDTOViewModel, RespondGdDTO>(src, dst);
        }
        #endregion

        #region 快捷点菜
        /// <summary>
        /// Destination members that this map does not fill keep the values they held before the
        /// call, so a reused view model can still carry values from an earlier mapping.
        /// </summary>
        public static void MapDTOToViewModel(this RespondGdInfoDTOViewModel dst, RespondGdInfoDTO src)
        {
            Mapper.Map<RespondGdInfoDTO, RespondGdInfoDTOViewModel>(src, dst);
        }

        public static void MapViewModelToDTO(this RespondGdInfoDTOViewModel src, RespondGdInfoDTO dst)
        {
            Mapper.Map<RespondGdInfoDTOViewModel, RespondGdInfoDTO>(src, dst);
        }
        #endregion

        #region 地图确认下单
        /// <summary>
        /// The compiler checks both generic arguments, but whether a map exists for them is known
        /// only when the call runs. An unregistered pair raises an AutoMapper exception here.
        /// </summary>
        public static void MapDTOToViewModel(this RespondOrderInitDTOViewModel dst, RespondOrderInitDTO src)
        {
            Mapper.Map<RespondOrderInitDTO, RespondOrderInitDTOViewModel>(src, dst);
        }

        public static void MapViewModelToDTO(this RespondOrderInitDTOViewModel src, RespondOrderInitDTO dst)
        {
            Mapper.Map<RespondOrderInitDTOViewModel, RespondOrderInitDTO>(src, dst);
        }
        #endregion

        #region 快餐
        /// <summary>
        /// For properties of complex types, AutoMapper also looks up the maps for those member
        /// types, so each nested type reached from this pair needs its own registered map.
        /// </summary>
        public static void MapDTOToViewModel(this RespondOrderDTOViewModel dst, RespondOrderDTO src)
        {
            Mapper.Map<RespondOrderDTO, RespondOrderDTOViewModel>(src, dst);
        }

        public static void MapViewModelToDTO(this RespondOrderDTOViewModel src, RespondOrderDTO dst)
        {
            Mapper.Map<RespondOrderDTOViewModel, RespondOrderDTO>(src, dst);
        }
        #endregion

        #region 发红包
        /// <summary>
        /// Any member-level rules configured for this pair, such as ignored or custom-resolved
        /// members, run inside this call; the method adds no logic of its own.
        /// </summary>
        public static void MapDTOToViewModel(this CRedBagOrderDTOViewModel dst, CRedBagOrderDTO src)
        {
            Mapper.Map<CRedBagOrderDTO, CRedBagOrderDTOViewModel>(src, dst);
        }

        public static void MapViewModelToDTO(this CRedBagOrderDTOViewModel src, CRedBagOrderDTO dst)
        {
            Mapper.Map<CRedBagOrderDTOViewModel, CRedBagOrderDTO>(src, dst);
        }


        /// <summary>
        /// CStaffDTOViewModel and StaffDTOViewModel further down are unrelated receiver types here,
        /// each with its own overloads and its own pair of maps.
        /// </summary>
        public static void MapDTOToViewModel(this CStaffDTOViewModel dst, CStaffDTO src)
        {
            Mapper.Map<CStaffDTO, CStaffDTOViewModel>(src, dst);
        }

        public static void MapViewModelToDTO(this CStaffDTOViewModel src, CStaffDTO dst)
        {
            Mapper.Map<CStaffDTOViewModel, CStaffDTO>(src, dst);
        }

        public static void MapDTOToViewModel(this RedBagPrintDTOViewModel dst, RedBagPrintDTO src)
        {
            Mapper.Map<RedBagPrintDTO, RedBagPrintDTOViewModel>(src, dst);
        }

        public static void MapViewModelToDTO(this RedBagPrintDTOViewModel src, RedBagPrintDTO dst)
        {
            Mapper.Map<RedBagPrintDTOViewModel, RedBagPrintDTO>(src, dst);
        }

        public static void MapDTOToViewModel(this RedBagInfoDTOViewModel dst, RedBagInfoDTO src)
        {
            Mapper.Map<RedBagInfoDTO, RedBagInfoDTOViewModel>(src, dst);
        }

        public static void MapViewModelToDTO(this RedBagInfoDTOViewModel src, RedBagInfoDTO dst)
        {
            Mapper.Map<RedBagInfoDTOViewModel, RedBagInfoDTO>(src, dst);
        }

        /// <summary>
        /// Apart from the mapping, these methods do nothing else. Any change notification comes
        /// from the view model's own setters, if they raise it as AutoMapper assigns them.
        /// </summary>
        public static void MapDTOToViewModel(this RespondSendRedBagDTOViewModel dst, RespondSendRedBagDTO src)
        {
            Mapper.Map<RespondSendRedBagDTO, RespondSendRedBagDTOViewModel>(src, dst);
        }

        public static void MapViewModelToDTO(this RespondSendRedBagDTOViewModel src, RespondSendRedBagDTO dst)
        {
            Mapper.Map<RespondSendRedBagDTOViewModel, RespondSendRedBagDTO>(src, dst);
        }

        public static void MapDTOToViewModel(this StaffDTOViewModel dst, StaffDTO src)
        {
            Mapper.Map<StaffDTO, StaffDTOViewModel>(src, dst);
        }

        public static void MapViewModelToDTO(this StaffDTOViewModel src, StaffDTO dst)
        {
            Mapper.Map<StaffDTOViewModel, StaffDTO>(src, dst);
        }

        public static void MapDTOToViewModel(this StaffResultDTOViewModel dst, StaffResultDTO src)
        {
            Mapper.Map<StaffResultDTO, StaffResultDTOViewModel>(src, dst);
        }

        public static void MapViewModelToDTO(this StaffResultDTOViewModel src, StaffResultDTO dst)
        {
            Mapper.Map<StaffResultDTOViewModel, StaffResultDTO>(src, dst);
        }

        #endregion

        #region 排队叫号
        //------------------====排队叫号开始=========------------------------//
        public static void MapDTOToViewModel(this RequestQueueAreaInfoDTOViewModel dst, RequestQueueAreaInfoDTO src)
        {
            // Every type pair in this file, the Request types included, has both directions
            // defined, so either side can be the starting point.
            Mapper.Map<RequestQueueAreaInfoDTO, RequestQueueAreaInfoDTOViewModel>(src, dst);
        }

        public static void MapViewModelToDTO(this RequestQueueAreaInfoDTOViewModel src, RequestQueueAreaInfoDTO dst)
        {
            Mapper.Map<RequestQueueAreaInfoDTOViewModel, RequestQueueAreaInfoDTO>(src, dst);
        }

        public static void MapDTOToViewModel(this RequestQueueAreaResultDTOViewModel dst, RequestQueueAreaResultDTO src)
        {
            Mapper.Map<RequestQueueAreaResultDTO, RequestQueueAreaResultDTOViewModel>(src, dst);
        }

        public static void MapViewModelToDTO(this RequestQueueAreaResultDTOViewModel src, RequestQueueAreaResultDTO dst)
        {
            Mapper.Map<RequestQueueAreaResultDTOViewModel, RequestQueueAreaResultDTO>(src, dst);
        }

        /// <summary>
        /// Item and result types have separate overloads. If a result type holds items, AutoMapper
        /// maps them through the nested type map when the result is mapped, not by calling these
        /// extension methods.
        /// </summary>
        public static void MapDTOToViewModel(this RespondQueueAreaCallItemResultDTOViewModel dst, RespondQueueAreaCallItemResultDTO src)
        {
            Mapper.Map<RespondQueueAreaCallItemResultDTO, RespondQueueAreaCallItemResultDTOViewModel>(src, dst);
        }

        public static void MapViewModelToDTO(this RespondQueueAreaCallItemResultDTOViewModel src, RespondQueueAreaCallItemResultDTO dst)
        {
            Mapper.Map<RespondQueueAreaCallItemResultDTOViewModel, RespondQueueAreaCallItemResultDTO>(src, dst);
        }

        public static void MapDTOToViewModel(this RespondQueueAreaCallResultDTOViewModel dst, RespondQueueAreaCallResultDTO src)
        {
            Mapper.Map<RespondQueueAreaCallResultDTO, RespondQueueAreaCallResultDTOViewModel>(src, dst);
        }

        public static void MapViewModelToDTO(this RespondQueueAreaCallResultDTOViewModel src, RespondQueueAreaCallResultDTO dst)
        {
            Mapper.Map<RespondQueueAreaCallResultDTOViewModel, RespondQueueAreaCallResultDTO>(src, dst);
        }

        public static void MapDTOToViewModel(this RespondQueueAreaQueueInfoDTOViewModel dst, RespondQueueAreaQueueInfoDTO src)
        {
            Mapper.Map<RespondQueueAreaQueueInfoDTO, RespondQueueAreaQueueInfoDTOViewModel>(src, dst);
        }

        public static void MapViewModelToDTO(this RespondQueueAreaQueueInfoDTOViewModel src, RespondQueueAreaQueueInfoDTO dst)
        {
            Mapper.Map<RespondQueueAreaQueueInfoDTOViewModel, RespondQueueAreaQueueInfoDTO>(src, dst);
        }


        public static void MapDTOToViewModel(this RespondQueueAreaQueueDTOViewModel dst, RespondQueueAreaQueueDTO src)
        {
            Mapper.Map<RespondQueueAreaQueueDTO, RespondQueueAreaQueueDTOViewModel>(src, dst);
        }

        public static void MapViewModelToDTO(this RespondQueueAreaQueueDTOViewModel src, RespondQueueAreaQueueDTO dst)
        {
            Mapper.Map<RespondQueueAreaQueueDTOViewModel, RespondQueueAreaQueueDTO>(src, dst);
        }

        public static void MapDTOToViewModel(this RespondQueueAreaGetNumResultDTOViewModel dst, RespondQueueAreaGetNumResultDTO src)
        {
            Mapper.Map<RespondQueueAreaGetNumResultDTO, RespondQueueAreaGetNumResultDTOViewModel>(src, dst);
        }

        public static void MapViewModelToDTO(this RespondQueueAreaGetNumResultDTOViewModel src, RespondQueueAreaGetNumResultDTO dst)
        {
            Mapper.Map<RespondQueueAreaGetNumResultDTOViewModel, RespondQueueAreaGetNumResultDTO>(src, dst);
        }
        //------------------====排队叫号结束=========------------------------//
        #endregion

        #region 退款相关
        //------------------====退款开始=========------------------------//
        //-----------------RespondRefundOrderInfoDTO-------------------------//
        public static void MapDTOToViewModel(this RespondRefundOrderInfoDTOViewModel dst, RespondRefundOrderInfoDTO src)
        {
            // No argument checks come before the call, so null handling is whatever AutoMapper
            // does with the given source and destination.
            Mapper.Map<RespondRefundOrderInfoDTO, RespondRefundOrderInfoDTOViewModel>(src, dst);
        }

        public static void MapViewModelToDTO(this RespondRefundOrderInfoDTOViewModel src, RespondRefundOrderInfoDTO dst)
        {
            Mapper.Map<RespondRefundOrderInfoDTOViewModel, RespondRefundOrderInfoDTO>(src, dst);
        }

        //-----------------RespondRefundOrderItemDTO-------------------------//
        public static void MapDTOToViewModel(this RespondRefundOrderItemDTOViewModel dst, RespondRefundOrderItemDTO src)
        {
            Mapper.Map<RespondRefundOrderItemDTO, RespondRefundOrderItemDTOViewModel>(src, dst);
        }

        public static void MapViewModelToDTO(this RespondRefundOrderItemDTOViewModel src, RespondRefundOrderItemDTO dst)
        {
            Mapper.Map<RespondRefundOrderItemDTOViewModel, RespondRefundOrderItemDTO>(src, dst);
        }

        //-----------------RespondRefundOrderDTO-------------------------//
        public static void MapDTOToViewModel(this RespondRefundOrderDTOViewModel dst, RespondRefundOrderDTO src)
        {
            Mapper.Map<RespondRefundOrderDTO, RespondRefundOrderDTOViewModel>(src, dst);
        }

        public static void MapViewModelToDTO(this RespondRefundOrderDTOViewModel src, RespondRefundOrderDTO dst)
        {
            Mapper.Map<RespondRefundOrderDTOViewModel, RespondRefundOrderDTO>(src, dst);
        }
        //------------------====退款结束=========------------------------//
        #endregion

        #region 会员登入
        //------------------====会员登入开始=========------------------------//
        public static void MapDTOToViewModel(this RequestSearchMemberNewDTOViewModel dst, RequestSearchMemberNewDTO src)
        {
            // A null reference member on the source is written through to the destination by
            // default, so mapping onto an existing object can replace a filled value with null.
            Mapper.Map<RequestSearchMemberNewDTO, RequestSearchMemberNewDTOViewModel>(src, dst);
        }

        public static void MapViewModelToDTO(this RequestSearchMemberNewDTOViewModel src, RequestSearchMemberNewDTO dst)
        {
            Mapper.Map<RequestSearchMemberNewDTOViewModel, RequestSearchMemberNewDTO>(src, dst);
        }

        //RespondSearchMemberNewDTO-------------
        public static void MapDTOToViewModel(this RespondSearchMemberNewDTOViewModel dst, RespondSearchMemberNewDTO src)
        {
            Mapper.Map<RespondSearchMemberNewDTO, RespondSearchMemberNewDTOViewModel>(src, dst);
        }

        public static void MapViewModelToDTO(this RespondSearchMemberNewDTOViewModel src, RespondSearchMemberNewDTO dst)
        {
            Mapper.Map<RespondSearchMemberNewDTOViewModel, RespondSearchMemberNewDTO>(src, dst);
        }
        #endregion

        #region 厨房分单打印
        //------------------厨房分单及打印开始-----------------------//
        //GoodSortSettingDTO
        public static void MapDTOToViewModel(this GoodSortSettingDTOViewModel dst, GoodSortSettingDTO src)
        {
            // If this type has collection members, AutoMapper builds each destination element
            // through the element type's own map, which must also be registered.
            Mapper.Map<GoodSortSettingDTO, GoodSortSettingDTOViewModel>(src, dst);
        }

        public static void MapViewModelToDTO(this GoodSortSettingDTOViewModel src, GoodSortSettingDTO dst)
        {
            Mapper.Map<GoodSortSettingDTOViewModel, GoodSortSettingDTO>(src, dst);
        }
        //GoodSortSettingArrayDTO
        public static void MapDTOToViewModel(this GoodSortSettingArrayDTOViewModel dst, GoodSortSettingArrayDTO src)
        {
            Mapper.Map<GoodSortSettingArrayDTO, GoodSortSettingArrayDTOViewModel>(src, dst);
        }

        public static void MapViewModelToDTO(this GoodSortSettingArrayDTOViewModel src, GoodSortSettingArrayDTO dst)
        {
            Mapper.Map<GoodSortSettingArrayDTOViewModel, GoodSortSettingArrayDTO>(src, dst);
        }
        //------------------厨房分单及打印结束-----------------------//
        #endregion

        //------------------日志记录开始-----------------------//
        //RespondLogsDTO
        public static void MapDTOToViewModel(this RespondLogsDTOViewModel dst, RespondLogsDTO src)
        {
            // This pair sits outside any region but works the same way. As with every method here,
            // an exception from Map reaches the caller unhandled.
            Mapper.Map<RespondLogsDTO, RespondLogsDTOViewModel>(src, dst);
        }

        public static void MapViewModelToDTO(this RespondLogsDTOViewModel src, RespondLogsDTO dst)
        {
            Mapper.Map<RespondLogsDTOViewModel, RespondLogsDTO>(src, dst);
        }
        //------------------日志记录结束-----------------------//
    }
}
