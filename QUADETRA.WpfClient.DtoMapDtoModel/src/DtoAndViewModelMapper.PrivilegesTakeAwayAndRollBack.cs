/*
 * Copies values between client view-model objects and their transport DTOs for orders, take-away,
 * rollbacks, reservations, coupons, payment types and similar messages, mostly in both directions.
 * Each extension method hands its two objects to AutoMapper's static Mapper, which writes the
 * source's values into the existing destination instance. All mapping rules therefore live in the
 * single global configuration held by that static Mapper. That configuration is the only state the
 * methods share, and it must already hold a map for each type pair before the matching method is
 * called. Apart from that, the methods keep no state of their own and need no call order.
 */
using AutoMapper;
using LorveZo.DataTransportObject.OrderManagementModel;

namespace DtoMapDtoModel
{
    public static partial class DtoAndViewModelMapper
    {

        #region 请求加急菜品提交操作 -- RequestOnHurryDishesSubmitDTOViewModel

        /// <summary>
        /// 将DtoViewModel对象映射到DTO对象
        /// </summary>
        public static void MapViewModelToDTO(this RequestOnHurryDishesSubmitDTOViewModel src, LorveZo.DataTransportObject.Hall.Order.RequestOnHurryDishesSubmitDTO dst)
        {
            // The view model is the extension receiver and acts as the source. Values go into the
            // DTO the caller supplies, not into a new object, so the caller keeps its own DTO
            // reference. This area offers only this direction.
            Mapper.Map(src, dst);
        }

        #endregion

        #region 请求重打厨打菜品 -- RequestRepeatKitchenPrintDTOViewModel

        /// <summary>
        /// 将DTO对象映射到DtoViewModel对象
        /// </summary>
        public static void MapDTOToViewModel(this RequestRepeatKitchenPrintDTOViewModel dst, LorveZo.DataTransportObject.Hall.Order.RequestRepeatKitchenPrintDTO src)
        {
            // Here the receiver is the destination: viewModel.MapDTOToViewModel(dto) fills that
            // view model from dto. The arguments to Mapper.Map stay in the order source first,
            // destination second.
            Mapper.Map(src, dst);
        }

        /// <summary>
        /// 将DtoViewModel对象映射到DTO对象
        /// </summary>
        public static void MapViewModelToDTO(this RequestRepeatKitchenPrintDTOViewModel src, LorveZo.DataTransportObject.Hall.Order.RequestRepeatKitchenPrintDTO dst)
        {
            // This is the same pair in reverse, so the configuration must also cover this
            // direction, for example through ReverseMap. Without it AutoMapper throws a mapping
            // exception at run time.
            Mapper.Map(src, dst);
        }

        #endregion

        #region 返回报文信息 -- RetDTOViewModel

        /// <summary>
        /// 将DTO对象映射到DtoViewModel对象
        /// </summary>
        public static void MapDTOToViewModel(this RetDTOViewModel dst, LorveZo.DataTransportObject.Hall.RetDTO src)
        {
            // The overload is chosen at compile time from the static types of the receiver and the
            // argument, so only a Hall RetDTO selects this method.
            Mapper.Map(src, dst);
        }

        /// <summary>
        /// 将DtoViewModel对象映射到DTO对象
        /// </summary>
        public static void MapViewModelToDTO(this RetDTOViewModel src, LorveZo.DataTransportObject.Hall.RetDTO dst)
        {
            // Worked case: the view model has a same-named member set to 3 and the DTO's member is
            // 0. After the call the DTO's member is 3, and DTO members the map does not cover keep
            // their earlier values.
            Mapper.Map(src, dst);
        }

        #endregion

        #region 响应会员搜索查询 -- RespondSearchMemberDTOViewModel

        /// <summary>
        /// 将DTO对象映射到DtoViewModel对象
        /// </summary>
        public static void MapDTOToViewModel(this RespondSearchMemberDTOViewModel dst, LorveZo.DataTransportObject.Hall.RespondSearchMemberDTO src)
        {
            // There is no exception handling here. Anything Mapper.Map raises, such as an error
            // for a missing type map, reaches the caller unchanged.
            Mapper.Map(src, dst);
        }

        /// <summary>
        /// 将DtoViewModel对象映射到DTO对象
        /// </summary>
        public static void MapViewModelToDTO(this RespondSearchMemberDTOViewModel src, LorveZo.DataTransportObject.Hall.RespondSearchMemberDTO dst)
        {
            Mapper.Map(src, dst);
        }

        #endregion

        #region 会员信息折扣方案 -- MemberDiscountDTOViewModel

