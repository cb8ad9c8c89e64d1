/*
 * Copies data in both directions between order-management DTOs from
 * LorveZo.DataTransportObject.OrderManagementModel and their WPF view-model counterparts, through
 * extension methods on the view-model types. Each method hands its two objects to AutoMapper's
 * static Mapper, which writes the source's values onto an existing destination instead of building
 * a new one. Nothing is returned, so the caller must create the destination beforehand and keeps
 * ownership of both objects. Both methods of a pair extend the same view-model type, so only the
 * method name decides which object is read and which is written. Every call depends on the global
 * static mapper already holding a map for that exact source and destination type pair; without
 * one, Mapper.Map throws.
 */
using AutoMapper;

using LorveZo.DataTransportObject.OrderManagementModel;

namespace DtoMapDtoModel
{
    /// <summary>
    /// 映射
    /// </summary>
    public static partial class DtoAndViewModelMapper
    {
        #region 新添加

        /// <summary>
        /// 将DTO转换为ViewModel
        /// </summary>
        public static void MapDTOToViewModel(this RespondTakeAwayOrderDTOViewModel dst, RespondTakeAwayOrderDTO src)
        {
            // Called as viewModel.MapDTOToViewModel(dto): the extension receiver is the object
            // being written, yet Map still takes the source first. The view-model instance is
            // updated in place, so anything already holding or bound to it sees the new values
            // without being handed a new object.
            Mapper.Map(src, dst);
        }

        /// <summary>
        /// 将ViewModel转换为DTO
        /// </summary>
        public static void MapViewModelToDTO(this RespondTakeAwayOrderDTOViewModel src, RespondTakeAwayOrderDTO dst)
        {
            // The receiver type is the same as in the method above, but here the view model is
            // read and the DTO is written. Swapping the two Map arguments would silently overwrite
            // the view model with the DTO's values instead.
            Mapper.Map(src, dst);
        }

        /// <summary>
        /// 将DTO转换为ViewModel
        /// </summary>
        public static void MapDTOToViewModel(this TakeAwayOrdersDTOViewModel dst, TakeAwayOrdersDTO src)
        {
            // Needs a map from TakeAwayOrdersDTO to TakeAwayOrdersDTOViewModel in the static
            // configuration. A map registered only in the opposite direction does not serve this
            // call, and Mapper.Map then throws rather than copying nothing.
            Mapper.Map(src, dst);
        }

        /// <summary>
        /// 将ViewModel转换为DTO
        /// </summary>
        public static void MapViewModelToDTO(this TakeAwayOrdersDTOViewModel src, TakeAwayOrdersDTO dst)
        {
            // Destination members that the configured map does not cover keep the values the DTO
            // already had. Reusing one DTO instance across several calls can therefore carry older
            // values forward.
            Mapper.Map(src, dst);
        }


        /// <summary>
        /// 将DTO转换为ViewModel
        /// </summary>
        public static void MapDTOToViewModel(this TakeAwayCOrderDTOViewModel dst, TakeAwayCOrderDTO src)
        {
            // Overload resolution picks this method from the receiver's compile-time type. A
            // TakeAwayCOrderDTOViewModel held in a variable of a less specific type does not reach
            // this overload.
            Mapper.Map(src, dst);
        }

        /// <summary>
        /// 将ViewModel转换为DTO
        /// </summary>
        public static void MapViewModelToDTO(this TakeAwayCOrderDTOViewModel src, TakeAwayCOrderDTO dst)
        {
            // No exception handling is present, so any mapping failure propagates straight to the
            // caller. By then the DTO may already be partly written.
            Mapper.Map(src, dst);
        }


        /// <summary>
        /// 将DTO转换为ViewModel
        /// </summary>
        public static void MapDTOToViewModel(this TakeAwayOrderDTOViewModel dst, TakeAwayOrderDTO src)
        {
            // The generic arguments are written out here, while the other methods let the compiler
            // infer them from the parameters. Both forms name the same pair, TakeAwayOrderDTO to
            // TakeAwayOrderDTOViewModel.
            Mapper.Map< TakeAwayOrderDTO,TakeAwayOrderDTOViewModel>(src, dst);
        }

