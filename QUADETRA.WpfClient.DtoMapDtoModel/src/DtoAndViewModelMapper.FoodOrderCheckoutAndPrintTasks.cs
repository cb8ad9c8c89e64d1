/*
 * Pairs of extension methods that copy state between transport DTOs from the
 * LorveZo.DataTransportObject namespaces and their client-side view models, each by one call to
 * AutoMapper's static Mapper. Each MapDTOToViewModel is called on the view model being filled and
 * takes the DTO as the source. Each MapViewModelToDTO is called on the view model as the source
 * and writes into a DTO the caller has already created. Every method uses the Map overload that
 * takes an existing destination, so dst is updated in place and the object Map returns is dropped.
 * No method holds state of its own; all rely on the static AutoMapper configuration having a type
 * map for the exact pair before the first call, and AutoMapper throws when such a map is absent.
 * Every overload shares one of two names, so the compiler picks the method from the receiver and
 * argument types.
 */
using AutoMapper;
using LorveZo.DataTransportObject.Hall;
using LorveZo.DataTransportObject.Hall.Order;
using LorveZo.DataTransportObject.OrderManagementModel;

namespace DtoMapDtoModel
{
    public static partial class DtoAndViewModelMapper
    {

        #region RespondGetFoodKindsDTOViewModel和RespondGetFoodKindsDTO的映射关系

        /// <summary>
        /// RespondGetFoodKindsDTOViewModel到RespondGetFoodKindsDTO的映射关系
        /// </summary>
        /// <param name="src">来源实体</param>
        /// <param name="dst">目标实体</param>
        public static void MapViewModelToDTO(this RespondGetFoodKindsDTOViewModel src, RespondGetFoodKindsDTO dst)
        {
            // The receiver src is only read. dst must already exist, because Map writes the
            // RespondGetFoodKindsDTO's mapped members in place rather than building a new object,
            // and the caller keeps using its own dst reference.
            Mapper.Map<RespondGetFoodKindsDTOViewModel, RespondGetFoodKindsDTO>(src, dst);
        }

        #endregion

        #region FoodCGoodDTOViewModel和FoodCGoodDTO的映射关系

        /// <summary>
        /// FoodCGoodDTO到FoodCGoodDTOViewModel的映射关系
        /// </summary>
        /// <param name="dst">目标实体</param>
        /// <param name="src">来源实体</param>
        public static void MapDTOToViewModel(this FoodCGoodDTOViewModel dst, FoodCGoodDTO src)
        {
            // The arguments are swapped relative to the signature, because the receiver is the
            // destination. For example, fcVm.MapDTOToViewModel(dto) becomes Map(dto, fcVm) and
            // updates the FoodCGoodDTOViewModel the caller already holds.
            Mapper.Map<FoodCGoodDTO, FoodCGoodDTOViewModel>(src, dst);
        }

        /// <summary>
        /// FoodCGoodDTOViewModel到FoodCGoodDTO的映射关系
        /// </summary>
        /// <param name="src">来源实体</param>
        /// <param name="dst">目标实体</param>
        public static void MapViewModelToDTO(this FoodCGoodDTOViewModel src, FoodCGoodDTO dst)
        {
            // This is the reverse of the method above: the view model is read and the FoodCGoodDTO
            // passed in is filled. A round trip through both methods needs both type maps to be
            // registered.
            Mapper.Map<FoodCGoodDTOViewModel, FoodCGoodDTO>(src, dst);
        }

        #endregion

        #region FoodCGoodsKindDTOViewModel和FoodCGoodsKindDTO的映射关系

        /// <summary>
        /// FoodCGoodsKindDTO到FoodCGoodsKindDTOViewModel的映射关系
        /// </summary>
        /// <param name="dst">目标实体</param>
        /// <param name="src">来源实体</param>
        public static void MapDTOToViewModel(this FoodCGoodsKindDTOViewModel dst, FoodCGoodsKindDTO src)
        {
            // The explicit generic arguments select the FoodCGoodsKindDTO to
            // FoodCGoodsKindDTOViewModel map. If the static configuration lacks that map,
            // AutoMapper throws at this call.
            Mapper.Map<FoodCGoodsKindDTO, FoodCGoodsKindDTOViewModel>(src, dst);
        }

        /// <summary>
        /// FoodCGoodsKindDTOViewModel到FoodCGoodsKindDTO的映射关系
        /// </summary>
        /// <param name="src">来源实体</param>
        /// <param name="dst">目标实体</param>
        public static void MapViewModelToDTO(this FoodCGoodsKindDTOViewModel src, FoodCGoodsKindDTO dst)
        {
            // Writes into the caller's FoodCGoodsKindDTO. Map hands back that same destination,
            // and this method ignores it, so the only effect is on dst.
            Mapper.Map<FoodCGoodsKindDTOViewModel, FoodCGoodsKindDTO>(src, dst);
        }

        #endregion

        #region FoodDTOViewModel和FoodDTO的映射关系

        /// <summary>
        /// FoodDTO到FoodDTOViewModel的映射关系
        /// </summary>
        /// <param name="dst">目标实体</param>
        /// <param name="src">来源实体</param>
        public static void MapDTOToViewModel(this FoodDTOViewModel dst, FoodDTO src)
        {
            // Uses the same in-place pattern for FoodDTO into FoodDTOViewModel. The view model
            // instance keeps its identity, so any other reference to it sees the new values.
            Mapper.Map<FoodDTO, FoodDTOViewModel>(src, dst);
        }

        /// <summary>
        /// FoodDTOViewModel到FoodDTO的映射关系
        /// </summary>
        /// <param name="src">来源实体</param>
        /// <param name="dst">目标实体</param>
        public static void MapViewModelToDTO(this FoodDTOViewModel src, FoodDTO dst)
        {
            // Copies from the FoodDTOViewModel receiver into dst. Which members move is decided
            // only by the configured FoodDTOViewModel to FoodDTO map, not by code here.
            Mapper.Map<FoodDTOViewModel, FoodDTO>(src, dst);
        }

        #endregion

        #region RespondGetFoodListDTOViewModel和RespondGetFoodListDTO的映射关系

        /// <summary>
        /// RespondGetFoodListDTO到RespondGetFoodListDTOViewModel的映射关系
        /// </summary>
        /// <param name="dst">目标实体</param>
        /// <param name="src">来源实体</param>
        public static void MapDTOToViewModel(this RespondGetFoodListDTOViewModel dst, RespondGetFoodListDTO src)
        {
            // Fills the RespondGetFoodListDTOViewModel from the DTO. Nested members are handled
            // however the configured map declares them, since this method only forwards the two
            // objects.
            Mapper.Map<RespondGetFoodListDTO, RespondGetFoodListDTOViewModel>(src, dst);
        }

        /// <summary>
        /// RespondGetFoodListDTOViewModel到RespondGetFoodListDTO的映射关系
        /// </summary>
        /// <param name="src">来源实体</param>
        /// <param name="dst">目标实体</param>
        public static void MapViewModelToDTO(this RespondGetFoodListDTOViewModel src, RespondGetFoodListDTO dst)
        {
            // Overload resolution picks this method for a RespondGetFoodListDTOViewModel receiver.
            // The DTO argument is the object written to.
            Mapper.Map<RespondGetFoodListDTOViewModel, RespondGetFoodListDTO>(src, dst);
        }