        /// <summary>
        /// 将DTO对象映射到DtoViewModel对象
        /// </summary>
        public static void MapDTOToViewModel(this MemberDiscountDTOViewModel dst, LorveZo.DataTransportObject.Hall.MemberDiscountDTO src)
        {
            // If the map relies on AutoMapper's conventions, its flattening rule can fill a
            // view-model member named like OwnerName from a nested Owner.Name on the DTO.
            Mapper.Map(src, dst);
        }

        /// <summary>
        /// 将DtoViewModel对象映射到DTO对象
        /// </summary>
        public static void MapViewModelToDTO(this MemberDiscountDTOViewModel src, LorveZo.DataTransportObject.Hall.MemberDiscountDTO dst)
        {
            Mapper.Map(src, dst);
        }

        #endregion

        #region 菜单方案信息 -- MenuDTOViewModel

        /// <summary>
        /// 将DTO对象映射到DtoViewModel对象
        /// </summary>
        public static void MapDTOToViewModel(this MenuDTOViewModel dst, LorveZo.DataTransportObject.Hall.MenuDTO src)
        {
            // The lookup uses the map configured for exactly this pair with the Hall MenuDTO
            // class. A class of the same short name in another namespace would need a map of its
            // own.
            Mapper.Map(src, dst);
        }

        /// <summary>
        /// 将DtoViewModel对象映射到DTO对象
        /// </summary>
        public static void MapViewModelToDTO(this MenuDTOViewModel src, LorveZo.DataTransportObject.Hall.MenuDTO dst)
        {
            Mapper.Map(src, dst);
        }

        #endregion

        #region 返回菜谱地址 -- RespondURLMenuDTOViewModel

        /// <summary>
        /// 将DTO对象映射到DtoViewModel对象
        /// </summary>
        public static void MapDTOToViewModel(this RespondURLMenuDTOViewModel dst, LorveZo.DataTransportObject.Hall.RespondURLMenuDTO src)
        {
            // The view model is updated in place and never replaced. Any other object that holds a
            // reference to it sees the copied values as soon as this call returns.
            Mapper.Map(src, dst);
        }

        /// <summary>
        /// 将DtoViewModel对象映射到DTO对象
        /// </summary>
        public static void MapViewModelToDTO(this RespondURLMenuDTOViewModel src, LorveZo.DataTransportObject.Hall.RespondURLMenuDTO dst)
        {
            Mapper.Map(src, dst);
        }

        #endregion

        #region 响应优惠券信息 -- RespondSearchVoucherDTOViewModel

        /// <summary>
        /// 将DTO对象映射到DtoViewModel对象
        /// </summary>
        public static void MapDTOToViewModel(this RespondSearchVoucherDTOViewModel dst, LorveZo.DataTransportObject.Hall.Order.RespondSearchVoucherDTO src)
        {
            // The fully qualified Hall.Order type in the signature fixes which class the
            // configured map must name for this pair.
            Mapper.Map(src, dst);
        }

        /// <summary>
        /// 将DtoViewModel对象映射到DTO对象
        /// </summary>
        public static void MapViewModelToDTO(this RespondSearchVoucherDTOViewModel src, LorveZo.DataTransportObject.Hall.Order.RespondSearchVoucherDTO dst)
        {
            Mapper.Map(src, dst);
        }

        #endregion

        #region 优惠券折扣明细 -- VoucherDiscountDTOViewModel

        /// <summary>
        /// 将DTO对象映射到DtoViewModel对象
        /// </summary>
        public static void MapDTOToViewModel(this VoucherDiscountDTOViewModel dst, LorveZo.DataTransportObject.Hall.Order.VoucherDiscountDTO src)
        {
            // Nothing is returned, so the only result is the changed view model the caller passed
            // as the receiver.
            Mapper.Map(src, dst);
        }

        /// <summary>
        /// 将DtoViewModel对象映射到DTO对象
        /// </summary>
        public static void MapViewModelToDTO(this VoucherDiscountDTOViewModel src, LorveZo.DataTransportObject.Hall.Order.VoucherDiscountDTO dst)
        {
            // Suppose the map links a view-model member to a DTO member of a different type.
            // AutoMapper then converts the value, and a value it cannot convert makes the call
            // throw.
            Mapper.Map(src, dst);
        }

        #endregion

        #region 请求添加优惠菜品 -- RequestAddPrivilegeDTOViewModel

        /// <summary>
        /// 将DTO对象映射到DtoViewModel对象
        /// </summary>
        public static void MapDTOToViewModel(this RequestAddPrivilegeDTOViewModel dst, LorveZo.DataTransportObject.Hall.Order.RequestAddPrivilegeDTO src)
        {
            // Both directions exist for this pair. A round trip from DTO to view model and back
            // restores a member only if both configured maps cover it.
            Mapper.Map(src, dst);
        }