        /// <summary>
        /// 将ViewModel转换为DTO
        /// </summary>
        public static void MapViewModelToDTO(this TakeAwayOrderDTOViewModel src, TakeAwayOrderDTO dst)
        {
            // Here the argument order is inferred, so the view model is the TSource and the DTO
            // the TDestination, the reverse of the pair fixed explicitly in the method above.
            Mapper.Map(src, dst);
        }


        /// <summary>
        /// 将DTO转换为ViewModel
        /// </summary>
        public static void MapDTOToViewModel(this TakeAwayOrderUserDTOViewModel dst, TakeAwayOrderUserDTO src)
        {
            // Any member whose type has its own map in the static configuration is resolved
            // through that map during this call. Changing a nested pair's configuration therefore
            // also changes what this method produces.
            Mapper.Map(src, dst);
        }

        /// <summary>
        /// 将ViewModel转换为DTO
        /// </summary>
        public static void MapViewModelToDTO(this TakeAwayOrderUserDTOViewModel src, TakeAwayOrderUserDTO dst)
        {
            Mapper.Map(src, dst);
        }


        /// <summary>
        /// 将DTO转换为ViewModel
        /// </summary>
        public static void MapDTOToViewModel(this RespondOrderInformationByTakeAwayDTOViewModel dst, RespondOrderInformationByTakeAwayDTO src)
        {
            // The mapping rules live in the shared static configuration, not here. Adding a
            // property to either class has no effect on this call until the configuration maps it,
            // by convention or explicitly.
            Mapper.Map(src, dst);
        }

        /// <summary>
        /// 将ViewModel转换为DTO
        /// </summary>
        public static void MapViewModelToDTO(this RespondOrderInformationByTakeAwayDTOViewModel src, RespondOrderInformationByTakeAwayDTO dst)
        {
            // The void return means this cannot be used in an expression. Callers must construct
            // RespondOrderInformationByTakeAwayDTO first and then read it after the call.
            Mapper.Map(src, dst);
        }


        /// <summary>
        /// 将DTO转换为ViewModel
        /// </summary>
        public static void MapDTOToViewModel(this COrderInfoDTOViewModel dst, COrderInfoDTO src)
        {
            Mapper.Map(src, dst);
        }

        /// <summary>
        /// 将ViewModel转换为DTO
        /// </summary>
        public static void MapViewModelToDTO(this COrderInfoDTOViewModel src, COrderInfoDTO dst)
        {
            // The mapper state is static and shared by every method in this class. Reconfiguring
            // it at runtime changes the behaviour of all these conversions at once.
            Mapper.Map(src, dst);
        }


        /// <summary>
        /// 将DTO转换为ViewModel
        /// </summary>
        public static void MapDTOToViewModel(this COrderGoodsDTOViewModel dst, COrderGoodsDTO src)
        {
            Mapper.Map(src, dst);
        }

        /// <summary>
        /// 将ViewModel转换为DTO
        /// </summary>
        public static void MapViewModelToDTO(this COrderGoodsDTOViewModel src, COrderGoodsDTO dst)
        {
            // The view model is only read, so its state is left as it was. Only the COrderGoodsDTO
            // is written.
            Mapper.Map(src, dst);
        }


        /// <summary>
        /// 将DTO转换为ViewModel
        /// </summary>
        public static void MapDTOToViewModel(this COrderGoodsItemDTOViewModel dst, COrderGoodsItemDTO src)
        {
            Mapper.Map(src, dst);
        }

        /// <summary>
        /// 将ViewModel转换为DTO
        /// </summary>
        public static void MapViewModelToDTO(this COrderGoodsItemDTOViewModel src, COrderGoodsItemDTO dst)
        {
            // Several type names appear with and without a Hall, Kc or TakeAway prefix. Each
            // spelling is its own pair and needs its own entry in the configuration.
            Mapper.Map(src, dst);
        }