        #endregion

        #region KindDTOViewModel和KindDTO的映射关系

        /// <summary>
        /// KindDTO到KindDTOViewModel的映射关系
        /// </summary>
        /// <param name="dst">目标实体</param>
        /// <param name="src">来源实体</param>
        public static void MapDTOToViewModel(this KindDTOViewModel dst, KindDTO src)
        {
            // KindDTO is the source and the KindDTOViewModel receiver is the target, which matches
            // AutoMapper's generic order of source then destination.
            Mapper.Map<KindDTO, KindDTOViewModel>(src, dst);
        }

        /// <summary>
        /// KindDTOViewModel到KindDTO的映射关系
        /// </summary>
        /// <param name="src">来源实体</param>
        /// <param name="dst">目标实体</param>
        public static void MapViewModelToDTO(this KindDTOViewModel src, KindDTO dst)
        {
            // Reads the KindDTOViewModel and writes the supplied KindDTO. dst is passed straight
            // to Map, with no check made here.
            Mapper.Map<KindDTOViewModel, KindDTO>(src, dst);
        }

        #endregion

        #region CategoryDTOViewModel和CategoryDTO的映射关系

        /// <summary>
        /// CategoryDTO到CategoryDTOViewModel的映射关系
        /// </summary>
        /// <param name="dst">目标实体</param>
        /// <param name="src">来源实体</param>
        public static void MapDTOToViewModel(this CategoryDTOViewModel dst, CategoryDTO src)
        {
            // Maps CategoryDTO to CategoryDTOViewModel in place, so it is called on an instance
            // that already exists, for example new CategoryDTOViewModel().MapDTOToViewModel(dto).
            Mapper.Map<CategoryDTO, CategoryDTOViewModel>(src, dst);
        }

        /// <summary>
        /// CategoryDTOViewModel到CategoryDTO的映射关系
        /// </summary>
        /// <param name="src">来源实体</param>
        /// <param name="dst">目标实体</param>
        public static void MapViewModelToDTO(this CategoryDTOViewModel src, CategoryDTO dst)
        {
            // Writes into the CategoryDTO the caller supplies; this method creates no instance of
            // its own.
            Mapper.Map<CategoryDTOViewModel, CategoryDTO>(src, dst);
        }

        #endregion

        #region CGoodDTOViewModel和CGoodDTO的映射关系

        /// <summary>
        /// CGoodDTO到CGoodDTOViewModel的映射关系
        /// </summary>
        /// <param name="dst">目标实体</param>
        /// <param name="src">来源实体</param>
        public static void MapDTOToViewModel(this CGoodDTOViewModel dst, CGoodDTO src)
        {
            // CGoodDTO feeds the CGoodDTOViewModel receiver. The map is looked up from
            // AutoMapper's static, process-wide configuration, which every method in this class
            // shares.
            Mapper.Map<CGoodDTO, CGoodDTOViewModel>(src, dst);
        }

        /// <summary>
        /// CGoodDTOViewModel到CGoodDTO的映射关系
        /// </summary>
        /// <param name="src">来源实体</param>
        /// <param name="dst">目标实体</param>
        public static void MapViewModelToDTO(this CGoodDTOViewModel src, CGoodDTO dst)
        {
            // Maps view model to DTO for the CGood pair. The DTO argument must already be
            // constructed, because this overload of Map only updates a given destination.
            Mapper.Map<CGoodDTOViewModel, CGoodDTO>(src, dst);
        }

        #endregion

        #region CGoodsKindDTOViewModel和CGoodsKindDTO的映射关系

        /// <summary>
        /// CGoodsKindDTO到CGoodsKindDTOViewModel的映射关系
        /// </summary>
        /// <param name="dst">目标实体</param>
        /// <param name="src">来源实体</param>
        public static void MapDTOToViewModel(this CGoodsKindDTOViewModel dst, CGoodsKindDTO src)
        {
            // Reads the CGoodsKindDTO and updates the receiver. The explicit type arguments show
            // the chosen map at the call site without relying on inference.
            Mapper.Map<CGoodsKindDTO, CGoodsKindDTOViewModel>(src, dst);
        }

        /// <summary>
        /// CGoodsKindDTOViewModel到CGoodsKindDTO的映射关系
        /// </summary>
        /// <param name="src">来源实体</param>
        /// <param name="dst">目标实体</param>
        public static void MapViewModelToDTO(this CGoodsKindDTOViewModel src, CGoodsKindDTO dst)
        {
            // CGoodsKindDTOViewModel is the source here. The FoodCGoodsKind pair above uses a
            // different pair of types and therefore a separate type map.
            Mapper.Map<CGoodsKindDTOViewModel, CGoodsKindDTO>(src, dst);
        }

        #endregion

        #region COrderGoodDTOViewModel和COrderGoodDTO的映射关系

        /// <summary>
        /// COrderGoodDTO到COrderGoodDTOViewModel的映射关系
        /// </summary>
        /// <param name="dst">目标实体</param>
        /// <param name="src">来源实体</param>
        public static void MapDTOToViewModel(this COrderGoodDTOViewModel dst, COrderGoodDTO src)
        {
            // Updates the COrderGoodDTOViewModel from a COrderGoodDTO. AutoMapper fixes the order
            // as Map(source, destination), so the receiver goes second.
            Mapper.Map<COrderGoodDTO, COrderGoodDTOViewModel>(src, dst);
        }

        /// <summary>
        /// COrderGoodDTOViewModel到COrderGoodDTO的映射关系
        /// </summary>
        /// <param name="src">来源实体</param>
        /// <param name="dst">目标实体</param>
        public static void MapViewModelToDTO(this COrderGoodDTOViewModel src, COrderGoodDTO dst)
        {
            // Writes the COrderGoodDTO from its view model. Together with the method above, this
            // gives both directions for the pair.
            Mapper.Map<COrderGoodDTOViewModel, COrderGoodDTO>(src, dst);
        }

        #endregion

        #region RespondGetOrderInfoDTOViewModel和RespondGetOrderInfoDTO的映射关系

        /// <summary>
        /// RespondGetOrderInfoDTO到RespondGetOrderInfoDTOViewModel的映射关系
        /// </summary>
        /// <param name="dst">目标实体</param>
        /// <param name="src">来源实体</param>
        public static void MapDTOToViewModel(this RespondGetOrderInfoDTOViewModel dst, RespondGetOrderInfoDTO src)
        {
            // Maps RespondGetOrderInfoDTO into its view model. The view model's mapped members are
            // set from the DTO according to the configured map.
            Mapper.Map<RespondGetOrderInfoDTO, RespondGetOrderInfoDTOViewModel>(src, dst);
        }

        /// <summary>
        /// RespondGetOrderInfoDTOViewModel到RespondGetOrderInfoDTO的映射关系
        /// </summary>
        /// <param name="src">来源实体</param>
        /// <param name="dst">目标实体</param>
        public static void MapViewModelToDTO(this RespondGetOrderInfoDTOViewModel src, RespondGetOrderInfoDTO dst)
        {
            // Reverse direction for the order-info response, writing into the
            // RespondGetOrderInfoDTO passed as dst.
            Mapper.Map<RespondGetOrderInfoDTOViewModel, RespondGetOrderInfoDTO>(src, dst);
        }