        /// <summary>
        /// 将DtoViewModel对象映射到DTO对象
        /// </summary>
        public static void MapViewModelToDTO(this RequestAddPrivilegeDTOViewModel src, LorveZo.DataTransportObject.Hall.Order.RequestAddPrivilegeDTO dst)
        {
            Mapper.Map(src, dst);
        }

        #endregion

        #region 响应在菜品列表上添加折扣 -- RespondAddPrivilegeDTOViewModel

        /// <summary>
        /// 将DTO对象映射到DtoViewModel对象
        /// </summary>
        public static void MapDTOToViewModel(this RespondAddPrivilegeDTOViewModel dst, LorveZo.DataTransportObject.Hall.Order.RespondAddPrivilegeDTO src)
        {
            // The response DTO is passed only as the source, and the receiver view model is the
            // object whose members change.
            Mapper.Map(src, dst);
        }

        /// <summary>
        /// 将DtoViewModel对象映射到DTO对象
        /// </summary>
        public static void MapViewModelToDTO(this RespondAddPrivilegeDTOViewModel src, LorveZo.DataTransportObject.Hall.Order.RespondAddPrivilegeDTO dst)
        {
            Mapper.Map(src, dst);
        }

        #endregion

        #region 请求外卖信息 -- RequestTakeAwayInfoDTOViewModel

        /// <summary>
        /// 将DTO对象映射到DtoViewModel对象
        /// </summary>
        public static void MapDTOToViewModel(this RequestTakeAwayInfoDTOViewModel dst, LorveZo.DataTransportObject.Hall.TakeAway.RequestTakeAwayInfoDTO src)
        {
            // The call compiles for any argument of this Hall.TakeAway type, but AutoMapper looks
            // up the map only at run time. A missing map therefore shows up as an exception, not
            // as a build error.
            Mapper.Map(src, dst);
        }

        /// <summary>
        /// 将DtoViewModel对象映射到DTO对象
        /// </summary>
        public static void MapViewModelToDTO(this RequestTakeAwayInfoDTOViewModel src, LorveZo.DataTransportObject.Hall.TakeAway.RequestTakeAwayInfoDTO dst)
        {
            Mapper.Map(src, dst);
        }

        #endregion

        #region 请求保存外卖信息 -- RequestSaveTakeAwayInfoDTOViewModel

        /// <summary>
        /// 将DTO对象映射到DtoViewModel对象
        /// </summary>
        public static void MapDTOToViewModel(this RequestSaveTakeAwayInfoDTOViewModel dst, LorveZo.DataTransportObject.Hall.TakeAway.RequestSaveTakeAwayInfoDTO src)
        {
            // The compiler infers Mapper.Map's type arguments from the declared parameter types of
            // this method.
            Mapper.Map(src, dst);
        }

        /// <summary>
        /// 将DtoViewModel对象映射到DTO对象
        /// </summary>
        public static void MapViewModelToDTO(this RequestSaveTakeAwayInfoDTOViewModel src, LorveZo.DataTransportObject.Hall.TakeAway.RequestSaveTakeAwayInfoDTO dst)
        {
            Mapper.Map(src, dst);
        }

        #endregion

        #region 响应外卖信息 -- RespondTakeAwayInfoDTOViewModel

        /// <summary>
        /// 将DTO对象映射到DtoViewModel对象
        /// </summary>
        public static void MapDTOToViewModel(this RespondTakeAwayInfoDTOViewModel dst, LorveZo.DataTransportObject.Hall.TakeAway.RespondTakeAwayInfoDTO src)
        {
            // Worked case: the DTO's member holds 12.5 and the same-named, same-typed view-model
            // member holds 0. After the call the view model holds 12.5, and the DTO still holds
            // 12.5.
            Mapper.Map(src, dst);
        }

        /// <summary>
        /// 将DtoViewModel对象映射到DTO对象
        /// </summary>
        public static void MapViewModelToDTO(this RespondTakeAwayInfoDTOViewModel src, LorveZo.DataTransportObject.Hall.TakeAway.RespondTakeAwayInfoDTO dst)
        {
            Mapper.Map(src, dst);
        }

        #endregion

        #region 响应外卖获取订单信息 -- RespondTakeAwayGetOrderInfoDTOViewModel

        /// <summary>
        /// 将DTO对象映射到DtoViewModel对象
        /// </summary>
        public static void MapDTOToViewModel(this RespondTakeAwayGetOrderInfoDTOViewModel dst, LorveZo.DataTransportObject.Hall.TakeAway.RespondTakeAwayGetOrderInfoDTO src)
        {
            // If a member of this DTO is itself one of the DTO types paired in this class,
            // AutoMapper maps it through that pair's configured map. That nested pair must then be
            // configured as well.
            Mapper.Map(src, dst);
        }