        /// <summary>
        /// 将DTO转换为ViewModel
        /// </summary>
        public static void MapDTOToViewModel(this CGoodsDTOViewModel dst, CGoodsDTO src)
        {
            Mapper.Map(src, dst);
        }

        /// <summary>
        /// 将ViewModel转换为DTO
        /// </summary>
        public static void MapViewModelToDTO(this CGoodsDTOViewModel src, CGoodsDTO dst)
        {
            Mapper.Map(src, dst);
        }

        /// <summary>
        /// 将DTO转换为ViewModel
        /// </summary>
        public static void MapDTOToViewModel(this RespondHallOrderDTOViewModel dst, RespondHallOrderDTO src)
        {
            // The same pattern as the take-away response: the existing
            // RespondHallOrderDTOViewModel instance is filled from the DTO, and the DTO itself is
            // not changed.
            Mapper.Map(src, dst);
        }

        /// <summary>
        /// 将ViewModel转换为DTO
        /// </summary>
        public static void MapViewModelToDTO(this RespondHallOrderDTOViewModel src, RespondHallOrderDTO dst)
        {
            Mapper.Map(src, dst);
        }


        /// <summary>
        /// 将DTO转换为ViewModel
        /// </summary>
        public static void MapDTOToViewModel(this RespondKcOrderDTOViewModel dst, RespondKcOrderDTO src)
        {
            // This is resolved by receiver type RespondKcOrderDTOViewModel. It is distinct from
            // RespondOrderInfomationByKcDTOViewModel further down, whose type name is spelled
            // differently.
            Mapper.Map(src, dst);
        }

        /// <summary>
        /// 将ViewModel转换为DTO
        /// </summary>
        public static void MapViewModelToDTO(this RespondKcOrderDTOViewModel src, RespondKcOrderDTO dst)
        {
            Mapper.Map(src, dst);
        }


        /// <summary>
        /// 将DTO转换为ViewModel
        /// </summary>
        public static void MapDTOToViewModel(this KcOrderDTOViewModel dst, KcOrderDTO src)
        {
            Mapper.Map(src, dst);
        }

        /// <summary>
        /// 将ViewModel转换为DTO
        /// </summary>
        public static void MapViewModelToDTO(this KcOrderDTOViewModel src, KcOrderDTO dst)
        {
            Mapper.Map(src, dst);
        }


        /// <summary>
        /// 将DTO转换为ViewModel
        /// </summary>
        public static void MapDTOToViewModel(this OrderDTOViewModel dst, OrderDTO src)
        {
            // OrderDTOViewModel as the receiver selects this overload. Passing a derived DTO type
            // still compiles, because the inferred type comes from the parameter's declared type.
            Mapper.Map(src, dst);
        }

        /// <summary>
        /// 将ViewModel转换为DTO
        /// </summary>
        public static void MapViewModelToDTO(this OrderDTOViewModel src, OrderDTO dst)
        {
            Mapper.Map(src, dst);
        }

        /// <summary>
        /// 将DTO转换为ViewModel
        /// </summary>
        public static void MapDTOToViewModel(this CSeatDTOViewModel dst, CSeatDTO src)
        {
            Mapper.Map(src, dst);
        }

        /// <summary>
        /// 将ViewModel转换为DTO
        /// </summary>
        public static void MapViewModelToDTO(this CSeatDTOViewModel src, CSeatDTO dst)
        {
            // Writing into an existing CSeatDTO means it keeps the object identity the caller
            // holds. Any collection or dictionary already referencing that instance reflects the
            // change.
            Mapper.Map(src, dst);
        }


        /// <summary>
        /// 将DTO转换为ViewModel
        /// </summary>
        public static void MapDTOToViewModel(this COrderDTOViewModel dst, COrderDTO src)
        {
            Mapper.Map(src, dst);
        }