        #endregion

        #region SeatInfoDTOViewModel和SeatInfoDTO的映射关系

        /// <summary>
        /// SeatInfoDTO到SeatInfoDTOViewModel的映射关系
        /// </summary>
        /// <param name="dst">目标实体</param>
        /// <param name="src">来源实体</param>
        public static void MapDTOToViewModel(this SeatInfoDTOViewModel dst, SeatInfoDTO src)
        {
            // Maps SeatInfoDTO to SeatInfoDTOViewModel in place. The RequestSeatInfo,
            // OrderSeatInfo and RespondSeatInfo pairs further down are different types, and each
            // needs its own map.
            Mapper.Map<SeatInfoDTO, SeatInfoDTOViewModel>(src, dst);
        }

        /// <summary>
        /// SeatInfoDTOViewModel到SeatInfoDTO的映射关系
        /// </summary>
        /// <param name="src">来源实体</param>
        /// <param name="dst">目标实体</param>
        public static void MapViewModelToDTO(this SeatInfoDTOViewModel src, SeatInfoDTO dst)
        {
            // Fills the caller's SeatInfoDTO from the view model receiver; nothing is returned.
            Mapper.Map<SeatInfoDTOViewModel, SeatInfoDTO>(src, dst);
        }

        #endregion

        #region GoodDTOViewModel和GoodDTO的映射关系

        /// <summary>
        /// GoodDTO到GoodDTOViewModel的映射关系
        /// </summary>
        /// <param name="dst">目标实体</param>
        /// <param name="src">来源实体</param>
        public static void MapDTOToViewModel(this GoodDTOViewModel dst, GoodDTO src)
        {
            // Maps GoodDTO into GoodDTOViewModel. This pair is separate from the CGood, FoodCGood,
            // COrderGood and OrderGood pairs, each of which is a different type pair in the
            // configuration.
            Mapper.Map<GoodDTO, GoodDTOViewModel>(src, dst);
        }

        /// <summary>
        /// GoodDTOViewModel到GoodDTO的映射关系
        /// </summary>
        /// <param name="src">来源实体</param>
        /// <param name="dst">目标实体</param>
        public static void MapViewModelToDTO(this GoodDTOViewModel src, GoodDTO dst)
        {
            // The GoodDTOViewModel is the source and the GoodDTO argument is the destination,
            // written in place.
            Mapper.Map<GoodDTOViewModel, GoodDTO>(src, dst);
        }

        #endregion

        #region HistoryGoodDTOViewModel和HistoryGoodDTO的映射关系

        /// <summary>
        /// HistoryGoodDTO到HistoryGoodDTOViewModel的映射关系
        /// </summary>
        /// <param name="dst">目标实体</param>
        /// <param name="src">来源实体</param>
        public static void MapDTOToViewModel(this HistoryGoodDTOViewModel dst, HistoryGoodDTO src)
        {
            // Fills HistoryGoodDTOViewModel from HistoryGoodDTO. The HistoryGoodDetail,
            // HistoryGoodDetailInfo and HistoryGoodDetailCount pairs below are other type pairs,
            // each looked up on its own.
            Mapper.Map<HistoryGoodDTO, HistoryGoodDTOViewModel>(src, dst);
        }

        /// <summary>
        /// HistoryGoodDTOViewModel到HistoryGoodDTO的映射关系
        /// </summary>
        /// <param name="src">来源实体</param>
        /// <param name="dst">目标实体</param>
        public static void MapViewModelToDTO(this HistoryGoodDTOViewModel src, HistoryGoodDTO dst)
        {
            // Reverse for the HistoryGood pair. The effect is only on dst, because the value Map
            // returns is not passed back.
            Mapper.Map<HistoryGoodDTOViewModel, HistoryGoodDTO>(src, dst);
        }

        #endregion

        #region HistoryGoodDetailDTOViewModel和HistoryGoodDetailDTO的映射关系

        /// <summary>
        /// HistoryGoodDetailDTO到HistoryGoodDetailDTOViewModel的映射关系
        /// </summary>
        /// <param name="dst">目标实体</param>
        /// <param name="src">来源实体</param>
        public static void MapDTOToViewModel(this HistoryGoodDetailDTOViewModel dst, HistoryGoodDetailDTO src)
        {
            // Maps HistoryGoodDetailDTO into the HistoryGoodDetailDTOViewModel receiver, which is
            // passed as the second argument.
            Mapper.Map<HistoryGoodDetailDTO, HistoryGoodDetailDTOViewModel>(src, dst);
        }

        /// <summary>
        /// HistoryGoodDetailDTOViewModel到HistoryGoodDetailDTO的映射关系
        /// </summary>
        /// <param name="src">来源实体</param>
        /// <param name="dst">目标实体</param>
        public static void MapViewModelToDTO(this HistoryGoodDetailDTOViewModel src, HistoryGoodDetailDTO dst)
        {
            // Writes the HistoryGoodDetailDTO from its view model, using the map registered for
            // exactly these two types.
            Mapper.Map<HistoryGoodDetailDTOViewModel, HistoryGoodDetailDTO>(src, dst);
        }

        #endregion

        #region HistoryGoodDetailInfoDTOViewModel和HistoryGoodDetailInfoDTO的映射关系

        /// <summary>
        /// HistoryGoodDetailInfoDTO到HistoryGoodDetailInfoDTOViewModel的映射关系
        /// </summary>
        /// <param name="dst">目标实体</param>
        /// <param name="src">来源实体</param>
        public static void MapDTOToViewModel(this HistoryGoodDetailInfoDTOViewModel dst, HistoryGoodDetailInfoDTO src)
        {
            // Forwards HistoryGoodDetailInfoDTO and its view model unchanged to the static mapper,
            // with the DTO as the source.
            Mapper.Map<HistoryGoodDetailInfoDTO, HistoryGoodDetailInfoDTOViewModel>(src, dst);
        }

        /// <summary>
        /// HistoryGoodDetailInfoDTOViewModel到HistoryGoodDetailInfoDTO的映射关系
        /// </summary>
        /// <param name="src">来源实体</param>
        /// <param name="dst">目标实体</param>
        public static void MapViewModelToDTO(this HistoryGoodDetailInfoDTOViewModel src, HistoryGoodDetailInfoDTO dst)
        {
            // The receiver is read and dst, a HistoryGoodDetailInfoDTO, is updated.
            Mapper.Map<HistoryGoodDetailInfoDTOViewModel, HistoryGoodDetailInfoDTO>(src, dst);
        }

        #endregion

        #region OrderGoodDetailInfoDTOViewModel和OrderGoodDetailInfoDTO的映射关系

        /// <summary>
        /// OrderGoodDetailInfoDTO到OrderGoodDetailInfoDTOViewModel的映射关系
        /// </summary>
        /// <param name="dst">目标实体</param>
        /// <param name="src">来源实体</param>
        public static void MapDTOToViewModel(this OrderGoodDetailInfoDTOViewModel dst, OrderGoodDetailInfoDTO src)
        {
            // Updates an existing OrderGoodDetailInfoDTOViewModel from an OrderGoodDetailInfoDTO,
            // so the view model object the caller holds is kept.
            Mapper.Map<OrderGoodDetailInfoDTO, OrderGoodDetailInfoDTOViewModel>(src, dst);
        }