        /// <summary>
        /// 将DtoViewModel对象映射到DTO对象
        /// </summary>
        public static void MapViewModelToDTO(this RespondTakeAwayGetOrderInfoDTOViewModel src, LorveZo.DataTransportObject.Hall.TakeAway.RespondTakeAwayGetOrderInfoDTO dst)
        {
            Mapper.Map(src, dst);
        }

        #endregion

        #region 外卖订单类型方案 -- TakeAwayCategoryDTOViewModel

        /// <summary>
        /// 将DTO对象映射到DtoViewModel对象
        /// </summary>
        public static void MapDTOToViewModel(this TakeAwayCategoryDTOViewModel dst, LorveZo.DataTransportObject.Hall.TakeAway.TakeAwayCategoryDTO src)
        {
            // Both the receiver and the argument are typed, so passing a TakeAwayInfoDTO here does
            // not compile. That DTO has its own overload just below.
            Mapper.Map(src, dst);
        }

        /// <summary>
        /// 将DtoViewModel对象映射到DTO对象
        /// </summary>
        public static void MapViewModelToDTO(this TakeAwayCategoryDTOViewModel src, LorveZo.DataTransportObject.Hall.TakeAway.TakeAwayCategoryDTO dst)
        {
            Mapper.Map(src, dst);
        }

        #endregion

        #region 外卖订单类型信息 -- TakeAwayInfoDTOViewModel

        /// <summary>
        /// 将DTO对象映射到DtoViewModel对象
        /// </summary>
        public static void MapDTOToViewModel(this TakeAwayInfoDTOViewModel dst, LorveZo.DataTransportObject.Hall.TakeAway.TakeAwayInfoDTO src)
        {
            // The argument is read as the source only, and the receiver view model is the object
            // that changes.
            Mapper.Map(src, dst);
        }

        /// <summary>
        /// 将DtoViewModel对象映射到DTO对象
        /// </summary>
        public static void MapViewModelToDTO(this TakeAwayInfoDTOViewModel src, LorveZo.DataTransportObject.Hall.TakeAway.TakeAwayInfoDTO dst)
        {
            Mapper.Map(src, dst);
        }

        #endregion

        #region 响应结账查询能够使用的优惠方式 -- RespondScreenCheckoutOnUsePrivilegeDTOViewModel

        /// <summary>
        /// 将DTO对象映射到DtoViewModel对象
        /// </summary>
        public static void MapDTOToViewModel(this RespondScreenCheckoutOnUsePrivilegeDTOViewModel dst, LorveZo.DataTransportObject.Hall.Order.RespondScreenCheckoutOnUsePrivilegeDTO src)
        {
            // Repeated calls overwrite each other. Mapping two DTOs in turn into the same view
            // model leaves each mapped member with the second DTO's value.
            Mapper.Map(src, dst);
        }

        /// <summary>
        /// 将DtoViewModel对象映射到DTO对象
        /// </summary>
        public static void MapViewModelToDTO(this RespondScreenCheckoutOnUsePrivilegeDTOViewModel src, LorveZo.DataTransportObject.Hall.Order.RespondScreenCheckoutOnUsePrivilegeDTO dst)
        {
            Mapper.Map(src, dst);
        }

        #endregion

        #region 支付方方式 -- PayTypeDTOViewModel  

        /// <summary>
        /// 将DTO对象映射到DtoViewModel对象
        /// </summary>
        public static void MapDTOToViewModel(this PayTypeDTOViewModel dst, LorveZo.DataTransportObject.Hall.PayTypeDTO src)
        {
            // AutoMapper keys its type maps by source and destination type. The map from
            // PayTypeDTO to the view model and the reverse map below are separate entries in the
            // shared configuration.
            Mapper.Map(src, dst);
        }

        /// <summary>
        /// 将DtoViewModel对象映射到DTO对象
        /// </summary>
        public static void MapViewModelToDTO(this PayTypeDTOViewModel src, LorveZo.DataTransportObject.Hall.PayTypeDTO dst)
        {
            Mapper.Map(src, dst);
        }

        #endregion

        #region 优惠券 -- CouponDTOViewModel

        /// <summary>
        /// 将DTO对象映射到DtoViewModel对象
        /// </summary>
        public static void MapDTOToViewModel(this CouponDTOViewModel dst, LorveZo.DataTransportObject.Hall.CouponDTO src)
        {
            // The receiver is named dst and the argument src, which matches Mapper.Map's
            // source-then-destination order even though the extension syntax puts the view model
            // first.
            Mapper.Map(src, dst);
        }

        /// <summary>
        /// 将DtoViewModel对象映射到DTO对象
        /// </summary>
        public static void MapViewModelToDTO(this CouponDTOViewModel src, LorveZo.DataTransportObject.Hall.CouponDTO dst)
        {
            Mapper.Map(src, dst);
        }