        /// <summary>
        /// 将ViewModel转换为DTO
        /// </summary>
        public static void MapViewModelToDTO(this COrderDTOViewModel src, COrderDTO dst)
        {
            Mapper.Map(src, dst);
        }


        /// <summary>
        /// 将DTO转换为ViewModel
        /// </summary>
        public static void MapDTOToViewModel(this UserDTOViewModel dst, UserDTO src)
        {
            Mapper.Map(src, dst);
        }

        /// <summary>
        /// 将ViewModel转换为DTO
        /// </summary>
        public static void MapViewModelToDTO(this UserDTOViewModel src, UserDTO dst)
        {
            Mapper.Map(src, dst);
        }


        /// <summary>
        /// 将DTO转换为ViewModel
        /// </summary>
        public static void MapDTOToViewModel(this RequestHallOrderDTOViewModel dst, RequestHallOrderDTO src)
        {
            // This maps a request DTO into its view model, the direction usually taken for server
            // responses. The call still needs a RequestHallOrderDTO to
            // RequestHallOrderDTOViewModel map in the configuration.
            Mapper.Map(src, dst);
        }

        /// <summary>
        /// 将ViewModel转换为DTO
        /// </summary>
        public static void MapViewModelToDTO(this RequestHallOrderDTOViewModel src, RequestHallOrderDTO dst)
        {
            // This is the usual direction for a request: values edited in the view model are
            // copied onto the outgoing RequestHallOrderDTO before it is used.
            Mapper.Map(src, dst);
        }


        /// <summary>
        /// 将DTO转换为ViewModel
        /// </summary>
        public static void MapDTOToViewModel(this PayInfoDTOViewModel dst,PayInfoDTO src)
        {
            // The parameter list differs from the rest only in spacing. The call behaves like
            // every other in-place DTO-to-view-model copy.
            Mapper.Map(src, dst);
        }

        /// <summary>
        /// 将ViewModel转换为DTO
        /// </summary>
        public static void MapViewModelToDTO(this PayInfoDTOViewModel src, PayInfoDTO dst)
        {
            Mapper.Map(src, dst);
        }


        /// <summary>
        /// 将DTO转换为ViewModel
        /// </summary>
        public static void MapDTOToViewModel(this DiscountInfoDTOViewModel dst, DiscountInfoDTO src)
        {
            Mapper.Map(src, dst);
        }

        /// <summary>
        /// 将ViewModel转换为DTO
        /// </summary>
        public static void MapViewModelToDTO(this DiscountInfoDTOViewModel src, DiscountInfoDTO dst)
        {
            Mapper.Map(src, dst);
        }


        /// <summary>
        /// 将DTO转换为ViewModel
        /// </summary>
        public static void MapDTOToViewModel(this CancelInfoDTOViewModel dst, CancelInfoDTO src)
        {
            // Cancellation data has both a plain and a Hall-prefixed pair in this class. This
            // method uses only CancelInfoDTO and CancelInfoDTOViewModel.
            Mapper.Map(src, dst);
        }

        /// <summary>
        /// 将ViewModel转换为DTO
        /// </summary>
        public static void MapViewModelToDTO(this CancelInfoDTOViewModel src, CancelInfoDTO dst)
        {
            Mapper.Map(src, dst);
        }


        /// <summary>
        /// 将DTO转换为ViewModel
        /// </summary>
        public static void MapDTOToViewModel(this RespondOrderInformationByHallDTOViewModel dst, RespondOrderInformationByHallDTO src)
        {
            Mapper.Map(src, dst);
        }

        /// <summary>
        /// 将ViewModel转换为DTO
        /// </summary>
        public static void MapViewModelToDTO(this RespondOrderInformationByHallDTOViewModel src, RespondOrderInformationByHallDTO dst)
        {
            Mapper.Map(src, dst);
        }