        /// <summary>
        /// OrderGoodDetailInfoDTOViewModel到OrderGoodDetailInfoDTO的映射关系
        /// </summary>
        /// <param name="src">来源实体</param>
        /// <param name="dst">目标实体</param>
        public static void MapViewModelToDTO(this OrderGoodDetailInfoDTOViewModel src, OrderGoodDetailInfoDTO dst)
        {
            // Fills the OrderGoodDetailInfoDTO passed as dst. Because the returned object is
            // discarded, the caller must keep dst to see the result.
            Mapper.Map<OrderGoodDetailInfoDTOViewModel, OrderGoodDetailInfoDTO>(src, dst);
        }

        #endregion

        #region HistoryGoodDetailCountDTOViewModel和HistoryGoodDetailCountDTO的映射关系

        /// <summary>
        /// HistoryGoodDetailCountDTO到HistoryGoodDetailCountDTOViewModel的映射关系
        /// </summary>
        /// <param name="dst">目标实体</param>
        /// <param name="src">来源实体</param>
        public static void MapDTOToViewModel(this HistoryGoodDetailCountDTOViewModel dst, HistoryGoodDetailCountDTO src)
        {
            // Maps HistoryGoodDetailCountDTO into its view model in place, with the receiver as
            // the destination.
            Mapper.Map<HistoryGoodDetailCountDTO, HistoryGoodDetailCountDTOViewModel>(src, dst);
        }

        /// <summary>
        /// HistoryGoodDetailCountDTOViewModel到HistoryGoodDetailCountDTO的映射关系
        /// </summary>
        /// <param name="src">来源实体</param>
        /// <param name="dst">目标实体</param>
        public static void MapViewModelToDTO(this HistoryGoodDetailCountDTOViewModel src, HistoryGoodDetailCountDTO dst)
        {
            // Reverse for the count pair: the view model supplies the values and the
            // HistoryGoodDetailCountDTO receives them.
            Mapper.Map<HistoryGoodDetailCountDTOViewModel, HistoryGoodDetailCountDTO>(src, dst);
        }

        #endregion

        #region RespondGetHistoryGoodDTOViewModel和RespondGetHistoryGoodDTO的映射关系

        /// <summary>
        /// RespondGetHistoryGoodDTO到RespondGetHistoryGoodDTOViewModel的映射关系
        /// </summary>
        /// <param name="dst">目标实体</param>
        /// <param name="src">来源实体</param>
        public static void MapDTOToViewModel(this RespondGetHistoryGoodDTOViewModel dst, RespondGetHistoryGoodDTO src)
        {
            // Maps RespondGetHistoryGoodDTO into the response view model the method was called on.
            Mapper.Map<RespondGetHistoryGoodDTO, RespondGetHistoryGoodDTOViewModel>(src, dst);
        }

        /// <summary>
        /// RespondGetHistoryGoodDTOViewModel到RespondGetHistoryGoodDTO的映射关系
        /// </summary>
        /// <param name="src">来源实体</param>
        /// <param name="dst">目标实体</param>
        public static void MapViewModelToDTO(this RespondGetHistoryGoodDTOViewModel src, RespondGetHistoryGoodDTO dst)
        {
            // Writes the RespondGetHistoryGoodDTO from the view model. The map for this pair is
            // independent of the HistoryGood maps above.
            Mapper.Map<RespondGetHistoryGoodDTOViewModel, RespondGetHistoryGoodDTO>(src, dst);
        }

        #endregion

        #region RequestChangeOrderGoodsDTOViewModel和RequestChangeOrderGoodsDTO的映射关系

        /// <summary>
        /// RequestChangeOrderGoodsDTO到RequestChangeOrderGoodsDTOViewModel的映射关系
        /// </summary>
        /// <param name="dst">目标实体</param>
        /// <param name="src">来源实体</param>
        public static void MapDTOToViewModel(this RequestChangeOrderGoodsDTOViewModel dst, RequestChangeOrderGoodsDTO src)
        {
            // Maps the request DTO RequestChangeOrderGoodsDTO toward its view model, so this
            // request type can be converted in both directions.
            Mapper.Map<RequestChangeOrderGoodsDTO, RequestChangeOrderGoodsDTOViewModel>(src, dst);
        }

        /// <summary>
        /// RequestChangeOrderGoodsDTOViewModel到RequestChangeOrderGoodsDTO的映射关系
        /// </summary>
        /// <param name="src">来源实体</param>
        /// <param name="dst">目标实体</param>
        public static void MapViewModelToDTO(this RequestChangeOrderGoodsDTOViewModel src, RequestChangeOrderGoodsDTO dst)
        {
            // The view model receiver supplies the values and the RequestChangeOrderGoodsDTO given
            // as dst is written in place.
            Mapper.Map<RequestChangeOrderGoodsDTOViewModel, RequestChangeOrderGoodsDTO>(src, dst);
        }

        #endregion

        #region OrderGoodDTOViewModel和OrderGoodDTO的映射关系

        /// <summary>
        /// OrderGoodDTO到OrderGoodDTOViewModel的映射关系
        /// </summary>
        /// <param name="dst">目标实体</param>
        /// <param name="src">来源实体</param>
        public static void MapDTOToViewModel(this OrderGoodDTOViewModel dst, OrderGoodDTO src)
        {
            // Updates an OrderGoodDTOViewModel from an OrderGoodDTO, with the DTO as the first
            // argument to Map.
            Mapper.Map<OrderGoodDTO, OrderGoodDTOViewModel>(src, dst);
        }

        /// <summary>
        /// OrderGoodDTOViewModel到OrderGoodDTO的映射关系
        /// </summary>
        /// <param name="src">来源实体</param>
        /// <param name="dst">目标实体</param>
        public static void MapViewModelToDTO(this OrderGoodDTOViewModel src, OrderGoodDTO dst)
        {
            // Writes the OrderGoodDTO passed in from the OrderGoodDTOViewModel receiver.
            Mapper.Map<OrderGoodDTOViewModel, OrderGoodDTO>(src, dst);
        }

        #endregion

        #region RespondHallOrderInfoCancelReasonDTOViewModel和RespondHallOrderInfoCancelReasonDTO的映射关系

        /// <summary>
        /// RespondHallOrderInfoCancelReasonDTO到RespondHallOrderInfoCancelReasonDTOViewModel的映射关系
        /// </summary>
        /// <param name="dst">目标实体</param>
        /// <param name="src">来源实体</param>
        public static void MapDTOToViewModel(this RespondHallOrderInfoCancelReasonDTOViewModel dst, RespondHallOrderInfoCancelReasonDTO src)
        {
            // Maps RespondHallOrderInfoCancelReasonDTO into its view model. The element type below
            // has its own pair of methods and its own map.
            Mapper.Map<RespondHallOrderInfoCancelReasonDTO, RespondHallOrderInfoCancelReasonDTOViewModel>(src, dst);
        }