        #endregion

        #region 代金券 -- CashCouponDTOViewModel

        /// <summary>
        /// 将DTO对象映射到DtoViewModel对象
        /// </summary>
        public static void MapDTOToViewModel(this CashCouponDTOViewModel dst, LorveZo.DataTransportObject.Hall.CashCouponDTO src)
        {
            // If the configuration ignores a view-model member, that member keeps what it held
            // before the call. For example, a flag already set to true stays true.
            Mapper.Map(src, dst);
        }

        /// <summary>
        /// 将DtoViewModel对象映射到DTO对象
        /// </summary>
        public static void MapViewModelToDTO(this CashCouponDTOViewModel src, LorveZo.DataTransportObject.Hall.CashCouponDTO dst)
        {
            Mapper.Map(src, dst);
        }

        #endregion

        #region 赠送菜品/免菜方案信息 -- PrivilegeBeansDTOViewModel

        /// <summary>
        /// 将DTO对象映射到DtoViewModel对象
        /// </summary>
        public static void MapDTOToViewModel(this PrivilegeBeansDTOViewModel dst, LorveZo.DataTransportObject.Hall.PrivilegeBeansDTO src)
        {
            // The mapping work happens entirely inside Mapper.Map, and this method adds no checks
            // before or after it.
            Mapper.Map(src, dst);
        }

        /// <summary>
        /// 将DtoViewModel对象映射到DTO对象
        /// </summary>
        public static void MapViewModelToDTO(this PrivilegeBeansDTOViewModel src, LorveZo.DataTransportObject.Hall.PrivilegeBeansDTO dst)
        {
            Mapper.Map(src, dst);
        }

        #endregion

        #region 回传分页列表对象 -- RollBackPagingDTOViewModel

        /// <summary>
        /// 将DTO对象映射到DtoViewModel对象
        /// </summary>
        public static void MapDTOToViewModel(this RollBackPagingDTOViewModel dst, LorveZo.DataTransportObject.Hall.RollBackPagingDTO src)
        {
            // The paging DTO goes through one call. How any list member inside it is filled
            // depends on the configured maps, not on code in this method.
            Mapper.Map(src, dst);
        }

        /// <summary>
        /// 将DtoViewModel对象映射到DTO对象
        /// </summary>
        public static void MapViewModelToDTO(this RollBackPagingDTOViewModel src, LorveZo.DataTransportObject.Hall.RollBackPagingDTO dst)
        {
            Mapper.Map(src, dst);
        }

        #endregion

        #region 退菜单对象 -- RollBackCOrderDTOViewModel

        /// <summary>
        /// 将DTO对象映射到DtoViewModel对象
        /// </summary>
        public static void MapDTOToViewModel(this RollBackCOrderDTOViewModel dst, LorveZo.DataTransportObject.Hall.RollBackCOrderDTO src)
        {
            // This DTO type lives directly under Hall, so that is the namespace to match when
            // configuring its map.
            Mapper.Map(src, dst);
        }

        /// <summary>
        /// 将DtoViewModel对象映射到DTO对象
        /// </summary>
        public static void MapViewModelToDTO(this RollBackCOrderDTOViewModel src, LorveZo.DataTransportObject.Hall.RollBackCOrderDTO dst)
        {
            Mapper.Map(src, dst);
        }

        #endregion

        #region 退菜菜品对象数组 -- RollBackGoodsArrayDTOViewModel

        /// <summary>
        /// 将DTO对象映射到DtoViewModel对象
        /// </summary>
        public static void MapDTOToViewModel(this RollBackGoodsArrayDTOViewModel dst, LorveZo.DataTransportObject.Hall.RollBackGoodsArrayDTO src)
        {
            // DTOs named as arrays go through the same single call as flat ones. Whether their
            // element members map depends on the maps configured for the element types.
            Mapper.Map(src, dst);
        }

        /// <summary>
        /// 将DtoViewModel对象映射到DTO对象
        /// </summary>
        public static void MapViewModelToDTO(this RollBackGoodsArrayDTOViewModel src, LorveZo.DataTransportObject.Hall.RollBackGoodsArrayDTO dst)
        {
            Mapper.Map(src, dst);
        }

        #endregion

        #region 撤销订单对象数组 -- RollBackArrayDTOViewModel

        /// <summary>
        /// 将DTO对象映射到DtoViewModel对象
        /// </summary>
        public static void MapDTOToViewModel(this RollBackArrayDTOViewModel dst, LorveZo.DataTransportObject.Hall.RollBackArrayDTO src)
        {
            // The reverse method just below needs its own view-model-to-DTO map. Configuring only
            // this direction leaves that call failing at run time.
            Mapper.Map(src, dst);
        }