        /// <summary>
        /// 将DTO转换为ViewModel
        /// </summary>
        public static void MapDTOToViewModel(this RespondOrderInfomationByKcDTOViewModel dst, RespondOrderInfomationByKcDTO src)
        {
            // Note the spelling "Infomation" in both type names. It must match exactly in the
            // mapper configuration, or the map lookup fails at runtime.
            Mapper.Map(src, dst);
        }

        /// <summary>
        /// 将ViewModel转换为DTO
        /// </summary>
        public static void MapViewModelToDTO(this RespondOrderInfomationByKcDTOViewModel src, RespondOrderInfomationByKcDTO dst)
        {
            Mapper.Map(src, dst);
        }

        /// <summary>
        /// 将DTO转换为ViewModel
        /// </summary>
        public static void MapDTOToViewModel(this KcCOrderInfoDTOViewModel dst, KcCOrderInfoDTO src)
        {
            Mapper.Map(src, dst);
        }

        /// <summary>
        /// 将ViewModel转换为DTO
        /// </summary>
        public static void MapViewModelToDTO(this KcCOrderInfoDTOViewModel src, KcCOrderInfoDTO dst)
        {
            Mapper.Map(src, dst);
        }

        /// <summary>
        /// 将DTO转换为ViewModel
        /// </summary>
        public static void MapDTOToViewModel(this KcCGoodDTOViewModel dst, KcCGoodDTO src)
        {
            Mapper.Map(src, dst);
        }

        /// <summary>
        /// 将ViewModel转换为DTO
        /// </summary>
        public static void MapViewModelToDTO(this KcCGoodDTOViewModel src, KcCGoodDTO dst)
        {
            Mapper.Map(src, dst);
        }

        /// <summary>
        /// 将DTO转换为ViewModel
        /// </summary>
        public static void MapDTOToViewModel(this HallCOrderInfoDTOViewModel dst, HallCOrderInfoDTO src)
        {
            // The Hall-prefixed order info is mapped on its own here. Whether it is copied as part
            // of a larger hall response depends on the configured member maps, not on this method.
            Mapper.Map(src, dst);
        }

        /// <summary>
        /// 将ViewModel转换为DTO
        /// </summary>
        public static void MapViewModelToDTO(this HallCOrderInfoDTOViewModel src, HallCOrderInfoDTO dst)
        {
            Mapper.Map(src, dst);
        }



        /// <summary>
        /// 将DTO转换为ViewModel
        /// </summary>
        public static void MapDTOToViewModel(this HallPayInfoDTOViewModel dst, HallPayInfoDTO src)
        {
            Mapper.Map(src, dst);
        }

        /// <summary>
        /// 将ViewModel转换为DTO
        /// </summary>
        public static void MapViewModelToDTO(this HallPayInfoDTOViewModel src, HallPayInfoDTO dst)
        {
            Mapper.Map(src, dst);
        }



        /// <summary>
        /// 将DTO转换为ViewModel
        /// </summary>
        public static void MapDTOToViewModel(this HallDisCountInfoDTOViewModel dst, HallDisCountInfoDTO src)
        {
            // The capital C in "DisCount" is part of the type names HallDisCountInfoDTO and
            // HallDisCountInfoDTOViewModel. These differ from the plain DiscountInfo pair above
            // and need their own map.
            Mapper.Map(src, dst);
        }

        /// <summary>
        /// 将ViewModel转换为DTO
        /// </summary>
        public static void MapViewModelToDTO(this HallDisCountInfoDTOViewModel src, HallDisCountInfoDTO dst)
        {
            Mapper.Map(src, dst);
        }


        /// <summary>
        /// 将DTO转换为ViewModel
        /// </summary>
        public static void MapDTOToViewModel(this HallCancelInfoDTOViewModel dst, HallCancelInfoDTO src)
        {
            Mapper.Map(src, dst);
        }