        /// <summary>
        /// RespondHallOrderInfoCancelReasonDTOViewModel到RespondHallOrderInfoCancelReasonDTO的映射关系
        /// </summary>
        /// <param name="src">来源实体</param>
        /// <param name="dst">目标实体</param>
        public static void MapViewModelToDTO(this RespondHallOrderInfoCancelReasonDTOViewModel src, RespondHallOrderInfoCancelReasonDTO dst)
        {
            // Reverse for the cancel-reason response: the view model is read and dst is filled.
            Mapper.Map<RespondHallOrderInfoCancelReasonDTOViewModel, RespondHallOrderInfoCancelReasonDTO>(src, dst);
        }

        #endregion

        #region RespondHallOrderInfoCancelReasonElementDTOViewModel和RespondHallOrderInfoCancelReasonElementDTO的映射关系

        /// <summary>
        /// RespondHallOrderInfoCancelReasonElementDTO到RespondHallOrderInfoCancelReasonElementDTOViewModel的映射关系
        /// </summary>
        /// <param name="dst">目标实体</param>
        /// <param name="src">来源实体</param>
        public static void MapDTOToViewModel(this RespondHallOrderInfoCancelReasonElementDTOViewModel dst, RespondHallOrderInfoCancelReasonElementDTO src)
        {
            // Maps a single RespondHallOrderInfoCancelReasonElementDTO into the view model the
            // method is called on.
            Mapper.Map<RespondHallOrderInfoCancelReasonElementDTO, RespondHallOrderInfoCancelReasonElementDTOViewModel>(src, dst);
        }

        /// <summary>
        /// RespondHallOrderInfoCancelReasonElementDTOViewModel到RespondHallOrderInfoCancelReasonElementDTO的映射关系
        /// </summary>
        /// <param name="src">来源实体</param>
        /// <param name="dst">目标实体</param>
        public static void MapViewModelToDTO(this RespondHallOrderInfoCancelReasonElementDTOViewModel src, RespondHallOrderInfoCancelReasonElementDTO dst)
        {
            // Writes a RespondHallOrderInfoCancelReasonElementDTO from its view model in place.
            Mapper.Map<RespondHallOrderInfoCancelReasonElementDTOViewModel, RespondHallOrderInfoCancelReasonElementDTO>(src, dst);
        }

        #endregion

        #region RequestCreateOrderDTOViewModel和RequestCreateOrderDTO的映射关系

        /// <summary>
        /// RequestCreateOrderDTO到RequestCreateOrderDTOViewModel的映射关系
        /// </summary>
        /// <param name="dst">目标实体</param>
        /// <param name="src">来源实体</param>
        public static void MapDTOToViewModel(this RequestCreateOrderDTOViewModel dst, RequestCreateOrderDTO src)
        {
            // Maps RequestCreateOrderDTO into RequestCreateOrderDTOViewModel, updating the
            // existing receiver.
            Mapper.Map<RequestCreateOrderDTO, RequestCreateOrderDTOViewModel>(src, dst);
        }

        /// <summary>
        /// RequestCreateOrderDTOViewModel到RequestCreateOrderDTO的映射关系
        /// </summary>
        /// <param name="src">来源实体</param>
        /// <param name="dst">目标实体</param>
        public static void MapViewModelToDTO(this RequestCreateOrderDTOViewModel src, RequestCreateOrderDTO dst)
        {
            // Fills the RequestCreateOrderDTO from the view model. The DTO must be constructed by
            // the caller before this call.
            Mapper.Map<RequestCreateOrderDTOViewModel, RequestCreateOrderDTO>(src, dst);
        }

        #endregion

        #region RequestCheckOutDTOViewModel和RequestCheckOutDTO的映射关系

        /// <summary>
        /// RequestCheckOutDTO到RequestCheckOutDTOViewModel的映射关系
        /// </summary>
        /// <param name="dst">目标实体</param>
        /// <param name="src">来源实体</param>
        public static void MapDTOToViewModel(this RequestCheckOutDTOViewModel dst, RequestCheckOutDTO src)
        {
            // Maps RequestCheckOutDTO into its view model. The request, respond and
            // submit-response checkout types further down each have their own pair of methods.
            Mapper.Map<RequestCheckOutDTO, RequestCheckOutDTOViewModel>(src, dst);
        }

        /// <summary>
        /// RequestCheckOutDTOViewModel到RequestCheckOutDTO的映射关系
        /// </summary>
        /// <param name="src">来源实体</param>
        /// <param name="dst">目标实体</param>
        public static void MapViewModelToDTO(this RequestCheckOutDTOViewModel src, RequestCheckOutDTO dst)
        {
            // The checkout request view model is the source here; dst is the RequestCheckOutDTO
            // that gets written.
            Mapper.Map<RequestCheckOutDTOViewModel, RequestCheckOutDTO>(src, dst);
        }

        #endregion

        #region RespondCheckOutDTOViewModel和RespondCheckOutDTO的映射关系

        /// <summary>
        /// RespondCheckOutDTO到RespondCheckOutDTOViewModel的映射关系
        /// </summary>
        /// <param name="dst">目标实体</param>
        /// <param name="src">来源实体</param>
        public static void MapDTOToViewModel(this RespondCheckOutDTOViewModel dst, RespondCheckOutDTO src)
        {
            // Maps RespondCheckOutDTO into RespondCheckOutDTOViewModel in place.
            Mapper.Map<RespondCheckOutDTO, RespondCheckOutDTOViewModel>(src, dst);
        }

        /// <summary>
        /// RespondCheckOutDTOViewModel到RespondCheckOutDTO的映射关系
        /// </summary>
        /// <param name="src">来源实体</param>
        /// <param name="dst">目标实体</param>
        public static void MapViewModelToDTO(this RespondCheckOutDTOViewModel src, RespondCheckOutDTO dst)
        {
            // Reverse for the checkout response, writing into the RespondCheckOutDTO argument.
            Mapper.Map<RespondCheckOutDTOViewModel, RespondCheckOutDTO>(src, dst);
        }

        #endregion

        #region PreviewDataDTOViewModel和PreviewDataDTO的映射关系

        /// <summary>
        /// PreviewDataDTO到PreviewDataDTOViewModel的映射关系
        /// </summary>
        /// <param name="dst">目标实体</param>
        /// <param name="src">来源实体</param>
        public static void MapDTOToViewModel(this PreviewDataDTOViewModel dst, PreviewDataDTO src)
        {
            // Maps PreviewDataDTO into the PreviewDataDTOViewModel receiver, using the type map
            // keyed by these two exact types.
            Mapper.Map<PreviewDataDTO, PreviewDataDTOViewModel>(src, dst);
        }

        /// <summary>
        /// PreviewDataDTOViewModel到PreviewDataDTO的映射关系
        /// </summary>
        /// <param name="src">来源实体</param>
        /// <param name="dst">目标实体</param>
        public static void MapViewModelToDTO(this PreviewDataDTOViewModel src, PreviewDataDTO dst)
        {
            // Writes PreviewDataDTO from its view model; nothing is returned to the caller.
            Mapper.Map<PreviewDataDTOViewModel, PreviewDataDTO>(src, dst);
        }

        #endregion

        #region RespondCheckOutSubmitDTOViewModel和RespondCheckOutSubmitDTO的映射关系