        /// <summary>
        /// 将DtoViewModel对象映射到DTO对象
        /// </summary>
        public static void MapViewModelToDTO(this RollBackArrayDTOViewModel src, LorveZo.DataTransportObject.Hall.RollBackArrayDTO dst)
        {
            Mapper.Map(src, dst);
        }

        #endregion

        #region 退菜订单对象 -- RollBackOrdersDTOViewModel

        /// <summary>
        /// 将DTO对象映射到DtoViewModel对象
        /// </summary>
        public static void MapDTOToViewModel(this RollBackOrdersDTOViewModel dst, LorveZo.DataTransportObject.Hall.RollBackOrdersDTO src)
        {
            // Worked case: a view-model member already holds 4 and the DTO's same-named member
            // holds 7. The view model ends with 7, because the destination value is overwritten,
            // not merged or summed.
            Mapper.Map(src, dst);
        }

        /// <summary>
        /// 将DtoViewModel对象映射到DTO对象
        /// </summary>
        public static void MapViewModelToDTO(this RollBackOrdersDTOViewModel src, LorveZo.DataTransportObject.Hall.RollBackOrdersDTO dst)
        {
            Mapper.Map(src, dst);
        }

        #endregion

        #region 响应查询退菜 -- RespondRollBackDTOViewModel

        /// <summary>
        /// 将DTO对象映射到DtoViewModel对象
        /// </summary>
        public static void MapDTOToViewModel(this RespondRollBackDTOViewModel dst, LorveZo.DataTransportObject.Hall.RespondRollBackDTO src)
        {
            // respondVm.MapDTOToViewModel(respondDto) copies the query response into the receiver
            // view model.
            Mapper.Map(src, dst);
        }

        /// <summary>
        /// 将DtoViewModel对象映射到DTO对象
        /// </summary>
        public static void MapViewModelToDTO(this RespondRollBackDTOViewModel src, LorveZo.DataTransportObject.Hall.RespondRollBackDTO dst)
        {
            Mapper.Map(src, dst);
        }

        #endregion

        #region 请求撤销 -- RequestRollBackDTOViewModel

        /// <summary>
        /// 将DTO对象映射到DtoViewModel对象
        /// </summary>
        public static void MapDTOToViewModel(this RequestRollBackDTOViewModel dst, LorveZo.DataTransportObject.Hall.RequestRollBackDTO src)
        {
            // This pair maps in both directions. A request view model can be filled from an
            // existing DTO and later written into a DTO instance supplied by the caller.
            Mapper.Map(src, dst);
        }

        /// <summary>
        /// 将DtoViewModel对象映射到DTO对象
        /// </summary>
        public static void MapViewModelToDTO(this RequestRollBackDTOViewModel src, LorveZo.DataTransportObject.Hall.RequestRollBackDTO dst)
        {
            Mapper.Map(src, dst);
        }

        #endregion

        #region 特殊菜品编辑对象 -- SpceialGoodDTOViewModel

        /// <summary>
        /// 将DTO对象映射到DtoViewModel对象
        /// </summary>
        public static void MapDTOToViewModel(this SpceialGoodDTOViewModel dst, LorveZo.DataTransportObject.Hall.Order.SpceialGoodDTO src)
        {
            // The class name SpceialGoodDTO is used as it stands, and the AutoMapper configuration
            // must name this same class for the lookup to succeed.
            Mapper.Map(src, dst);
        }

        /// <summary>
        /// 将DtoViewModel对象映射到DTO对象
        /// </summary>
        public static void MapViewModelToDTO(this SpceialGoodDTOViewModel src, LorveZo.DataTransportObject.Hall.Order.SpceialGoodDTO dst)
        {
            Mapper.Map(src, dst);
        }

        #endregion

        #region 响应订单R获取特殊订单菜品 -- RespondScreenOrderGetSpecialOrderGoodsDTOViewModel

        /// <summary>
        /// 将DTO对象映射到DtoViewModel对象
        /// </summary>
        public static void MapDTOToViewModel(this RespondScreenOrderGetSpecialOrderGoodsDTOViewModel dst, LorveZo.DataTransportObject.Hall.Order.RespondScreenOrderGetSpecialOrderGoodsDTO src)
        {
            // The response DTO comes from Hall.Order. A DTO with the same short name in another
            // namespace would not select this overload.
            Mapper.Map(src, dst);
        }

        /// <summary>
        /// 将DtoViewModel对象映射到DTO对象
        /// </summary>
        public static void MapViewModelToDTO(this RespondScreenOrderGetSpecialOrderGoodsDTOViewModel src, LorveZo.DataTransportObject.Hall.Order.RespondScreenOrderGetSpecialOrderGoodsDTO dst)
        {
            Mapper.Map(src, dst);
        }

        #endregion