        /// <summary>
        /// 将ViewModel转换为DTO
        /// </summary>
        public static void MapViewModelToDTO(this HallCancelInfoDTOViewModel src, HallCancelInfoDTO dst)
        {
            Mapper.Map(src, dst);
        }


        /// <summary>
        /// 将DTO转换为ViewModel
        /// </summary>
        public static void MapDTOToViewModel(this HallCOrderGoodsDTOViewModel dst, HallCOrderGoodsDTO src)
        {
            Mapper.Map(src, dst);
        }

        /// <summary>
        /// 将ViewModel转换为DTO
        /// </summary>
        public static void MapViewModelToDTO(this HallCOrderGoodsDTOViewModel src, HallCOrderGoodsDTO dst)
        {
            Mapper.Map(src, dst);
        }


        /// <summary>
        /// 将DTO转换为ViewModel
        /// </summary>
        public static void MapDTOToViewModel(this HallCOrderGoodItemsDTOViewModel dst, HallCOrderGoodItemsDTO src)
        {
            // Note "GoodItems" here versus "GoodsItem" in the non-hall COrderGoodsItem pair. The
            // two are unrelated type pairs in the configuration.
            Mapper.Map(src, dst);
        }

        /// <summary>
        /// 将ViewModel转换为DTO
        /// </summary>
        public static void MapViewModelToDTO(this HallCOrderGoodItemsDTOViewModel src, HallCOrderGoodItemsDTO dst)
        {
            Mapper.Map(src, dst);
        }


        /// <summary>
        /// 将DTO转换为ViewModel
        /// </summary>
        public static void MapDTOToViewModel(this HallCGoodDTOViewModel dst, HallCGoodDTO src)
        {
            Mapper.Map(src, dst);
        }

        /// <summary>
        /// 将ViewModel转换为DTO
        /// </summary>
        public static void MapViewModelToDTO(this HallCGoodDTOViewModel src, HallCGoodDTO dst)
        {
            Mapper.Map(src, dst);
        }


        /// <summary>
        /// 将DTO转换为ViewModel
        /// </summary>
        public static void MapDTOToViewModel(this HallCGoodEmployeeDTOViewModel dst, HallCGoodEmployeeDTO src)
        {
            // The employee data attached to a hall good is copied onto the existing view model.
            // Members without a configured destination are left untouched.
            Mapper.Map(src, dst);
        }

        /// <summary>
        /// 将ViewModel转换为DTO
        /// </summary>
        public static void MapViewModelToDTO(this HallCGoodEmployeeDTOViewModel src, HallCGoodEmployeeDTO dst)
        {
            Mapper.Map(src, dst);
        }

        /// <summary>
        /// 将DTO转换为ViewModel
        /// </summary>
        public static void MapDTOToViewModel(this RespondOrderInfoCancelReasonDTOViewModel dst, RespondOrderInfoCancelReasonDTO src)
        {
            Mapper.Map(src, dst);
        }

        /// <summary>
        /// 将ViewModel转换为DTO
        /// </summary>
        public static void MapViewModelToDTO(this RespondOrderInfoCancelReasonDTOViewModel src, RespondOrderInfoCancelReasonDTO dst)
        {
            Mapper.Map(src, dst);
        }


        /// <summary>
        /// 将DTO转换为ViewModel
        /// </summary>
        public static void MapDTOToViewModel(this RespondBackSettleAccountsDTOViewModel dst, RespondBackSettleAccountsDTO src)
        {
            // The existing RespondBackSettleAccountsDTOViewModel instance is filled from the DTO
            // in place.
            Mapper.Map(src, dst);
        }

        /// <summary>
        /// 将ViewModel转换为DTO
        /// </summary>
        public static void MapViewModelToDTO(this RespondBackSettleAccountsDTOViewModel src, RespondBackSettleAccountsDTO dst)
        {
            Mapper.Map(src, dst);
        }