        /// <summary>
        /// RespondCheckOutSubmitDTO到RespondCheckOutSubmitDTOViewModel的映射关系
        /// </summary>
        /// <param name="dst">目标实体</param>
        /// <param name="src">来源实体</param>
        public static void MapDTOToViewModel(this RespondCheckOutSubmitDTOViewModel dst, RespondCheckOutSubmitDTO src)
        {
            // Maps RespondCheckOutSubmitDTO into its view model, with the receiver passed second
            // as the destination.
            Mapper.Map<RespondCheckOutSubmitDTO, RespondCheckOutSubmitDTOViewModel>(src, dst);
        }

        /// <summary>
        /// RespondCheckOutSubmitDTOViewModel到RespondCheckOutSubmitDTO的映射关系
        /// </summary>
        /// <param name="src">来源实体</param>
        /// <param name="dst">目标实体</param>
        public static void MapViewModelToDTO(this RespondCheckOutSubmitDTOViewModel src, RespondCheckOutSubmitDTO dst)
        {
            // Reverse for the submit response: the view model is read and the DTO is updated.
            Mapper.Map<RespondCheckOutSubmitDTOViewModel, RespondCheckOutSubmitDTO>(src, dst);
        }

        #endregion

        #region DiscountDTOViewModel和DiscountDTO的映射关系

        /// <summary>
        /// DiscountDTO到DiscountDTOViewModel的映射关系
        /// </summary>
        /// <param name="dst">目标实体</param>
        /// <param name="src">来源实体</param>
        public static void MapDTOToViewModel(this DiscountDTOViewModel dst, DiscountDTO src)
        {
            // Maps DiscountDTO into DiscountDTOViewModel, keeping the view model instance the
            // caller already holds.
            Mapper.Map<DiscountDTO, DiscountDTOViewModel>(src, dst);
        }

        /// <summary>
        /// DiscountDTOViewModel到DiscountDTO的映射关系
        /// </summary>
        /// <param name="src">来源实体</param>
        /// <param name="dst">目标实体</param>
        public static void MapViewModelToDTO(this DiscountDTOViewModel src, DiscountDTO dst)
        {
            // Writes the DiscountDTO passed as dst from the view model receiver.
            Mapper.Map<DiscountDTOViewModel, DiscountDTO>(src, dst);
        }

        #endregion   
      
        #region RequestCPrintersManagerCallPrintDTOViewModel和RequestCPrintersManagerCallPrintDTO的映射关系

        /// <summary>
        /// RequestCPrintersManagerCallPrintDTO到RequestCPrintersManagerCallPrintDTOViewModel的映射关系
        /// </summary>
        /// <param name="dst">目标实体</param>
        /// <param name="src">来源实体</param>
        public static void MapDTOToViewModel(this RequestCPrintersManagerCallPrintDTOViewModel dst, RequestCPrintersManagerCallPrintDTO src)
        {
            // Maps RequestCPrintersManagerCallPrintDTO into its view model. The five CPrinters
            // pairs that follow are distinct types, each needing its own registered map.
            Mapper.Map<RequestCPrintersManagerCallPrintDTO, RequestCPrintersManagerCallPrintDTOViewModel>(src, dst);
        }

        /// <summary>
        /// RequestCPrintersManagerCallPrintDTOViewModel到RequestCPrintersManagerCallPrintDTO的映射关系
        /// </summary>
        /// <param name="src">来源实体</param>
        /// <param name="dst">目标实体</param>
        public static void MapViewModelToDTO(this RequestCPrintersManagerCallPrintDTOViewModel src, RequestCPrintersManagerCallPrintDTO dst)
        {
            // Reverse for the call-print request, writing into the
            // RequestCPrintersManagerCallPrintDTO supplied by the caller.
            Mapper.Map<RequestCPrintersManagerCallPrintDTOViewModel, RequestCPrintersManagerCallPrintDTO>(src, dst);
        }

        #endregion

        #region RequestCPrintersTaskBackTaskDTOViewModel和RequestCPrintersTaskBackTaskDTO的映射关系

        /// <summary>
        /// RequestCPrintersTaskBackTaskDTO到RequestCPrintersTaskBackTaskDTOViewModel的映射关系
        /// </summary>
        /// <param name="dst">目标实体</param>
        /// <param name="src">来源实体</param>
        public static void MapDTOToViewModel(this RequestCPrintersTaskBackTaskDTOViewModel dst, RequestCPrintersTaskBackTaskDTO src)
        {
            // Maps RequestCPrintersTaskBackTaskDTO into the view model receiver in place.
            Mapper.Map<RequestCPrintersTaskBackTaskDTO, RequestCPrintersTaskBackTaskDTOViewModel>(src, dst);
        }

        /// <summary>
        /// RequestCPrintersTaskBackTaskDTOViewModel到RequestCPrintersTaskBackTaskDTO的映射关系
        /// </summary>
        /// <param name="src">来源实体</param>
        /// <param name="dst">目标实体</param>
        public static void MapViewModelToDTO(this RequestCPrintersTaskBackTaskDTOViewModel src, RequestCPrintersTaskBackTaskDTO dst)
        {
            // Writes the RequestCPrintersTaskBackTaskDTO from its view model.
            Mapper.Map<RequestCPrintersTaskBackTaskDTOViewModel, RequestCPrintersTaskBackTaskDTO>(src, dst);
        }

        #endregion

        #region RequestCPrintersTaskGetTaskDTOViewModel和RequestCPrintersTaskGetTaskDTO的映射关系

        /// <summary>
        /// RequestCPrintersTaskGetTaskDTO到RequestCPrintersTaskGetTaskDTOViewModel的映射关系
        /// </summary>
        /// <param name="dst">目标实体</param>
        /// <param name="src">来源实体</param>
        public static void MapDTOToViewModel(this RequestCPrintersTaskGetTaskDTOViewModel dst, RequestCPrintersTaskGetTaskDTO src)
        {
            // Maps RequestCPrintersTaskGetTaskDTO into its view model, using explicit generic
            // arguments like every other method here.
            Mapper.Map<RequestCPrintersTaskGetTaskDTO, RequestCPrintersTaskGetTaskDTOViewModel>(src, dst);
        }

        /// <summary>
        /// RequestCPrintersTaskGetTaskDTOViewModel到RequestCPrintersTaskGetTaskDTO的映射关系
        /// </summary>
        /// <param name="src">来源实体</param>
        /// <param name="dst">目标实体</param>
        public static void MapViewModelToDTO(this RequestCPrintersTaskGetTaskDTOViewModel src, RequestCPrintersTaskGetTaskDTO dst)
        {
            // Reverse for the get-task request: the view model is the source and dst is filled.
            Mapper.Map<RequestCPrintersTaskGetTaskDTOViewModel, RequestCPrintersTaskGetTaskDTO>(src, dst);
        }

        #endregion

        #region RespondCPrintersManagerCallPrintDTOViewModel和RespondCPrintersManagerCallPrintDTO的映射关系

        /// <summary>
        /// RespondCPrintersManagerCallPrintDTO到RespondCPrintersManagerCallPrintDTOViewModel的映射关系
        /// </summary>
        /// <param name="dst">目标实体</param>
        /// <param name="src">来源实体</param>
        public static void MapDTOToViewModel(this RespondCPrintersManagerCallPrintDTOViewModel dst, RespondCPrintersManagerCallPrintDTO src)
        {
            // Maps the RespondCPrintersManagerCallPrintDTO response into its view model in place.
            Mapper.Map<RespondCPrintersManagerCallPrintDTO, RespondCPrintersManagerCallPrintDTOViewModel>(src, dst);
        }