        #region 预订座位对象 -- PreArrayDTOViewModel

        /// <summary>
        /// 将DTO对象映射到DtoViewModel对象
        /// </summary>
        public static void MapDTOToViewModel(this PreArrayDTOViewModel dst, LorveZo.DataTransportObject.Hall.Hall.PreArrayDTO src)
        {
            // The reservation pairs use the nested Hall.Hall namespace, so a map configured for a
            // same-named class elsewhere does not apply here.
            Mapper.Map(src, dst);
        }

        /// <summary>
        /// 将DtoViewModel对象映射到DTO对象
        /// </summary>
        public static void MapViewModelToDTO(this PreArrayDTOViewModel src, LorveZo.DataTransportObject.Hall.Hall.PreArrayDTO dst)
        {
            Mapper.Map(src, dst);
        }

        #endregion

        #region 预订信息 -- PreCReservationDTOViewModel

        /// <summary>
        /// 将DTO对象映射到DtoViewModel对象
        /// </summary>
        public static void MapDTOToViewModel(this PreCReservationDTOViewModel dst, LorveZo.DataTransportObject.Hall.Hall.PreCReservationDTO src)
        {
            // The call returns nothing, and the updated reservation view model is the result.
            Mapper.Map(src, dst);
        }

        /// <summary>
        /// 将DtoViewModel对象映射到DTO对象
        /// </summary>
        public static void MapViewModelToDTO(this PreCReservationDTOViewModel src, LorveZo.DataTransportObject.Hall.Hall.PreCReservationDTO dst)
        {
            Mapper.Map(src, dst);
        }

        #endregion

        #region 已预订的座位信息 -- PreCSeatDTOViewModel

        /// <summary>
        /// 将DTO对象映射到DtoViewModel对象
        /// </summary>
        public static void MapDTOToViewModel(this PreCSeatDTOViewModel dst, LorveZo.DataTransportObject.Hall.Hall.PreCSeatDTO src)
        {
            // Members that exist only on the view model are left alone by this call unless the
            // configuration gives them a source.
            Mapper.Map(src, dst);
        }

        /// <summary>
        /// 将DtoViewModel对象映射到DTO对象
        /// </summary>
        public static void MapViewModelToDTO(this PreCSeatDTOViewModel src, LorveZo.DataTransportObject.Hall.Hall.PreCSeatDTO dst)
        {
            Mapper.Map(src, dst);
        }

        #endregion

        #region 响应 预点菜查询 -- RespondScreenMainOnReservationOrderListClickDTOViewModel

        /// <summary>
        /// 将DTO对象映射到DtoViewModel对象
        /// </summary>
        public static void MapDTOToViewModel(this RespondScreenMainOnReservationOrderListClickDTOViewModel dst, LorveZo.DataTransportObject.Hall.Hall.RespondScreenMainOnReservationOrderListClickDTO src)
        {
            // The response DTO is the only input, and the receiver view model is overwritten
            // member by member as the configured map directs.
            Mapper.Map(src, dst);
        }

        /// <summary>
        /// 将DtoViewModel对象映射到DTO对象
        /// </summary>
        public static void MapViewModelToDTO(this RespondScreenMainOnReservationOrderListClickDTOViewModel src, LorveZo.DataTransportObject.Hall.Hall.RespondScreenMainOnReservationOrderListClickDTO dst)
        {
            Mapper.Map(src, dst);
        }

        #endregion

        #region 菜品备注信息表 -- RemarkDTOViewModel

        /// <summary>
        /// 将DTO对象映射到DtoViewModel对象
        /// </summary>
        public static void MapDTOToViewModel(this RemarkDTOViewModel dst, LorveZo.DataTransportObject.Hall.Order.RemarkDTO src)
        {
            // Worked case: a DTO member holding 2 replaces a view-model value of 5 for the
            // same-named member, while members outside the map keep their old values.
            Mapper.Map(src, dst);
        }

        /// <summary>
        /// 将DtoViewModel对象映射到DTO对象
        /// </summary>
        public static void MapViewModelToDTO(this RemarkDTOViewModel src, LorveZo.DataTransportObject.Hall.Order.RemarkDTO dst)
        {
            Mapper.Map(src, dst);
        }

        #endregion

        #region 响应订单菜品备注 -- RespondScreenOrderOnGoodsReMarkClickDTOViewModel

        /// <summary>
        /// 将DTO对象映射到DtoViewModel对象
        /// </summary>
        public static void MapDTOToViewModel(this RespondScreenOrderOnGoodsReMarkClickDTOViewModel dst, LorveZo.DataTransportObject.Hall.Order.RespondScreenOrderOnGoodsReMarkClickDTO src)
        {
            // The object before the dot is the destination in MapDTOToViewModel and the source in
            // MapViewModelToDTO, for this pair as for the others.
            Mapper.Map(src, dst);
        }