        /// <summary>
        /// 将DTO转换为ViewModel
        /// </summary>
        public static void MapDTOToViewModel(this RespondRunUpAnAccountOrderDTOViewModel dst, RespondRunUpAnAccountOrderDTO src)
        {
            Mapper.Map(src, dst);
        }

        /// <summary>
        /// 将ViewModel转换为DTO
        /// </summary>
        public static void MapViewModelToDTO(this RespondRunUpAnAccountOrderDTOViewModel src, RespondRunUpAnAccountOrderDTO dst)
        {
            Mapper.Map(src, dst);
        }


        /// <summary>
        /// 将DTO转换为ViewModel
        /// </summary>
        public static void MapDTOToViewModel(this RespondRunUpAnAccountOrderStatusArrayDTOViewModel dst, RespondRunUpAnAccountOrderStatusArrayDTO src)
        {
            // The status-array response pair; how any array or collection members are filled is
            // decided by the configured map for this pair.
            Mapper.Map(src, dst);
        }

        /// <summary>
        /// 将ViewModel转换为DTO
        /// </summary>
        public static void MapViewModelToDTO(this RespondRunUpAnAccountOrderStatusArrayDTOViewModel src, RespondRunUpAnAccountOrderStatusArrayDTO dst)
        {
            Mapper.Map(src, dst);
        }

        /// <summary>
        /// 将DTO转换为ViewModel
        /// </summary>
        public static void MapDTOToViewModel(this RespondRunUpAnAccountOrderArrayItemDTOViewModel dst, RespondRunUpAnAccountOrderArrayItemDTO src)
        {
            Mapper.Map(src, dst);
        }

        /// <summary>
        /// 将ViewModel转换为DTO
        /// </summary>
        public static void MapViewModelToDTO(this RespondRunUpAnAccountOrderArrayItemDTOViewModel src, RespondRunUpAnAccountOrderArrayItemDTO dst)
        {
            Mapper.Map(src, dst);
        }


        /// <summary>
        /// 将DTO转换为ViewModel
        /// </summary>
        public static void MapDTOToViewModel(this RespondRunUpAnAccountOrderInfoDTOViewModel dst, RespondRunUpAnAccountOrderInfoDTO src)
        {
            // This run-up-account order info pair is filled in place like the others; the nested
            // goods and category pairs that follow each need their own map.
            Mapper.Map(src, dst);
        }

        /// <summary>
        /// 将ViewModel转换为DTO
        /// </summary>
        public static void MapViewModelToDTO(this RespondRunUpAnAccountOrderInfoDTOViewModel src, RespondRunUpAnAccountOrderInfoDTO dst)
        {
            Mapper.Map(src, dst);
        }


        /// <summary>
        /// 将DTO转换为ViewModel
        /// </summary>
        public static void MapDTOToViewModel(this RespondRunUpAnAccountOrderInfoCOrderGoodsDTOViewModel dst, RespondRunUpAnAccountOrderInfoCOrderGoodsDTO src)
        {
            // This nested goods pair is updated in place like the rest. Its category pair below is
            // declared only in the DTO-to-view-model direction.
            Mapper.Map(src, dst);
        }

        /// <summary>
        /// 将ViewModel转换为DTO
        /// </summary>
        public static void MapViewModelToDTO(this RespondRunUpAnAccountOrderInfoCOrderGoodsDTOViewModel src, RespondRunUpAnAccountOrderInfoCOrderGoodsDTO dst)
        {
            Mapper.Map(src, dst);
        }


        /// <summary>
        /// 将DTO转换为ViewModel
        /// </summary>
        public static void MapDTOToViewModel(this RespondRunUpAnAccountOrderInfoCGoodsCategoryDTOViewModel dst, RespondRunUpAnAccountOrderInfoCGoodsCategoryDTO src)
        {
            // This is the only type pair in the class with just one direction. No method here
            // copies RespondRunUpAnAccountOrderInfoCGoodsCategoryDTOViewModel back onto its DTO.
            Mapper.Map(src, dst);
        }

        #endregion


    }
}