        /// <summary>
        /// RespondCPrintersManagerCallPrintDTOViewModel到RespondCPrintersManagerCallPrintDTO的映射关系
        /// </summary>
        /// <param name="src">来源实体</param>
        /// <param name="dst">目标实体</param>
        public static void MapViewModelToDTO(this RespondCPrintersManagerCallPrintDTOViewModel src, RespondCPrintersManagerCallPrintDTO dst)
        {
            // Writes the RespondCPrintersManagerCallPrintDTO from the view model receiver.
            Mapper.Map<RespondCPrintersManagerCallPrintDTOViewModel, RespondCPrintersManagerCallPrintDTO>(src, dst);
        }

        #endregion

        #region RespondCPrintersTaskBackTaskDTOViewModel和RespondCPrintersTaskBackTaskDTO的映射关系

        /// <summary>
        /// RespondCPrintersTaskBackTaskDTO到RespondCPrintersTaskBackTaskDTOViewModel的映射关系
        /// </summary>
        /// <param name="dst">目标实体</param>
        /// <param name="src">来源实体</param>
        public static void MapDTOToViewModel(this RespondCPrintersTaskBackTaskDTOViewModel dst, RespondCPrintersTaskBackTaskDTO src)
        {
            // Maps RespondCPrintersTaskBackTaskDTO into its view model. Its request counterpart
            // above uses a different map.
            Mapper.Map<RespondCPrintersTaskBackTaskDTO, RespondCPrintersTaskBackTaskDTOViewModel>(src, dst);
        }

        /// <summary>
        /// RespondCPrintersTaskBackTaskDTOViewModel到RespondCPrintersTaskBackTaskDTO的映射关系
        /// </summary>
        /// <param name="src">来源实体</param>
        /// <param name="dst">目标实体</param>
        public static void MapViewModelToDTO(this RespondCPrintersTaskBackTaskDTOViewModel src, RespondCPrintersTaskBackTaskDTO dst)
        {
            // Reverse for the back-task response, filling the DTO argument.
            Mapper.Map<RespondCPrintersTaskBackTaskDTOViewModel, RespondCPrintersTaskBackTaskDTO>(src, dst);
        }

        #endregion

        #region TaskDTOViewModel和TaskDTO的映射关系

        /// <summary>
        /// TaskDTO到TaskDTOViewModel的映射关系
        /// </summary>
        /// <param name="dst">目标实体</param>
        /// <param name="src">来源实体</param>
        public static void MapDTOToViewModel(this TaskDTOViewModel dst, TaskDTO src)
        {
            // Maps TaskDTO into TaskDTOViewModel, updating the existing receiver rather than
            // creating a view model.
            Mapper.Map<TaskDTO, TaskDTOViewModel>(src, dst);
        }

        /// <summary>
        /// TaskDTOViewModel到TaskDTO的映射关系
        /// </summary>
        /// <param name="src">来源实体</param>
        /// <param name="dst">目标实体</param>
        public static void MapViewModelToDTO(this TaskDTOViewModel src, TaskDTO dst)
        {
            // Writes the TaskDTO passed in from the TaskDTOViewModel receiver.
            Mapper.Map<TaskDTOViewModel, TaskDTO>(src, dst);
        }

        #endregion
                
        #region RequestSwitchGoodsDTOViewModel和RequestSwitchGoodsDTO的映射关系

        /// <summary>
        /// RequestSwitchGoodsDTO到RequestSwitchGoodsDTOViewModel的映射关系
        /// </summary>
        /// <param name="src">来源实体</param>
        /// <param name="dst">目标实体</param>
        public static void MapDTOToViewModel(this RequestSwitchGoodsDTOViewModel dst, RequestSwitchGoodsDTO src)
        {
            // Maps RequestSwitchGoodsDTO into its view model. As everywhere here, the receiver is
            // the destination and is passed second to Map.
            Mapper.Map<RequestSwitchGoodsDTO, RequestSwitchGoodsDTOViewModel>(src, dst);
        }

        /// <summary>
        /// RequestSwitchGoodsDTOViewModel到RequestSwitchGoodsDTO的映射关系
        /// </summary>
        /// <param name="src">来源实体</param>
        /// <param name="dst">目标实体</param>
        public static void MapViewModelToDTO(this RequestSwitchGoodsDTOViewModel src, RequestSwitchGoodsDTO dst)
        {
            // Fills the RequestSwitchGoodsDTO from the view model, using the map registered for
            // these two types.
            Mapper.Map<RequestSwitchGoodsDTOViewModel, RequestSwitchGoodsDTO>(src, dst);
        }

        #endregion

        #region RequestSeatInfoDTOViewModel和RequestSeatInfoDTO的映射关系

        /// <summary>
        /// RequestSeatInfoDTO到RequestSeatInfoDTOViewModel的映射关系
        /// </summary>
        /// <param name="src">来源实体</param>
        /// <param name="dst">目标实体</param>
        public static void MapDTOToViewModel(this RequestSeatInfoDTOViewModel dst, RequestSeatInfoDTO src)
        {
            // Maps RequestSeatInfoDTO into RequestSeatInfoDTOViewModel in place.
            Mapper.Map<RequestSeatInfoDTO, RequestSeatInfoDTOViewModel>(src, dst);
        }

        /// <summary>
        /// RequestSeatInfoDTOViewModel到RequestSeatInfoDTO的映射关系
        /// </summary>
        /// <param name="src">来源实体</param>
        /// <param name="dst">目标实体</param>
        public static void MapViewModelToDTO(this RequestSeatInfoDTOViewModel src, RequestSeatInfoDTO dst)
        {
            // Reverse for the seat-info request, writing into the RequestSeatInfoDTO argument.
            Mapper.Map<RequestSeatInfoDTOViewModel, RequestSeatInfoDTO>(src, dst);
        }

        #endregion

        #region OrderSeatInfoDTOViewModel和OrderSeatInfoDTO的映射关系
        /// <summary>
        /// OrderSeatInfoDTO到OrderSeatInfoDTOViewModel的映射关系
        /// </summary>
        /// <param name="src">来源实体</param>
        /// <param name="dst">目标实体</param>
        public static void MapDTOToViewModel(this OrderSeatInfoDTOViewModel dst, OrderSeatInfoDTO src)
        {
            // Maps OrderSeatInfoDTO into its view model receiver; this is a separate map from
            // SeatInfoDTO above.
            Mapper.Map<OrderSeatInfoDTO, OrderSeatInfoDTOViewModel>(src, dst);
        }

        /// <summary>
        /// OrderSeatInfoDTOViewModel到OrderSeatInfoDTO的映射关系
        /// </summary>
        /// <param name="src">来源实体</param>
        /// <param name="dst">目标实体</param>
        public static void MapViewModelToDTO(this OrderSeatInfoDTOViewModel src, OrderSeatInfoDTO dst)
        {
            // Writes the OrderSeatInfoDTO from the view model; the effect is on dst only.
            Mapper.Map<OrderSeatInfoDTOViewModel, OrderSeatInfoDTO>(src, dst);
        }
        #endregion