        /// <summary>
        /// 将DtoViewModel对象映射到DTO对象
        /// </summary>
        public static void MapViewModelToDTO(this RespondScreenOrderOnGoodsReMarkClickDTOViewModel src, LorveZo.DataTransportObject.Hall.Order.RespondScreenOrderOnGoodsReMarkClickDTO dst)
        {
            Mapper.Map(src, dst);
        }

        #endregion

        #region 响应会员账单明细 -- RespondCheckOutInitWithMemberAdnSoOnDTOViewModel

        /// <summary>
        /// 将DTO对象映射到DtoViewModel对象
        /// </summary>
        public static void MapDTOToViewModel(this RespondCheckOutInitWithMemberAdnSoOnDTOViewModel dst, LorveZo.DataTransportObject.Hall.Order.RespondCheckOutInitWithMemberAdnSoOnDTO src)
        {
            // The type name is used exactly as declared, and the configured map must name this
            // same class.
            Mapper.Map(src, dst);
        }

        /// <summary>
        /// 将DtoViewModel对象映射到DTO对象
        /// </summary>
        public static void MapViewModelToDTO(this RespondCheckOutInitWithMemberAdnSoOnDTOViewModel src, LorveZo.DataTransportObject.Hall.Order.RespondCheckOutInitWithMemberAdnSoOnDTO dst)
        {
            Mapper.Map(src, dst);
        }

        #endregion

        #region 响应起菜订单信息 -- ResponseOrderQiCaiDTOViewModel

        /// <summary>
        /// 将DTO对象映射到DtoViewModel对象
        /// </summary>
        public static void MapDTOToViewModel(this ResponseOrderQiCaiDTOViewModel dst, ResponseOrderQiCaiDTO src)
        {
            // The last four DTO types are written without a namespace. They resolve through the
            // using directive at the top or the enclosing namespace, not through a Hall path.
            Mapper.Map(src, dst);
        }

        /// <summary>
        /// 将DtoViewModel对象映射到DTO对象
        /// </summary>
        public static void MapViewModelToDTO(this ResponseOrderQiCaiDTOViewModel src, ResponseOrderQiCaiDTO dst)
        {
            Mapper.Map(src, dst);
        }

        #endregion

        #region 响应订单菜品信息 -- ResponseOrderGoodDTOViewModel

        /// <summary>
        /// 将DTO对象映射到DtoViewModel对象
        /// </summary>
        public static void MapDTOToViewModel(this ResponseOrderGoodDTOViewModel dst, ResponseOrderGoodDTO src)
        {
            // Because the receiver is the destination, calling this on a view model already held
            // in a list updates that item instead of creating a new one.
            Mapper.Map(src, dst);
        }

        /// <summary>
        /// 将DtoViewModel对象映射到DTO对象
        /// </summary>
        public static void MapViewModelToDTO(this ResponseOrderGoodDTOViewModel src, ResponseOrderGoodDTO dst)
        {
            Mapper.Map(src, dst);
        }

        #endregion

        #region 响应订单座位信息 -- ResponseOrderSeatDTOViewModel

        /// <summary>
        /// 将DTO对象映射到DtoViewModel对象
        /// </summary>
        public static void MapDTOToViewModel(this ResponseOrderSeatDTOViewModel dst, ResponseOrderSeatDTO src)
        {
            // The seat DTO is only read. The view model keeps its identity and receives values for
            // every member the map covers.
            Mapper.Map(src, dst);
        }

        /// <summary>
        /// 将DtoViewModel对象映射到DTO对象
        /// </summary>
        public static void MapViewModelToDTO(this ResponseOrderSeatDTOViewModel src, ResponseOrderSeatDTO dst)
        {
            Mapper.Map(src, dst);
        }

        #endregion

        #region 响应订单列表 -- ResponseOrderPageDTOViewModel

        /// <summary>
        /// 将DTO对象映射到DtoViewModel对象
        /// </summary>
        public static void MapDTOToViewModel(this ResponseOrderPageDTOViewModel dst, ResponseOrderPageDTO src)
        {
            // The page response is mapped as one object. If its members include order goods or
            // seats, AutoMapper uses those pairs' configured maps for them.
            Mapper.Map(src, dst);
        }

        /// <summary>
        /// 将DtoViewModel对象映射到DTO对象
        /// </summary>
        public static void MapViewModelToDTO(this ResponseOrderPageDTOViewModel src, ResponseOrderPageDTO dst)
        {
            // The view model is read, and the caller's ResponseOrderPageDTO instance receives the
            // values. As with the other pairs, a missing reverse map makes this call throw.
            Mapper.Map(src, dst);
        }

        #endregion
    }
}