        #region RespondSeatInfoDTOViewModel和RespondSeatInfoDTO的映射关系
        /// <summary>
        /// RespondSeatInfoDTO到RespondSeatInfoDTOViewModel的映射关系
        /// </summary>
        /// <param name="src">来源实体</param>
        /// <param name="dst">目标实体</param>
        public static void MapDTOToViewModel(this RespondSeatInfoDTOViewModel dst, RespondSeatInfoDTO src)
        {
            // Maps RespondSeatInfoDTO into RespondSeatInfoDTOViewModel, keeping the existing view
            // model instance.
            Mapper.Map<RespondSeatInfoDTO, RespondSeatInfoDTOViewModel>(src, dst);
        }

        /// <summary>
        /// RespondSeatInfoDTOViewModel到RespondSeatInfoDTO的映射关系
        /// </summary>
        /// <param name="src">来源实体</param>
        /// <param name="dst">目标实体</param>
        public static void MapViewModelToDTO(this RespondSeatInfoDTOViewModel src, RespondSeatInfoDTO dst)
        {
            // Reverse for the seat-info response, filling the DTO the caller passes in.
            Mapper.Map<RespondSeatInfoDTOViewModel, RespondSeatInfoDTO>(src, dst);
        }
        #endregion

        #region DishesSeatDTOViewModel和DishesSeatDTO的映射关系
        /// <summary>
        /// DishesSeatDTO到DishesSeatDTOViewModel的映射关系
        /// </summary>
        /// <param name="src">来源实体</param>
        /// <param name="dst">目标实体</param>
        public static void MapDTOToViewModel(this DishesSeatDTOViewModel dst, DishesSeatDTO src)
        {
            // Maps DishesSeatDTO into the DishesSeatDTOViewModel receiver in place.
            Mapper.Map<DishesSeatDTO, DishesSeatDTOViewModel>(src, dst);
        }

        /// <summary>
        /// DishesSeatDTOViewModel到DishesSeatDTO的映射关系
        /// </summary>
        /// <param name="src">来源实体</param>
        /// <param name="dst">目标实体</param>
        public static void MapViewModelToDTO(this DishesSeatDTOViewModel src, DishesSeatDTO dst)
        {
            // Writes the DishesSeatDTO from its view model, using the map for exactly this pair.
            Mapper.Map<DishesSeatDTOViewModel, DishesSeatDTO>(src, dst);
        }
        #endregion

        #region RequestHurryDishesGoodDTOViewModel和RequestHurryDishesGoodDTO的映射关系

        /// <summary>
        /// RequestHurryDishesGoodDTO到RequestHurryDishesGoodDTOViewModel的映射关系
        /// </summary>
        /// <param name="src">来源实体</param>
        /// <param name="dst">目标实体</param>
        public static void MapDTOToViewModel(this RequestHurryDishesGoodDTOViewModel dst, RequestHurryDishesGoodDTO src)
        {
            // Maps RequestHurryDishesGoodDTO into its view model. The respond and submit types
            // below each use their own maps.
            Mapper.Map<RequestHurryDishesGoodDTO, RequestHurryDishesGoodDTOViewModel>(src, dst);
        }

        /// <summary>
        /// RequestHurryDishesGoodDTOViewModel到RequestHurryDishesGoodDTO的映射关系
        /// </summary>
        /// <param name="src">来源实体</param>
        /// <param name="dst">目标实体</param>
        public static void MapViewModelToDTO(this RequestHurryDishesGoodDTOViewModel src, RequestHurryDishesGoodDTO dst)
        {
            // Reverse for the hurry request: the view model is read and the
            // RequestHurryDishesGoodDTO is updated.
            Mapper.Map<RequestHurryDishesGoodDTOViewModel, RequestHurryDishesGoodDTO>(src, dst);
        }

        #endregion

        #region RespondHurryDishesGoodDTOViewModel和RespondHurryDishesGoodDTO的映射关系

        /// <summary>
        /// RespondHurryDishesGoodDTO到RespondHurryDishesGoodDTOViewModel的映射关系
        /// </summary>
        /// <param name="src">来源实体</param>
        /// <param name="dst">目标实体</param>
        public static void MapDTOToViewModel(this RespondHurryDishesGoodDTOViewModel dst, RespondHurryDishesGoodDTO src)
        {
            // Maps RespondHurryDishesGoodDTO into its view model, with the DTO as the source.
            Mapper.Map<RespondHurryDishesGoodDTO, RespondHurryDishesGoodDTOViewModel>(src, dst);
        }

        /// <summary>
        /// RespondHurryDishesGoodDTOViewModel到RespondHurryDishesGoodDTO的映射关系
        /// </summary>
        /// <param name="src">来源实体</param>
        /// <param name="dst">目标实体</param>
        public static void MapViewModelToDTO(this RespondHurryDishesGoodDTOViewModel src, RespondHurryDishesGoodDTO dst)
        {
            // Writes the RespondHurryDishesGoodDTO passed as dst from the view model receiver.
            Mapper.Map<RespondHurryDishesGoodDTOViewModel, RespondHurryDishesGoodDTO>(src, dst);
        }

        #endregion

        #region ArrayDataDTOViewModel和ArrayDataDTO的映射关系

        /// <summary>
        /// ArrayDataDTO到ArrayDataDTOViewModel的映射关系
        /// </summary>
        /// <param name="src">来源实体</param>
        /// <param name="dst">目标实体</param>
        public static void MapDTOToViewModel(this ArrayDataDTOViewModel dst, ArrayDataDTO src)
        {
            // Maps ArrayDataDTO into ArrayDataDTOViewModel in place; nested contents follow
            // whatever the configured map declares.
            Mapper.Map<ArrayDataDTO, ArrayDataDTOViewModel>(src, dst);
        }

        /// <summary>
        /// ArrayDataDTOViewModel到ArrayDataDTO的映射关系
        /// </summary>
        /// <param name="src">来源实体</param>
        /// <param name="dst">目标实体</param>
        public static void MapViewModelToDTO(this ArrayDataDTOViewModel src, ArrayDataDTO dst)
        {
            // Reverse for ArrayData: the view model supplies the values and the ArrayDataDTO
            // argument receives them.
            Mapper.Map<ArrayDataDTOViewModel, ArrayDataDTO>(src, dst);
        }

        #endregion

        #region RequestOnHurryDishesSubmitDTOViewModel和RequestOnHurryDishesSubmitDTO的映射关系

        /// <summary>
        /// RequestOnHurryDishesSubmitDTO到RequestOnHurryDishesSubmitDTOViewModel的映射关系
        /// </summary>
        /// <param name="src">来源实体</param>
        /// <param name="dst">目标实体</param>
        public static void MapDTOToViewModel(this RequestOnHurryDishesSubmitDTOViewModel dst, RequestOnHurryDishesSubmitDTO src)
        {
            // Only the DTO-to-view-model direction is declared for RequestOnHurryDishesSubmitDTO.
            // The receiver is updated from src, the same as the other MapDTOToViewModel overloads.
            Mapper.Map<RequestOnHurryDishesSubmitDTO, RequestOnHurryDishesSubmitDTOViewModel>(src, dst);
        }
        #endregion
    }
}
