/*
 * Registers AutoMapper maps between DTO classes and their ViewModel counterparts so that other
 * code can convert one into the other with Mapper.Map. Every registration sits in the static
 * constructor of DtoAndViewModelMapper. That constructor runs once per application domain and
 * writes into AutoMapper's global static configuration, which every Mapper.Map caller in the
 * process shares. Each pair is registered in both directions with a bare CreateMap call, so member
 * matching and type conversion follow AutoMapper's default conventions. Nothing is converted here;
 * a map is used only later, when a caller asks Mapper.Map for that source and destination.
 */
using AutoMapper;
using LorveZo.DataTransportObject.Coupon;
using LorveZo.DataTransportObject.FastFood;
using LorveZo.DataTransportObject.Hall.Order;
using LorveZo.DataTransportObject.Hall.TakeAway;
using LorveZo.DataTransportObject.Hall;
using LorveZo.DataTransportObject.HandOver;
using LorveZo.DataTransportObject.LogsModel;
using LorveZo.DataTransportObject.LoginModel;
using LorveZo.DataTransportObject.Member;
using LorveZo.DataTransportObject.Message;
using LorveZo.DataTransportObject.OrderManagementModel;
using LorveZo.DataTransportObject.PagingModel;
using LorveZo.DataTransportObject.PredetermineModel;
using LorveZo.DataTransportObject.PredetermineModel.PredetermineInfo;
using LorveZo.DataTransportObject.QueueAreaModel;
using LorveZo.DataTransportObject.Settings.DCBSettings;
using LorveZo.DataTransportObject.Settings.FunctionOptionSettings;
using LorveZo.DataTransportObject.Settings.Kitchen;
using LorveZo.DataTransportObject.Settings.Other;
using LorveZo.DataTransportObject.Settings.PrintSettings;
using LorveZo.DataTransportObject.Settings.Takeout;
using LorveZo.DataTransportObject.Settings;
using LorveZo.DataTransportObject;
using DtoMapDtoModel;
using LorveZo.DataTransportObject.Hall.Hall;
namespace DtoMapDtoModel
{
    public static partial class DtoAndViewModelMapper
    {
        /// <summary>
        /// The runtime runs this constructor once, under its own lock, before the first access to
        /// any static member of the class. Concurrent first callers therefore still see a single
        /// registration pass. Code that calls Mapper.Map without ever touching
        /// DtoAndViewModelMapper does not trigger it, so these maps exist only once something has
        /// used this class. A class may have only one static constructor across all its partial
        /// parts, so further registrations for this class belong here. If any CreateMap below
        /// throws, the error surfaces as TypeInitializationException, and every later access to the
        /// class throws again.
        /// </summary>
        static DtoAndViewModelMapper()
        {

            //外卖订单DTO 
            Mapper.CreateMap<RespondTakeAwayOrderDTOViewModel, RespondTakeAwayOrderDTO>();

            // AutoMapper keeps one map per ordered source and destination pair, so the
            // ViewModel-to-DTO line above does not make this direction work. Without this line,
            // converting a RespondTakeAwayOrderDTO into its ViewModel would fail when Map runs,
            // with an error that no map is configured for that pair, even though the opposite
            // direction succeeds.
            Mapper.CreateMap<RespondTakeAwayOrderDTO, RespondTakeAwayOrderDTOViewModel>();

            //外卖列表订单DTO
            Mapper.CreateMap<TakeAwayOrdersDTOViewModel, TakeAwayOrdersDTO>();

            Mapper.CreateMap<TakeAwayOrdersDTO, TakeAwayOrdersDTOViewModel>();

            //C端订单详情DTO 
            Mapper.CreateMap<TakeAwayCOrderDTOViewModel, TakeAwayCOrderDTO>();

            // Members are matched by name without regard to case. A source property orderNo
            // therefore fills a destination property OrderNo, and a value of 1001 arrives as 1001.
            // A destination member whose name has no counterpart on the source is simply not
            // written by this map.
            Mapper.CreateMap<TakeAwayCOrderDTO, TakeAwayCOrderDTOViewModel>();

            //外卖订单DTO
            Mapper.CreateMap<TakeAwayOrderDTOViewModel, TakeAwayOrderDTO>();

            Mapper.CreateMap<TakeAwayOrderDTO, TakeAwayOrderDTOViewModel>();

            //外卖用户DTO
            Mapper.CreateMap<TakeAwayOrderUserDTOViewModel, TakeAwayOrderUserDTO>();

            // The destination type drives each map: every destination member looks for a source
            // member of the same name, and source members with no counterpart are ignored. A
            // destination member left unmatched keeps whatever its constructor or initializer set
            // on a freshly created object.
            Mapper.CreateMap<TakeAwayOrderUserDTO, TakeAwayOrderUserDTOViewModel>();

            //订单详情（外卖）DTO
            Mapper.CreateMap<RespondOrderInformationByTakeAwayDTOViewModel, RespondOrderInformationByTakeAwayDTO>();

            Mapper.CreateMap<RespondOrderInformationByTakeAwayDTO, RespondOrderInformationByTakeAwayDTOViewModel>();

            //OrderInformationByTakeAwayDTO C端订单详情
            Mapper.CreateMap<COrderInfoDTOViewModel, COrderInfoDTO>();

            // Name matching also flattens one level of nesting. A destination member named
            // CustomerName is filled from source.Customer.Name when the source has no direct
            // CustomerName. The reverse CreateMap is a separate plain map and does not split that
            // value back into a nested object, so a round trip can drop it.
            Mapper.CreateMap<COrderInfoDTO, COrderInfoDTOViewModel>();

            //OrderInformationByTakeAwayDTO 订单点单信息DTO
            Mapper.CreateMap<COrderGoodsDTOViewModel, COrderGoodsDTO>();

            Mapper.CreateMap<COrderGoodsDTO, COrderGoodsDTOViewModel>();

            //OrderInformationByTakeAwayDTO 订单点单单品信息DTO
            Mapper.CreateMap<COrderGoodsItemDTOViewModel, COrderGoodsItemDTO>();

            // A member whose type is a different class on each side is converted through that
            // class's own pair, looked up when Map runs. An example is a goods-item DTO held
            // inside a goods DTO, with a goods-item ViewModel inside the goods ViewModel. If the
            // inner pair is not registered, mapping the outer object fails, so removing one pair
            // can break types that never name it here.
            Mapper.CreateMap<COrderGoodsItemDTO, COrderGoodsItemDTOViewModel>();

            //OrderInformationByTakeAwayDTO C端菜品信息DTO
            Mapper.CreateMap<CGoodsDTOViewModel, CGoodsDTO>();

            Mapper.CreateMap<CGoodsDTO, CGoodsDTOViewModel>();

            //订单基本信息DTO
            Mapper.CreateMap<RespondHallOrderDTOViewModel, RespondHallOrderDTO>();

            // RespondHallOrderDTO and RespondKcOrderDTO carry the same label above them but are
            // separate type pairs. AutoMapper finds a map by the types used in the Map call, so
            // the pair for one does not serve the other, even where their members line up.
            Mapper.CreateMap<RespondHallOrderDTO, RespondHallOrderDTOViewModel>();

            //订单基本信息DTO
            Mapper.CreateMap<RespondKcOrderDTOViewModel, RespondKcOrderDTO>();

            Mapper.CreateMap<RespondKcOrderDTO, RespondKcOrderDTOViewModel>();

            //KcOrderDTO 订单基本信息DTO 基类
            Mapper.CreateMap<KcOrderDTOViewModel, KcOrderDTO>();

            Mapper.CreateMap<KcOrderDTO, KcOrderDTOViewModel>();

            //OrderDTO 订单基本信息DTO 基类
            Mapper.CreateMap<OrderDTOViewModel, OrderDTO>();

            // Inner members are looked up when Map runs, not when a pair is registered, so the
            // order of pairs in this constructor does not matter. An outer type may be registered
            // before the types it contains, as long as all of them are in place before the first
            // Map call that needs them.
            Mapper.CreateMap<OrderDTO, OrderDTOViewModel>();

            Mapper.CreateMap<CSeatDTOViewModel, CSeatDTO>();

            Mapper.CreateMap<CSeatDTO, CSeatDTOViewModel>();

            Mapper.CreateMap<COrderDTOViewModel, COrderDTO>();

            Mapper.CreateMap<COrderDTO, COrderDTOViewModel>();

            Mapper.CreateMap<UserDTOViewModel, UserDTO>();

            Mapper.CreateMap<UserDTO, UserDTOViewModel>();

            //订单详情（大厅）DTO(别名)
            Mapper.CreateMap<RequestHallOrderDTOViewModel, RequestHallOrderDTO>();

            // Each generic argument is bound at compile time through the using directives at the
            // top. Renaming or moving a DTO or ViewModel class therefore breaks the build here
            // rather than at run time. The members inside those classes, by contrast, are checked
            // only when Map runs, so a renamed property compiles fine and quietly stops matching.
            Mapper.CreateMap<RequestHallOrderDTO, RequestHallOrderDTOViewModel>();

            //PayInfoDTO 付款信息DTO
            Mapper.CreateMap<PayInfoDTOViewModel, PayInfoDTO>();

            Mapper.CreateMap<PayInfoDTO, PayInfoDTOViewModel>();

            //DisCountInfoDTO优惠信息DTO
            Mapper.CreateMap<DiscountInfoDTOViewModel, DiscountInfoDTO>();

            Mapper.CreateMap<DiscountInfoDTO, DiscountInfoDTOViewModel>();

            //CancelInfoDTO取消点单信息DTO
            Mapper.CreateMap<CancelInfoDTOViewModel, CancelInfoDTO>();

            // CreateMap returns a configuration expression, and every call here discards it, so no
            // member gets custom handling. A member whose name differs between a DTO and its
            // ViewModel needs options chained onto the CreateMap call for the direction that needs
            // it. If both directions need it, the options must be repeated on the reverse call,
            // since the two directions share no configuration.
            Mapper.CreateMap<CancelInfoDTO, CancelInfoDTOViewModel>();

            //订单详情DTO  
            Mapper.CreateMap<RespondOrderInformationByHallDTOViewModel, RespondOrderInformationByHallDTO>();

            Mapper.CreateMap<RespondOrderInformationByHallDTO, RespondOrderInformationByHallDTOViewModel>();

            //订单详情DTO  
            Mapper.CreateMap<RespondOrderInfomationByKcDTOViewModel, RespondOrderInfomationByKcDTO>();

            Mapper.CreateMap<RespondOrderInfomationByKcDTO, RespondOrderInfomationByKcDTOViewModel>();

            //KcCOrderInfoDTO 
            Mapper.CreateMap<KcCOrderInfoDTOViewModel, KcCOrderInfoDTO>();

            Mapper.CreateMap<KcCOrderInfoDTO, KcCOrderInfoDTOViewModel>();

            //KcCGoodDTO 
            Mapper.CreateMap<KcCGoodDTOViewModel, KcCGoodDTO>();

            Mapper.CreateMap<KcCGoodDTO, KcCGoodDTOViewModel>();

            //HallCOrderInfoDTO 基本信息
            Mapper.CreateMap<HallCOrderInfoDTOViewModel, HallCOrderInfoDTO>();

            Mapper.CreateMap<HallCOrderInfoDTO, HallCOrderInfoDTOViewModel>();

            //HallPayInfoDTO 付款信息
            Mapper.CreateMap<HallPayInfoDTOViewModel, HallPayInfoDTO>();

            // When a member has the same name on both sides but a different type, AutoMapper
            // converts it when Map runs. For example, an int 12 becomes the string "12", and "12"
            // becomes the int 12 on the way back. A string such as "12a" cannot be converted and
            // makes that Map call throw AutoMapperMappingException; registering the pair here
            // reveals nothing of it.
            Mapper.CreateMap<HallPayInfoDTO, HallPayInfoDTOViewModel>();

            //HallDisCountInfoDTO 优惠信息
            Mapper.CreateMap<HallDisCountInfoDTOViewModel, HallDisCountInfoDTO>();

            Mapper.CreateMap<HallDisCountInfoDTO, HallDisCountInfoDTOViewModel>();

            //HallCancelInfoDTO 取消点单信息
            Mapper.CreateMap<HallCancelInfoDTOViewModel, HallCancelInfoDTO>();

            Mapper.CreateMap<HallCancelInfoDTO, HallCancelInfoDTOViewModel>();

            //HallCOrderGoodsDTO 点单信息
            Mapper.CreateMap<HallCOrderGoodsDTOViewModel, HallCOrderGoodsDTO>();

            Mapper.CreateMap<HallCOrderGoodsDTO, HallCOrderGoodsDTOViewModel>();

            //HallCOrderGoodItemsDTO 单品信息
            Mapper.CreateMap<HallCOrderGoodItemsDTOViewModel, HallCOrderGoodItemsDTO>();

            Mapper.CreateMap<HallCOrderGoodItemsDTO, HallCOrderGoodItemsDTOViewModel>();

            //HallCGoodDTO C端菜品信息
            Mapper.CreateMap<HallCGoodDTOViewModel, HallCGoodDTO>();

            Mapper.CreateMap<HallCGoodDTO, HallCGoodDTOViewModel>();

            //HallCGoodEmployeeDTO 服务员信息
            Mapper.CreateMap<HallCGoodEmployeeDTOViewModel, HallCGoodEmployeeDTO>();

            // The Hall-prefixed pairs from HallCOrderInfoDTO to this one are registered
            // independently. If one of these classes holds another as a member, the inner pair is
            // what converts that member, so all of them must stay registered for the outer
            // conversion to succeed.
            Mapper.CreateMap<HallCGoodEmployeeDTO, HallCGoodEmployeeDTOViewModel>();

      

            Mapper.CreateMap<RespondOrderInfoCancelReasonDTOViewModel, RespondOrderInfoCancelReasonDTO>();

            // RespondOrderInfoCancelReasonDTO is a different class from
            // RespondHallOrderInfoCancelReasonDTO, which is registered further down. Each needs
            // its own pair in both directions, because a map for one is not used for the other.
            Mapper.CreateMap<RespondOrderInfoCancelReasonDTO, RespondOrderInfoCancelReasonDTOViewModel>();


            //RespondBackSettleAccountsDTO 反结算
            Mapper.CreateMap<RespondBackSettleAccountsDTOViewModel, RespondBackSettleAccountsDTO>();

            Mapper.CreateMap<RespondBackSettleAccountsDTO, RespondBackSettleAccountsDTOViewModel>();

            //结算指定订单
            Mapper.CreateMap<RespondRunUpAnAccountOrderDTOViewModel, RespondRunUpAnAccountOrderDTO>();

            Mapper.CreateMap<RespondRunUpAnAccountOrderDTO, RespondRunUpAnAccountOrderDTOViewModel>();

            Mapper.CreateMap<RespondRunUpAnAccountOrderStatusArrayDTOViewModel, RespondRunUpAnAccountOrderStatusArrayDTO>();

            // Collections of registered types are mapped element by element through the element's
            // own pair. For example, if a status-array DTO holds a list of 3
            // RespondRunUpAnAccountOrderArrayItemDTO objects, mapping it yields a new destination
            // list of 3 ViewModels, each built by the array-item pair below.
            Mapper.CreateMap<RespondRunUpAnAccountOrderStatusArrayDTO, RespondRunUpAnAccountOrderStatusArrayDTOViewModel>();

            Mapper.CreateMap<RespondRunUpAnAccountOrderArrayItemDTOViewModel, RespondRunUpAnAccountOrderArrayItemDTO>();

            Mapper.CreateMap<RespondRunUpAnAccountOrderArrayItemDTO, RespondRunUpAnAccountOrderArrayItemDTOViewModel>();

            Mapper.CreateMap<RespondRunUpAnAccountOrderInfoDTOViewModel, RespondRunUpAnAccountOrderInfoDTO>();

            Mapper.CreateMap<RespondRunUpAnAccountOrderInfoDTO, RespondRunUpAnAccountOrderInfoDTOViewModel>();

            Mapper.CreateMap<RespondRunUpAnAccountOrderInfoCOrderGoodsDTOViewModel, RespondRunUpAnAccountOrderInfoCOrderGoodsDTO>();

            Mapper.CreateMap<RespondRunUpAnAccountOrderInfoCOrderGoodsDTO, RespondRunUpAnAccountOrderInfoCOrderGoodsDTOViewModel>();

            Mapper.CreateMap<RespondRunUpAnAccountOrderInfoCGoodsCategoryDTOViewModel, RespondRunUpAnAccountOrderInfoCGoodsCategoryDTO>();

            Mapper.CreateMap<RespondRunUpAnAccountOrderInfoCGoodsCategoryDTO, RespondRunUpAnAccountOrderInfoCGoodsCategoryDTOViewModel>();

            Mapper.CreateMap<RespondRunUpAnAccountOrderInfoCOrderDebtDTOViewModel, RespondRunUpAnAccountOrderInfoCOrderDebtDTO>();

            Mapper.CreateMap<RespondRunUpAnAccountOrderInfoCOrderDebtDTO, RespondRunUpAnAccountOrderInfoCOrderDebtDTOViewModel>();

            Mapper.CreateMap<RespondRunUpAnAccountOrderInfoFromHallDTOViewModel, RespondRunUpAnAccountOrderInfoFromHallDTO>();

            // The RunUpAnAccount pairs are registered one class at a time. A response whose
            // members are info, goods, category, debt or hall-info objects converts each of those
            // parts only through the matching pair in this group. Dropping any pair from the group
            // affects every object that contains that class.
            Mapper.CreateMap<RespondRunUpAnAccountOrderInfoFromHallDTO, RespondRunUpAnAccountOrderInfoFromHallDTOViewModel>();

            //MemberInfoDTO 会员信息
            Mapper.CreateMap<RespondMemberInfoDTOViewModel, RespondMemberInfoDTO>();

            Mapper.CreateMap<RespondMemberInfoDTO, RespondMemberInfoDTOViewModel>();

            //会员信息，此类针对Respond基类，避免嵌套类循环
            Mapper.CreateMap<MemberInfoDTOViewModel, MemberInfoDTO>();

            Mapper.CreateMap<MemberInfoDTO, MemberInfoDTOViewModel>();

            //RespondPrintSettingsDTO  打印设置功能使用DTO-->获取打印设置DTO
            Mapper.CreateMap<RespondPrintSettingsDTOViewModel, RespondPrintSettingsDTO>();

            // Mapper.Map without a destination argument creates the destination with its
            // parameterless constructor. Each class registered here therefore needs one, since
            // none of these CreateMap calls configures another way of constructing the object.
            Mapper.CreateMap<RespondPrintSettingsDTO, RespondPrintSettingsDTOViewModel>();

            //RespondPrintSettingsPrintCutTypeDTO 切单类型
            Mapper.CreateMap<RespondPrintSettingsPrintCutTypeDTOViewModel, RespondPrintSettingsPrintCutTypeDTO>();

            Mapper.CreateMap<RespondPrintSettingsPrintCutTypeDTO, RespondPrintSettingsPrintCutTypeDTOViewModel>();

            //RespondPrintSettingsPrintRangeDTO 切单范围
            Mapper.CreateMap<RespondPrintSettingsPrintRangeDTOViewModel, RespondPrintSettingsPrintRangeDTO>();

            Mapper.CreateMap<RespondPrintSettingsPrintRangeDTO, RespondPrintSettingsPrintRangeDTOViewModel>();

            //RespondPrintSettingsPrintAreaDTO 区域
            Mapper.CreateMap<RespondPrintSettingsPrintAreaDTOViewModel, RespondPrintSettingsPrintAreaDTO>();

            Mapper.CreateMap<RespondPrintSettingsPrintAreaDTO, RespondPrintSettingsPrintAreaDTOViewModel>();

            //RespondPrintSettingsPrintGoodsTypeDTO 商品类型
            Mapper.CreateMap<RespondPrintSettingsPrintGoodsTypeDTOViewModel, RespondPrintSettingsPrintGoodsTypeDTO>();

            Mapper.CreateMap<RespondPrintSettingsPrintGoodsTypeDTO, RespondPrintSettingsPrintGoodsTypeDTOViewModel>();

            //RespondPrintSettingsCataDTO 品类
            Mapper.CreateMap<RespondPrintSettingsCataDTOViewModel, RespondPrintSettingsCataDTO>();

            Mapper.CreateMap<RespondPrintSettingsCataDTO, RespondPrintSettingsCataDTOViewModel>();

            //RespondPrintSettingsGoodDTO 商品
            Mapper.CreateMap<RespondPrintSettingsGoodDTOViewModel, RespondPrintSettingsGoodDTO>();

            Mapper.CreateMap<RespondPrintSettingsGoodDTO, RespondPrintSettingsGoodDTOViewModel>();

            //RespondPrintSettingsCGoodsCategoryDTO 商品类别
            Mapper.CreateMap<RespondPrintSettingsCGoodsCategoryDTOViewModel, RespondPrintSettingsCGoodsCategoryDTO>();

            Mapper.CreateMap<RespondPrintSettingsCGoodsCategoryDTO, RespondPrintSettingsCGoodsCategoryDTOViewModel>();

            //RespondPrintSettingsCGoodDTO 商品单品
            Mapper.CreateMap<RespondPrintSettingsCGoodDTOViewModel, RespondPrintSettingsCGoodDTO>();

            Mapper.CreateMap<RespondPrintSettingsCGoodDTO, RespondPrintSettingsCGoodDTOViewModel>();

            //打印设置树状节点DTO
            Mapper.CreateMap<PrintSettingsTreeViewNodeDTOViewModel, PrintSettingsTreeViewNodeDTO>();

            // If PrintSettingsTreeViewNodeDTO holds child nodes of its own type, this one pair
            // converts every child level as well, recursing as deep as the tree goes. No separate
            // registration per depth is needed, and the reverse line above handles the way back.
            Mapper.CreateMap<PrintSettingsTreeViewNodeDTO, PrintSettingsTreeViewNodeDTOViewModel>();

            //打印机设置打印设置DTO（安卓）
            Mapper.CreateMap<RespondPrintSettingsForTemplateDTOViewModel, RespondPrintSettingsForTemplateDTO>();

            Mapper.CreateMap<RespondPrintSettingsForTemplateDTO, RespondPrintSettingsForTemplateDTOViewModel>();

            //打印机设置打印设置DTO（大厅端）
            Mapper.CreateMap<RespondPrintSettingsForTheStageDTOViewModel, RespondPrintSettingsForTheStageDTO>();

            Mapper.CreateMap<RespondPrintSettingsForTheStageDTO, RespondPrintSettingsForTheStageDTOViewModel>();

            //纸张宽度
            Mapper.CreateMap<RespondPrintSettingsForTheStagePaperWidthDTOViewModel, RespondPrintSettingsForTheStagePaperWidthDTO>();

            Mapper.CreateMap<RespondPrintSettingsForTheStagePaperWidthDTO, RespondPrintSettingsForTheStagePaperWidthDTOViewModel>();

            //获取打印范围
            Mapper.CreateMap<RespondPrintSettingsForTheStageRangeDTOViewModel, RespondPrintSettingsForTheStageRangeDTO>();

            Mapper.CreateMap<RespondPrintSettingsForTheStageRangeDTO, RespondPrintSettingsForTheStageRangeDTOViewModel>();

            //修改厨房打印机设置
            Mapper.CreateMap<RespondPrintSettingsForModifyCookroomPrintInfoDTOViewModel, RespondPrintSettingsForModifyCookroomPrintInfoDTO>();

            // The Map overload that takes an existing destination object fills that object instead
            // of creating one. Members matched through this pair are overwritten, and unmatched
            // members keep their current values.
            Mapper.CreateMap<RespondPrintSettingsForModifyCookroomPrintInfoDTO, RespondPrintSettingsForModifyCookroomPrintInfoDTOViewModel>();

            //打印预览
            Mapper.CreateMap<RespondPrintPreviewTemplateDTOViewModel, RespondPrintPreviewTemplateDTO>();

            Mapper.CreateMap<RespondPrintPreviewTemplateDTO, RespondPrintPreviewTemplateDTOViewModel>();

            Mapper.CreateMap<TakeoutSettingsDTOViewModel, TakeoutSettingsDTO>();

            Mapper.CreateMap<TakeoutSettingsDTO, TakeoutSettingsDTOViewModel>();

            Mapper.CreateMap<RespondSendCouponDTOViewModel, RespondSendCouponDTO>();

            Mapper.CreateMap<RespondSendCouponDTO, RespondSendCouponDTOViewModel>();

            Mapper.CreateMap<RespondSendCouponElementDTOViewModel, RespondSendCouponElementDTO>();

            Mapper.CreateMap<RespondSendCouponElementDTO, RespondSendCouponElementDTOViewModel>();

            Mapper.CreateMap<RespondSendCouponLogsDTOViewModel, RespondSendCouponLogsDTO>();

            Mapper.CreateMap<RespondSendCouponLogsDTO, RespondSendCouponLogsDTOViewModel>();

            Mapper.CreateMap<RespondSendCouponLogsItemDTOViewModel, RespondSendCouponLogsItemDTO>();

            Mapper.CreateMap<RespondSendCouponLogsItemDTO, RespondSendCouponLogsItemDTOViewModel>();

            Mapper.CreateMap<RespondSendCouponLogsCVoucherDTOViewModel, RespondSendCouponLogsCVoucherDTO>();

            Mapper.CreateMap<RespondSendCouponLogsCVoucherDTO, RespondSendCouponLogsCVoucherDTOViewModel>();

            Mapper.CreateMap<RespondSendCouponLogsCVoucherOrderDTOViewModel, RespondSendCouponLogsCVoucherOrderDTO>();

            // Public fields are matched the same way as properties. A class that exposes data as
            // fields therefore maps onto members of the same name on the other side, and back
            // through the reverse pair.
            Mapper.CreateMap<RespondSendCouponLogsCVoucherOrderDTO, RespondSendCouponLogsCVoucherOrderDTOViewModel>();

            Mapper.CreateMap<RequestSendCouponLogsDTOViewModel, RequestSendCouponLogsDTO>();

            Mapper.CreateMap<RequestSendCouponLogsDTO, RequestSendCouponLogsDTOViewModel>();

            Mapper.CreateMap<RespondCancelAfterVerificationLogsDTOViewModel, RespondCancelAfterVerificationLogsDTO>();

            Mapper.CreateMap<RespondCancelAfterVerificationLogsDTO, RespondCancelAfterVerificationLogsDTOViewModel>();

            Mapper.CreateMap<RespondCancelAfterVerificationLogsItemDTOViewModel, RespondCancelAfterVerificationLogsItemDTO>();

            Mapper.CreateMap<RespondCancelAfterVerificationLogsItemDTO, RespondCancelAfterVerificationLogsItemDTOViewModel>();

            Mapper.CreateMap<RespondCancelAfterVerificationLogsCVoucherDTOViewModel, RespondCancelAfterVerificationLogsCVoucherDTO>();

            Mapper.CreateMap<RespondCancelAfterVerificationLogsCVoucherDTO, RespondCancelAfterVerificationLogsCVoucherDTOViewModel>();

            Mapper.CreateMap<RespondCancelAfterVerificationLogsCVoucherOrderDTOViewModel, RespondCancelAfterVerificationLogsCVoucherOrderDTO>();

            Mapper.CreateMap<RespondCancelAfterVerificationLogsCVoucherOrderDTO, RespondCancelAfterVerificationLogsCVoucherOrderDTOViewModel>();

            Mapper.CreateMap<RespondCancelAfterVerificationLogsCVoucherOrderConsumeDTOViewModel, RespondCancelAfterVerificationLogsCVoucherOrderConsumeDTO>();

            Mapper.CreateMap<RespondCancelAfterVerificationLogsCVoucherOrderConsumeDTO, RespondCancelAfterVerificationLogsCVoucherOrderConsumeDTOViewModel>();

            Mapper.CreateMap<RequestCancelAfterVerificationLogsDTOViewModel, RequestCancelAfterVerificationLogsDTO>();

            // When the two classes of a pair drift apart, the map keeps working silently for the
            // members that still match. CreateMap raises nothing when a renamed member loses its
            // counterpart. After renaming a member of a request DTO, check that its ViewModel
            // still carries the same name in both directions.
            Mapper.CreateMap<RequestCancelAfterVerificationLogsDTO, RequestCancelAfterVerificationLogsDTOViewModel>();

            Mapper.CreateMap<RespondFunctionSettingsDTOViewModel, RespondFunctionSettingsDTO>();

            Mapper.CreateMap<RespondFunctionSettingsDTO, RespondFunctionSettingsDTOViewModel>();

            Mapper.CreateMap<RespondFunctionSettingsArrayDTOViewModel, RespondFunctionSettingsArrayDTO>();

            Mapper.CreateMap<RespondFunctionSettingsArrayDTO, RespondFunctionSettingsArrayDTOViewModel>();

            Mapper.CreateMap<OtherSettinsUIDTOViewModel, OtherSettinsUIDTO>();

            Mapper.CreateMap<OtherSettinsUIDTO, OtherSettinsUIDTOViewModel>();

            Mapper.CreateMap<RespondDCBSettingsDTOViewModel, RespondDCBSettingsDTO>();

            Mapper.CreateMap<RespondDCBSettingsDTO, RespondDCBSettingsDTOViewModel>();

            Mapper.CreateMap<RespondWechatMessageDTOViewModel, RespondWechatMessageDTO>();

            Mapper.CreateMap<RespondWechatMessageDTO, RespondWechatMessageDTOViewModel>();

            Mapper.CreateMap<RespondWechatMessageArrayDTOViewModel, RespondWechatMessageArrayDTO>();

            // Array and list members convert into each other when their element types have a pair
            // here. If RespondWechatMessageArrayDTO held an array of 2 message DTOs and its
            // ViewModel a List, mapping would produce a list of 2 ViewModels. The reverse pair
            // would turn that list back into an array of 2.
            Mapper.CreateMap<RespondWechatMessageArrayDTO, RespondWechatMessageArrayDTOViewModel>();

            Mapper.CreateMap<RespondCallMessageDTOViewModel, RespondCallMessageDTO>();

            Mapper.CreateMap<RespondCallMessageDTO, RespondCallMessageDTOViewModel>();

            Mapper.CreateMap<RespondCallMessageArrayDTOViewModel, RespondCallMessageArrayDTO>();

            Mapper.CreateMap<RespondCallMessageArrayDTO, RespondCallMessageArrayDTOViewModel>();

            Mapper.CreateMap<RespondIncomingTelegramCenterDTOViewModel, RespondIncomingTelegramCenterDTO>();

            Mapper.CreateMap<RespondIncomingTelegramCenterDTO, RespondIncomingTelegramCenterDTOViewModel>();

            Mapper.CreateMap<RespondIncomingTelegramCenterArrayDTOViewModel, RespondIncomingTelegramCenterArrayDTO>();

            Mapper.CreateMap<RespondIncomingTelegramCenterArrayDTO, RespondIncomingTelegramCenterArrayDTOViewModel>();

            Mapper.CreateMap<RespondSoundSettingsDTOViewModel, RespondSoundSettingsDTO>();

            Mapper.CreateMap<RespondSoundSettingsDTO, RespondSoundSettingsDTOViewModel>();

            Mapper.CreateMap<RespondSoundSettingsElementDTOViewModel, RespondSoundSettingsElementDTO>();

            // Enum members convert by name when the other side is a string. For example, an enum
            // value Open becomes "Open", and "Open" parses back into the enum on the reverse pair.
            // A string that is not a name in that enum makes Map throw.
            Mapper.CreateMap<RespondSoundSettingsElementDTO, RespondSoundSettingsElementDTOViewModel>();

            //获取打印机
            Mapper.CreateMap<RespondPrintSettingsArrayDTOViewModel, RespondPrintSettingsArrayDTO>();

            Mapper.CreateMap<RespondPrintSettingsArrayDTO, RespondPrintSettingsArrayDTOViewModel>();

            Mapper.CreateMap<RespondPrintSettingsArrayArrayDTOViewModel, RespondPrintSettingsArrayArrayDTO>();

            Mapper.CreateMap<RespondPrintSettingsArrayArrayDTO, RespondPrintSettingsArrayArrayDTOViewModel>();

            Mapper.CreateMap<RespondPrintSettingsArrayCPrinterDTOViewModel, RespondPrintSettingsArrayCPrinterDTO>();

            Mapper.CreateMap<RespondPrintSettingsArrayCPrinterDTO, RespondPrintSettingsArrayCPrinterDTOViewModel>();

            //RespondPrintSettingsArrayCPrinterCPrinterSettingDTO
            Mapper.CreateMap<RespondPrintSettingsArrayCPrinterCPrinterSettingDTOViewModel, RespondPrintSettingsArrayCPrinterCPrinterSettingDTO>();

            // Registering a pair makes AutoMapper inspect the members of both classes. Every pair
            // here is registered during the single run of this constructor, so the first access to
            // this class pays that cost for all of them at once.
            Mapper.CreateMap<RespondPrintSettingsArrayCPrinterCPrinterSettingDTO, RespondPrintSettingsArrayCPrinterCPrinterSettingDTOViewModel>();

            //厨打设置DTO（共），仅供web端自动获取设置调用？？
            Mapper.CreateMap<RespondPrintSettingsForModifyCookroomPrintDTOViewModel, RespondPrintSettingsForModifyCookroomPrintDTO>();

            Mapper.CreateMap<RespondPrintSettingsForModifyCookroomPrintDTO, RespondPrintSettingsForModifyCookroomPrintDTOViewModel>();

            Mapper.CreateMap<RespondPrintSettingsForModifyCookroomPrintCateDTOViewModel, RespondPrintSettingsForModifyCookroomPrintCateDTO>();

            Mapper.CreateMap<RespondPrintSettingsForModifyCookroomPrintCateDTO, RespondPrintSettingsForModifyCookroomPrintCateDTOViewModel>();

            Mapper.CreateMap<RespondPrintSettingsForModifyCookroomPrintGoodsDTOViewModel, RespondPrintSettingsForModifyCookroomPrintGoodsDTO>();

            Mapper.CreateMap<RespondPrintSettingsForModifyCookroomPrintGoodsDTO, RespondPrintSettingsForModifyCookroomPrintGoodsDTOViewModel>();

            //本地打印DTO
            Mapper.CreateMap<LocalPrintElementDTOViewModel, LocalPrintElementDTO>();

            Mapper.CreateMap<LocalPrintElementDTO, LocalPrintElementDTOViewModel>();

            Mapper.CreateMap<SettingsCommDTOViewModel, SettingsCommDTO>();

            // Besides properties, AutoMapper reads parameterless source methods whose names start
            // with Get. For example, a method GetTotal() can fill a destination property Total.
            // The reverse map has no method to write into, so such a value does not come back the
            // other way.
            Mapper.CreateMap<SettingsCommDTO, SettingsCommDTOViewModel>();

            Mapper.CreateMap<RespondHandOverOutLineDTOViewModel, RespondHandOverOutLineDTO>();

            Mapper.CreateMap<RespondHandOverOutLineDTO, RespondHandOverOutLineDTOViewModel>();

            Mapper.CreateMap<HandOverBodyDTOViewModel, HandOverBodyDTO>();

            Mapper.CreateMap<HandOverBodyDTO, HandOverBodyDTOViewModel>();

            Mapper.CreateMap<HandOverSurveyDTOViewModel, HandOverSurveyDTO>();

            Mapper.CreateMap<HandOverSurveyDTO, HandOverSurveyDTOViewModel>();

            Mapper.CreateMap<HandOverItemDTOViewModel, HandOverItemDTO>();

            Mapper.CreateMap<HandOverItemDTO, HandOverItemDTOViewModel>();

            Mapper.CreateMap<NewRespondDTOViewModel, NewRespondDTO>();

            Mapper.CreateMap<NewRespondDTO, NewRespondDTOViewModel>();

            Mapper.CreateMap<RespondHandOverElementDTOViewModel, RespondHandOverElementDTO>();

            Mapper.CreateMap<RespondHandOverElementDTO, RespondHandOverElementDTOViewModel>();

            Mapper.CreateMap<RespondCustomElementDTOViewModel, RespondCustomElementDTO>();

            Mapper.CreateMap<RespondCustomElementDTO, RespondCustomElementDTOViewModel>();

            Mapper.CreateMap<RequestHandOverOutLineDTOViewModel, RequestHandOverOutLineDTO>();

            Mapper.CreateMap<RequestHandOverOutLineDTO, RequestHandOverOutLineDTOViewModel>();

            Mapper.CreateMap<RequestHandOverPreparePrintDTOViewModel, RequestHandOverPreparePrintDTO>();

            // When a member name matches but the types cannot be converted, the failure appears
            // only when Map runs, as an AutoMapperMappingException for that member. An example is
            // a class on one side and an int on the other, with no pair between them.
            Mapper.CreateMap<RequestHandOverPreparePrintDTO, RequestHandOverPreparePrintDTOViewModel>();


            //交接班及汇总方式统计一般信息DTO
            Mapper.CreateMap<RespondHandOverLogsInformationConfluenceDTOViewModel, RespondHandOverLogsInformationConfluenceDTO>();

            Mapper.CreateMap<RespondHandOverLogsInformationConfluenceDTO, RespondHandOverLogsInformationConfluenceDTOViewModel>();


            //交接班及汇总方式统计信息DTO
            Mapper.CreateMap<RespondUIHandOverLogsInformationDTOViewModel, RespondUIHandOverLogsInformationDTO>();

            Mapper.CreateMap<RespondUIHandOverLogsInformationDTO, RespondUIHandOverLogsInformationDTOViewModel>();


            //交接班及汇总方式统计的多个数据信息DTO
            Mapper.CreateMap<RespondHandOverLogsInformationConfluenceItemsDTOViewModel, RespondHandOverLogsInformationConfluenceItemsDTO>();

            Mapper.CreateMap<RespondHandOverLogsInformationConfluenceItemsDTO, RespondHandOverLogsInformationConfluenceItemsDTOViewModel>();

            
            Mapper.CreateMap<RespondUIHandOverLogsInformationTempDTOViewModel, RespondUIHandOverLogsInformationTempDTO>();

            Mapper.CreateMap<RespondUIHandOverLogsInformationTempDTO, RespondUIHandOverLogsInformationTempDTOViewModel>();

            Mapper.CreateMap<RequestHandOverLogsInformationPrintDTOViewModel, RequestHandOverLogsInformationPrintDTO>();

            Mapper.CreateMap<RequestHandOverLogsInformationPrintDTO, RequestHandOverLogsInformationPrintDTOViewModel>();
            
            //交接班仅打印信息
            Mapper.CreateMap<RespondHandOverPrintDTOViewModel, RespondHandOverPrintDTO>();

            Mapper.CreateMap<RespondHandOverPrintDTO, RespondHandOverPrintDTOViewModel>();

            Mapper.CreateMap<RespondHandOverInfoForUIDTOViewModel, RespondHandOverInfoForUIDTO>();

            // The hand-over UI, today-statistics and hand-over log classes that follow are each
            // registered as their own pair. Mapping a statistics response whose body, survey and
            // item members are separate classes needs the body, survey and item pairs as well as
            // the outer one.
            Mapper.CreateMap<RespondHandOverInfoForUIDTO, RespondHandOverInfoForUIDTOViewModel>();

            Mapper.CreateMap<RespondHandOverTodayStatisticsInfoForUIDTOViewModel, RespondHandOverTodayStatisticsInfoForUIDTO>();

            Mapper.CreateMap<RespondHandOverTodayStatisticsInfoForUIDTO, RespondHandOverTodayStatisticsInfoForUIDTOViewModel>();


            Mapper.CreateMap<RespondHandOverTodayStatisticsInitDTOViewModel, RespondHandOverTodayStatisticsInitDTO>();

            Mapper.CreateMap<RespondHandOverTodayStatisticsInitDTO, RespondHandOverTodayStatisticsInitDTOViewModel>();


            Mapper.CreateMap<RespondHandOverTodayStatisticsInitBodyDTOViewModel, RespondHandOverTodayStatisticsInitBodyDTO>();

            Mapper.CreateMap<RespondHandOverTodayStatisticsInitBodyDTO, RespondHandOverTodayStatisticsInitBodyDTOViewModel>();

            Mapper.CreateMap<RespondHandOverTodayStatisticsInitSurveyDTOViewModel, RespondHandOverTodayStatisticsInitSurveyDTO>();

            Mapper.CreateMap<RespondHandOverTodayStatisticsInitSurveyDTO, RespondHandOverTodayStatisticsInitSurveyDTOViewModel>();


            Mapper.CreateMap<RespondHandOverTodayStatisticsInitBodyItemDTOViewModel, RespondHandOverTodayStatisticsInitBodyItemDTO>();

            Mapper.CreateMap<RespondHandOverTodayStatisticsInitBodyItemDTO, RespondHandOverTodayStatisticsInitBodyItemDTOViewModel>();


            Mapper.CreateMap<RequestHandOverTodayStatisticsPrintDTOViewModel, RequestHandOverTodayStatisticsPrintDTO>();

            Mapper.CreateMap<RequestHandOverTodayStatisticsPrintDTO, RequestHandOverTodayStatisticsPrintDTOViewModel>();

            Mapper.CreateMap<RespondHandOverLogsDTOViewModel, RespondHandOverLogsDTO>();

            Mapper.CreateMap<RespondHandOverLogsDTO, RespondHandOverLogsDTOViewModel>();


            Mapper.CreateMap<RespondHandOverLogsArrayDTOViewModel, RespondHandOverLogsArrayDTO>();

            Mapper.CreateMap<RespondHandOverLogsArrayDTO, RespondHandOverLogsArrayDTOViewModel>();


            Mapper.CreateMap<RespondHandOverLogsBalanceDTOViewModel, RespondHandOverLogsBalanceDTO>();

            Mapper.CreateMap<RespondHandOverLogsBalanceDTO, RespondHandOverLogsBalanceDTOViewModel>();

            Mapper.CreateMap<RespondHandOverLogsDownCashDTOViewModel, RespondHandOverLogsDownCashDTO>();

            Mapper.CreateMap<RespondHandOverLogsDownCashDTO, RespondHandOverLogsDownCashDTOViewModel>();

            Mapper.CreateMap<RespondHandOverLogsUpCashDTOViewModel, RespondHandOverLogsUpCashDTO>();

            Mapper.CreateMap<RespondHandOverLogsUpCashDTO, RespondHandOverLogsUpCashDTOViewModel>();

            Mapper.CreateMap<PredetermineInfoUIDTOViewModel, PredetermineInfoUIDTO>();

            Mapper.CreateMap<PredetermineInfoUIDTO, PredetermineInfoUIDTOViewModel>();

            Mapper.CreateMap<RespondReserveOrderInfoDTOViewModel, RespondReserveOrderInfoDTO>();

            Mapper.CreateMap<RespondReserveOrderInfoDTO, RespondReserveOrderInfoDTOViewModel>();

            Mapper.CreateMap<RespondReserveOrderInfoCReservationDTOViewModel, RespondReserveOrderInfoCReservationDTO>();

            Mapper.CreateMap<RespondReserveOrderInfoCReservationDTO, RespondReserveOrderInfoCReservationDTOViewModel>();

            Mapper.CreateMap<RespondReserveOrderInfoCReserveProductsDTOViewModel, RespondReserveOrderInfoCReserveProductsDTO>();

            Mapper.CreateMap<RespondReserveOrderInfoCReserveProductsDTO, RespondReserveOrderInfoCReserveProductsDTOViewModel>();

            Mapper.CreateMap<RespondReserveOrderInfoCReserveProductDTOViewModel, RespondReserveOrderInfoCReserveProductDTO>();

            // RespondReserveOrderInfoCReserveProductsDTO and
            // RespondReserveOrderInfoCReserveProductDTO differ by one letter but are separate
            // classes with separate pairs. Which map is used depends only on the types in the Map
            // call.
            Mapper.CreateMap<RespondReserveOrderInfoCReserveProductDTO, RespondReserveOrderInfoCReserveProductDTOViewModel>();

            Mapper.CreateMap<RespondReserveOrderInfoCGoodDTOViewModel, RespondReserveOrderInfoCGoodDTO>();

            Mapper.CreateMap<RespondReserveOrderInfoCGoodDTO, RespondReserveOrderInfoCGoodDTOViewModel>();

            Mapper.CreateMap<RespondReserveOrderInfoCGoodsKindDTOViewModel, RespondReserveOrderInfoCGoodsKindDTO>();

            Mapper.CreateMap<RespondReserveOrderInfoCGoodsKindDTO, RespondReserveOrderInfoCGoodsKindDTOViewModel>();

            Mapper.CreateMap<RespondCancelReservationOperationGetNearnestDTOViewModel, RespondCancelReservationOperationGetNearnestDTO>();

            Mapper.CreateMap<RespondCancelReservationOperationGetNearnestDTO, RespondCancelReservationOperationGetNearnestDTOViewModel>();

            Mapper.CreateMap<RespondCancelReservationOperationGetNearnestArrayDTOViewModel, RespondCancelReservationOperationGetNearnestArrayDTO>();

            Mapper.CreateMap<RespondCancelReservationOperationGetNearnestArrayDTO, RespondCancelReservationOperationGetNearnestArrayDTOViewModel>();

            Mapper.CreateMap<RespondCancelReservationOperationHasEarnestDTOViewModel, RespondCancelReservationOperationHasEarnestDTO>();

            Mapper.CreateMap<RespondCancelReservationOperationHasEarnestDTO, RespondCancelReservationOperationHasEarnestDTOViewModel>();

            Mapper.CreateMap<RespondCancelReservationOperationHasEarnestMemberInfoDTOViewModel, RespondCancelReservationOperationHasEarnestMemberInfoDTO>();

            Mapper.CreateMap<RespondCancelReservationOperationHasEarnestMemberInfoDTO, RespondCancelReservationOperationHasEarnestMemberInfoDTOViewModel>();

            Mapper.CreateMap<RequestPagingDTOViewModel, RequestPagingDTO>();

            Mapper.CreateMap<RequestPagingDTO, RequestPagingDTOViewModel>();

            Mapper.CreateMap<CombineSeatDTOViewModel, CombineSeatDTO>();

            Mapper.CreateMap<CombineSeatDTO, CombineSeatDTOViewModel>();

            Mapper.CreateMap<RequestCombineDeskDTOViewModel, RequestCombineDeskDTO>();

            Mapper.CreateMap<RequestCombineDeskDTO, RequestCombineDeskDTOViewModel>();

            Mapper.CreateMap<RequestCancelCombineDeskDTOViewModel, RequestCancelCombineDeskDTO>();

            Mapper.CreateMap<RequestCancelCombineDeskDTO, RequestCancelCombineDeskDTOViewModel>();

            Mapper.CreateMap<RequestCombineDeskInitSeatDTOViewModel, RequestCombineDeskInitSeatDTO>();

            Mapper.CreateMap<RequestCombineDeskInitSeatDTO, RequestCombineDeskInitSeatDTOViewModel>();

            Mapper.CreateMap<RespondCombineDeskInitSeatDTOViewModel, RespondCombineDeskInitSeatDTO>();

            // Mapper.Map<TDestination>(object) looks the pair up by the runtime type of the source
            // object. Mapper.Map<TSource, TDestination> uses the type arguments given instead.
            // Either way, the direction must match one of the two lines registered for these
            // classes.
            Mapper.CreateMap<RespondCombineDeskInitSeatDTO, RespondCombineDeskInitSeatDTOViewModel>();

            Mapper.CreateMap<CSeatUserDTOViewModel, CSeatUserDTO>();

            Mapper.CreateMap<CSeatUserDTO, CSeatUserDTOViewModel>();

            Mapper.CreateMap<CReservationByRespondPredetermineDTOViewModel, CReservationByRespondPredetermineDTO>();

            Mapper.CreateMap<CReservationByRespondPredetermineDTO, CReservationByRespondPredetermineDTOViewModel>();

            Mapper.CreateMap<CSeatByRespondPredetermineDTOViewModel, CSeatByRespondPredetermineDTO>();

            Mapper.CreateMap<CSeatByRespondPredetermineDTO, CSeatByRespondPredetermineDTOViewModel>();

            Mapper.CreateMap<OrderByRespondPredetermineDTOViewModel, OrderByRespondPredetermineDTO>();

            Mapper.CreateMap<OrderByRespondPredetermineDTO, OrderByRespondPredetermineDTOViewModel>();

            Mapper.CreateMap<RespondRegisterDTOViewModel, RespondRegisterDTO>();

            Mapper.CreateMap<RespondRegisterDTO, RespondRegisterDTOViewModel>();

            Mapper.CreateMap<RequestPredetermineDTOViewModel, RequestPredetermineDTO>();

            Mapper.CreateMap<RequestPredetermineDTO, RequestPredetermineDTOViewModel>();

            Mapper.CreateMap<RespondPredetermineDTOViewModel, RespondPredetermineDTO>();

            Mapper.CreateMap<RespondPredetermineDTO, RespondPredetermineDTOViewModel>();

            Mapper.CreateMap<RespondQueueAreaByArrangingElementDTOViewModel, RespondQueueAreaByArrangingElementDTO>();

            Mapper.CreateMap<RespondQueueAreaByArrangingElementDTO, RespondQueueAreaByArrangingElementDTOViewModel>();

            Mapper.CreateMap<RespondQueueAreaByArrangingDTOViewModel, RespondQueueAreaByArrangingDTO>();

            Mapper.CreateMap<RespondQueueAreaByArrangingDTO, RespondQueueAreaByArrangingDTOViewModel>();

            Mapper.CreateMap<RequestHallSeatDTOViewModel, RequestHallSeatDTO>();

            Mapper.CreateMap<RequestHallSeatDTO, RequestHallSeatDTOViewModel>();

            Mapper.CreateMap<PagingDTOViewModel, PagingDTO>();

            // PagingDTO, RequestPagingDTO and RollBackPagingDTO each have their own pair. An
            // object of one is not converted through another's map, even where their members are
            // the same.
            Mapper.CreateMap<PagingDTO, PagingDTOViewModel>();

            Mapper.CreateMap<RespondPredetermineByStateDTOViewModel, RespondPredetermineByStateDTO>();

            Mapper.CreateMap<RespondPredetermineByStateDTO, RespondPredetermineByStateDTOViewModel>();

            Mapper.CreateMap<RespondGetFoodKindsDTOViewModel, RespondGetFoodKindsDTO>();

            Mapper.CreateMap<RespondGetFoodKindsDTO, RespondGetFoodKindsDTOViewModel>();

            Mapper.CreateMap<FoodCGoodDTOViewModel, FoodCGoodDTO>();

            Mapper.CreateMap<FoodCGoodDTO, FoodCGoodDTOViewModel>();

            Mapper.CreateMap<FoodCGoodsKindDTOViewModel, FoodCGoodsKindDTO>();

            Mapper.CreateMap<FoodCGoodsKindDTO, FoodCGoodsKindDTOViewModel>();

            Mapper.CreateMap<FoodDTOViewModel, FoodDTO>();

            Mapper.CreateMap<FoodDTO, FoodDTOViewModel>();

            Mapper.CreateMap<RespondGetFoodListDTOViewModel, RespondGetFoodListDTO>();

            Mapper.CreateMap<RespondGetFoodListDTO, RespondGetFoodListDTOViewModel>();

            Mapper.CreateMap<KindDTOViewModel, KindDTO>();

            Mapper.CreateMap<KindDTO, KindDTOViewModel>();

            Mapper.CreateMap<CategoryDTOViewModel, CategoryDTO>();

            Mapper.CreateMap<CategoryDTO, CategoryDTOViewModel>();

            Mapper.CreateMap<CGoodDTOViewModel, CGoodDTO>();

            Mapper.CreateMap<CGoodDTO, CGoodDTOViewModel>();

            Mapper.CreateMap<CGoodsKindDTOViewModel, CGoodsKindDTO>();

            Mapper.CreateMap<CGoodsKindDTO, CGoodsKindDTOViewModel>();

            Mapper.CreateMap<COrderGoodDTOViewModel, COrderGoodDTO>();

            // COrderGoodDTO is a different class from COrderGoodsDTO, registered near the top, and
            // from OrderGoodDTO further down. Code converting order goods has to pass the exact
            // types whose pair it needs.
            Mapper.CreateMap<COrderGoodDTO, COrderGoodDTOViewModel>();

            Mapper.CreateMap<RespondGetOrderInfoDTOViewModel, RespondGetOrderInfoDTO>();

            Mapper.CreateMap<RespondGetOrderInfoDTO, RespondGetOrderInfoDTOViewModel>();

            Mapper.CreateMap<SeatInfoDTOViewModel, SeatInfoDTO>();

            Mapper.CreateMap<SeatInfoDTO, SeatInfoDTOViewModel>();

            Mapper.CreateMap<GoodDTOViewModel, GoodDTO>();

            Mapper.CreateMap<GoodDTO, GoodDTOViewModel>();

            Mapper.CreateMap<HistoryGoodDTOViewModel, HistoryGoodDTO>();

            Mapper.CreateMap<HistoryGoodDTO, HistoryGoodDTOViewModel>();

            Mapper.CreateMap<HistoryGoodDetailDTOViewModel, HistoryGoodDetailDTO>();

            Mapper.CreateMap<HistoryGoodDetailDTO, HistoryGoodDetailDTOViewModel>();

            Mapper.CreateMap<HistoryGoodDetailInfoDTOViewModel, HistoryGoodDetailInfoDTO>();

            Mapper.CreateMap<HistoryGoodDetailInfoDTO, HistoryGoodDetailInfoDTOViewModel>();

            Mapper.CreateMap<OrderGoodDetailInfoDTOViewModel, OrderGoodDetailInfoDTO>();

            Mapper.CreateMap<OrderGoodDetailInfoDTO, OrderGoodDetailInfoDTOViewModel>();

            Mapper.CreateMap<HistoryGoodDetailCountDTOViewModel, HistoryGoodDetailCountDTO>();

            Mapper.CreateMap<HistoryGoodDetailCountDTO, HistoryGoodDetailCountDTOViewModel>();

            Mapper.CreateMap<RespondGetHistoryGoodDTOViewModel, RespondGetHistoryGoodDTO>();

            Mapper.CreateMap<RespondGetHistoryGoodDTO, RespondGetHistoryGoodDTOViewModel>();

            Mapper.CreateMap<RequestChangeOrderGoodsDTOViewModel, RequestChangeOrderGoodsDTO>();

            Mapper.CreateMap<RequestChangeOrderGoodsDTO, RequestChangeOrderGoodsDTOViewModel>();

            Mapper.CreateMap<OrderGoodDTOViewModel, OrderGoodDTO>();

            Mapper.CreateMap<OrderGoodDTO, OrderGoodDTOViewModel>();

            Mapper.CreateMap<RespondHallOrderInfoCancelReasonDTOViewModel, RespondHallOrderInfoCancelReasonDTO>();

            Mapper.CreateMap<RespondHallOrderInfoCancelReasonDTO, RespondHallOrderInfoCancelReasonDTOViewModel>();

            Mapper.CreateMap<RespondHallOrderInfoCancelReasonElementDTOViewModel, RespondHallOrderInfoCancelReasonElementDTO>();

            Mapper.CreateMap<RespondHallOrderInfoCancelReasonElementDTO, RespondHallOrderInfoCancelReasonElementDTOViewModel>();

            Mapper.CreateMap<RequestCreateOrderDTOViewModel, RequestCreateOrderDTO>();

            Mapper.CreateMap<RequestCreateOrderDTO, RequestCreateOrderDTOViewModel>();

            Mapper.CreateMap<RequestCheckOutDTOViewModel, RequestCheckOutDTO>();

            Mapper.CreateMap<RequestCheckOutDTO, RequestCheckOutDTOViewModel>();

            Mapper.CreateMap<RespondCheckOutDTOViewModel, RespondCheckOutDTO>();

            Mapper.CreateMap<RespondCheckOutDTO, RespondCheckOutDTOViewModel>();

            Mapper.CreateMap<PreviewDataDTOViewModel, PreviewDataDTO>();

            Mapper.CreateMap<PreviewDataDTO, PreviewDataDTOViewModel>();

            Mapper.CreateMap<RespondCheckOutSubmitDTOViewModel, RespondCheckOutSubmitDTO>();

            Mapper.CreateMap<RespondCheckOutSubmitDTO, RespondCheckOutSubmitDTOViewModel>();

            Mapper.CreateMap<DiscountDTOViewModel, DiscountDTO>();

            Mapper.CreateMap<DiscountDTO, DiscountDTOViewModel>();

            Mapper.CreateMap<RequestCPrintersManagerCallPrintDTOViewModel, RequestCPrintersManagerCallPrintDTO>();

            Mapper.CreateMap<RequestCPrintersManagerCallPrintDTO, RequestCPrintersManagerCallPrintDTOViewModel>();

            Mapper.CreateMap<RequestCPrintersTaskBackTaskDTOViewModel, RequestCPrintersTaskBackTaskDTO>();

            Mapper.CreateMap<RequestCPrintersTaskBackTaskDTO, RequestCPrintersTaskBackTaskDTOViewModel>();

            Mapper.CreateMap<RequestCPrintersTaskGetTaskDTOViewModel, RequestCPrintersTaskGetTaskDTO>();

            Mapper.CreateMap<RequestCPrintersTaskGetTaskDTO, RequestCPrintersTaskGetTaskDTOViewModel>();

            Mapper.CreateMap<RespondCPrintersManagerCallPrintDTOViewModel, RespondCPrintersManagerCallPrintDTO>();

            Mapper.CreateMap<RespondCPrintersManagerCallPrintDTO, RespondCPrintersManagerCallPrintDTOViewModel>();

            Mapper.CreateMap<RespondCPrintersTaskBackTaskDTOViewModel, RespondCPrintersTaskBackTaskDTO>();

            Mapper.CreateMap<RespondCPrintersTaskBackTaskDTO, RespondCPrintersTaskBackTaskDTOViewModel>();

            Mapper.CreateMap<TaskDTOViewModel, TaskDTO>();

            // Each Map call without a destination creates a new object. Mapping the same TaskDTO
            // twice gives two separate ViewModels, and changes to one do not show up in the other.
            Mapper.CreateMap<TaskDTO, TaskDTOViewModel>();

            Mapper.CreateMap<RequestSwitchGoodsDTOViewModel, RequestSwitchGoodsDTO>();

            Mapper.CreateMap<RequestSwitchGoodsDTO, RequestSwitchGoodsDTOViewModel>();

            Mapper.CreateMap<RequestSeatInfoDTOViewModel, RequestSeatInfoDTO>();

            Mapper.CreateMap<RequestSeatInfoDTO, RequestSeatInfoDTOViewModel>();

            Mapper.CreateMap<OrderSeatInfoDTOViewModel, OrderSeatInfoDTO>();

            Mapper.CreateMap<OrderSeatInfoDTO, OrderSeatInfoDTOViewModel>();

            Mapper.CreateMap<RespondSeatInfoDTOViewModel, RespondSeatInfoDTO>();

            Mapper.CreateMap<RespondSeatInfoDTO, RespondSeatInfoDTOViewModel>();

            Mapper.CreateMap<DishesSeatDTOViewModel, DishesSeatDTO>();

            Mapper.CreateMap<DishesSeatDTO, DishesSeatDTOViewModel>();

            Mapper.CreateMap<RequestHurryDishesGoodDTOViewModel, RequestHurryDishesGoodDTO>();

            Mapper.CreateMap<RequestHurryDishesGoodDTO, RequestHurryDishesGoodDTOViewModel>();

            Mapper.CreateMap<RespondHurryDishesGoodDTOViewModel, RespondHurryDishesGoodDTO>();

            Mapper.CreateMap<RespondHurryDishesGoodDTO, RespondHurryDishesGoodDTOViewModel>();

            Mapper.CreateMap<ArrayDataDTOViewModel, ArrayDataDTO>();

            Mapper.CreateMap<ArrayDataDTO, ArrayDataDTOViewModel>();

            Mapper.CreateMap<RequestOnHurryDishesSubmitDTOViewModel, RequestOnHurryDishesSubmitDTO>();

            Mapper.CreateMap<RequestOnHurryDishesSubmitDTO, RequestOnHurryDishesSubmitDTOViewModel>();

            Mapper.CreateMap<RequestRepeatKitchenPrintDTOViewModel, RequestRepeatKitchenPrintDTO>();

            Mapper.CreateMap<RequestRepeatKitchenPrintDTO, RequestRepeatKitchenPrintDTOViewModel>();

            Mapper.CreateMap<RetDTOViewModel, RetDTO>();

            Mapper.CreateMap<RetDTO, RetDTOViewModel>();

            Mapper.CreateMap<RespondSearchMemberDTOViewModel, RespondSearchMemberDTO>();

            Mapper.CreateMap<RespondSearchMemberDTO, RespondSearchMemberDTOViewModel>();

            Mapper.CreateMap<MemberDiscountDTOViewModel, MemberDiscountDTO>();

            Mapper.CreateMap<MemberDiscountDTO, MemberDiscountDTOViewModel>();

            Mapper.CreateMap<MenuDTOViewModel, MenuDTO>();

            Mapper.CreateMap<MenuDTO, MenuDTOViewModel>();

            Mapper.CreateMap<RespondURLMenuDTOViewModel, RespondURLMenuDTO>();

            Mapper.CreateMap<RespondURLMenuDTO, RespondURLMenuDTOViewModel>();

            Mapper.CreateMap<RespondSearchVoucherDTOViewModel, RespondSearchVoucherDTO>();

            Mapper.CreateMap<RespondSearchVoucherDTO, RespondSearchVoucherDTOViewModel>();

            Mapper.CreateMap<VoucherDiscountDTOViewModel, VoucherDiscountDTO>();

            Mapper.CreateMap<VoucherDiscountDTO, VoucherDiscountDTOViewModel>();

            Mapper.CreateMap<RequestAddPrivilegeDTOViewModel, RequestAddPrivilegeDTO>();

            Mapper.CreateMap<RequestAddPrivilegeDTO, RequestAddPrivilegeDTOViewModel>();

            Mapper.CreateMap<RespondAddPrivilegeDTOViewModel, RespondAddPrivilegeDTO>();

            Mapper.CreateMap<RespondAddPrivilegeDTO, RespondAddPrivilegeDTOViewModel>();

            Mapper.CreateMap<RequestTakeAwayInfoDTOViewModel, RequestTakeAwayInfoDTO>();

            Mapper.CreateMap<RequestTakeAwayInfoDTO, RequestTakeAwayInfoDTOViewModel>();

            Mapper.CreateMap<RequestSaveTakeAwayInfoDTOViewModel, RequestSaveTakeAwayInfoDTO>();

            Mapper.CreateMap<RequestSaveTakeAwayInfoDTO, RequestSaveTakeAwayInfoDTOViewModel>();

            Mapper.CreateMap<RespondTakeAwayInfoDTOViewModel, RespondTakeAwayInfoDTO>();

            Mapper.CreateMap<RespondTakeAwayInfoDTO, RespondTakeAwayInfoDTOViewModel>();

            Mapper.CreateMap<RespondTakeAwayGetOrderInfoDTOViewModel, RespondTakeAwayGetOrderInfoDTO>();

            Mapper.CreateMap<RespondTakeAwayGetOrderInfoDTO, RespondTakeAwayGetOrderInfoDTOViewModel>();

            Mapper.CreateMap<TakeAwayCategoryDTOViewModel, TakeAwayCategoryDTO>();

            Mapper.CreateMap<TakeAwayCategoryDTO, TakeAwayCategoryDTOViewModel>();

            Mapper.CreateMap<TakeAwayInfoDTOViewModel, TakeAwayInfoDTO>();

            // The takeaway info classes in this group are registered independently. If
            // RespondTakeAwayInfoDTO or RespondTakeAwayGetOrderInfoDTO holds category or info
            // objects, those parts convert through the TakeAwayCategoryDTO and TakeAwayInfoDTO
            // pairs.
            Mapper.CreateMap<TakeAwayInfoDTO, TakeAwayInfoDTOViewModel>();

            Mapper.CreateMap<RespondScreenCheckoutOnUsePrivilegeDTOViewModel, RespondScreenCheckoutOnUsePrivilegeDTO>();

            Mapper.CreateMap<RespondScreenCheckoutOnUsePrivilegeDTO, RespondScreenCheckoutOnUsePrivilegeDTOViewModel>();

            Mapper.CreateMap<PayTypeDTOViewModel, PayTypeDTO>();

            Mapper.CreateMap<PayTypeDTO, PayTypeDTOViewModel>();

            Mapper.CreateMap<CouponDTOViewModel, CouponDTO>();

            Mapper.CreateMap<CouponDTO, CouponDTOViewModel>();

            Mapper.CreateMap<CashCouponDTOViewModel, CashCouponDTO>();

            Mapper.CreateMap<CashCouponDTO, CashCouponDTOViewModel>();

            Mapper.CreateMap<PrivilegeBeansDTOViewModel, PrivilegeBeansDTO>();

            Mapper.CreateMap<PrivilegeBeansDTO, PrivilegeBeansDTOViewModel>();

            Mapper.CreateMap<RollBackPagingDTOViewModel, RollBackPagingDTO>();

            Mapper.CreateMap<RollBackPagingDTO, RollBackPagingDTOViewModel>();

            Mapper.CreateMap<RollBackCOrderDTOViewModel, RollBackCOrderDTO>();

            Mapper.CreateMap<RollBackCOrderDTO, RollBackCOrderDTOViewModel>();

            Mapper.CreateMap<RollBackGoodsArrayDTOViewModel, RollBackGoodsArrayDTO>();

            Mapper.CreateMap<RollBackGoodsArrayDTO, RollBackGoodsArrayDTOViewModel>();

            Mapper.CreateMap<RollBackArrayDTOViewModel, RollBackArrayDTO>();

            Mapper.CreateMap<RollBackArrayDTO, RollBackArrayDTOViewModel>();

            Mapper.CreateMap<RollBackOrdersDTOViewModel, RollBackOrdersDTO>();

            Mapper.CreateMap<RollBackOrdersDTO, RollBackOrdersDTOViewModel>();

            Mapper.CreateMap<RespondRollBackDTOViewModel, RespondRollBackDTO>();

            Mapper.CreateMap<RespondRollBackDTO, RespondRollBackDTOViewModel>();

            Mapper.CreateMap<RequestRollBackDTOViewModel, RequestRollBackDTO>();

            // The RollBack classes from the paging DTO through these request and respond DTOs are
            // registered one pair at a time. An outer rollback object converts its orders, array
            // or goods members only through the pairs registered for those classes.
            Mapper.CreateMap<RequestRollBackDTO, RequestRollBackDTOViewModel>();

            Mapper.CreateMap<SpceialGoodDTOViewModel, SpceialGoodDTO>();

            Mapper.CreateMap<SpceialGoodDTO, SpceialGoodDTOViewModel>();

            Mapper.CreateMap<RespondScreenOrderGetSpecialOrderGoodsDTOViewModel, RespondScreenOrderGetSpecialOrderGoodsDTO>();

            Mapper.CreateMap<RespondScreenOrderGetSpecialOrderGoodsDTO, RespondScreenOrderGetSpecialOrderGoodsDTOViewModel>();

            Mapper.CreateMap<PreArrayDTOViewModel, PreArrayDTO>();

            Mapper.CreateMap<PreArrayDTO, PreArrayDTOViewModel>();

            Mapper.CreateMap<PreCReservationDTOViewModel, PreCReservationDTO>();

            Mapper.CreateMap<PreCReservationDTO, PreCReservationDTOViewModel>();

            Mapper.CreateMap<PreCSeatDTOViewModel, PreCSeatDTO>();

            Mapper.CreateMap<PreCSeatDTO, PreCSeatDTOViewModel>();

            Mapper.CreateMap<RespondScreenMainOnReservationOrderListClickDTOViewModel, RespondScreenMainOnReservationOrderListClickDTO>();

            Mapper.CreateMap<RespondScreenMainOnReservationOrderListClickDTO, RespondScreenMainOnReservationOrderListClickDTOViewModel>();

            Mapper.CreateMap<RemarkDTOViewModel, RemarkDTO>();

            Mapper.CreateMap<RemarkDTO, RemarkDTOViewModel>();

            Mapper.CreateMap<RespondScreenOrderOnGoodsReMarkClickDTOViewModel, RespondScreenOrderOnGoodsReMarkClickDTO>();

            Mapper.CreateMap<RespondScreenOrderOnGoodsReMarkClickDTO, RespondScreenOrderOnGoodsReMarkClickDTOViewModel>();

            Mapper.CreateMap<RespondCheckOutInitWithMemberAdnSoOnDTOViewModel, RespondCheckOutInitWithMemberAdnSoOnDTO>();

            Mapper.CreateMap<RespondCheckOutInitWithMemberAdnSoOnDTO, RespondCheckOutInitWithMemberAdnSoOnDTOViewModel>();

            Mapper.CreateMap<ResponseOrderQiCaiDTOViewModel, ResponseOrderQiCaiDTO>();

            Mapper.CreateMap<ResponseOrderQiCaiDTO, ResponseOrderQiCaiDTOViewModel>();

            Mapper.CreateMap<ResponseOrderGoodDTOViewModel, ResponseOrderGoodDTO>();

            Mapper.CreateMap<ResponseOrderGoodDTO, ResponseOrderGoodDTOViewModel>();

            Mapper.CreateMap<ResponseOrderSeatDTOViewModel, ResponseOrderSeatDTO>();

            Mapper.CreateMap<ResponseOrderSeatDTO, ResponseOrderSeatDTOViewModel>();

            Mapper.CreateMap<ResponseOrderPageDTOViewModel, ResponseOrderPageDTO>();

            Mapper.CreateMap<ResponseOrderPageDTO, ResponseOrderPageDTOViewModel>();

            Mapper.CreateMap<RespondGdDTOViewModel, RespondGdDTO>();

            Mapper.CreateMap<RespondGdDTO, RespondGdDTOViewModel>();

            Mapper.CreateMap<RespondGdInfoDTOViewModel, RespondGdInfoDTO>();

            Mapper.CreateMap<RespondGdInfoDTO, RespondGdInfoDTOViewModel>();

            Mapper.CreateMap<RespondOrderInitDTOViewModel, RespondOrderInitDTO>();

            Mapper.CreateMap<RespondOrderInitDTO, RespondOrderInitDTOViewModel>();

            Mapper.CreateMap<RespondOrderDTOViewModel, RespondOrderDTO>();

            Mapper.CreateMap<RespondOrderDTO, RespondOrderDTOViewModel>();

            Mapper.CreateMap<CRedBagOrderDTOViewModel, CRedBagOrderDTO>();

            Mapper.CreateMap<CRedBagOrderDTO, CRedBagOrderDTOViewModel>();

            Mapper.CreateMap<CStaffDTOViewModel, CStaffDTO>();

            Mapper.CreateMap<CStaffDTO, CStaffDTOViewModel>();

            Mapper.CreateMap<RedBagPrintDTOViewModel, RedBagPrintDTO>();

            Mapper.CreateMap<RedBagPrintDTO, RedBagPrintDTOViewModel>();

            Mapper.CreateMap<RedBagInfoDTOViewModel, RedBagInfoDTO>();

            Mapper.CreateMap<RedBagInfoDTO, RedBagInfoDTOViewModel>();

            Mapper.CreateMap<RespondSendRedBagDTOViewModel, RespondSendRedBagDTO>();

            // The red bag pairs stand alone. If RespondSendRedBagDTO or RedBagPrintDTO holds staff
            // or red bag info objects, those members convert through the CStaffDTO and
            // RedBagInfoDTO pairs registered here.
            Mapper.CreateMap<RespondSendRedBagDTO, RespondSendRedBagDTOViewModel>();

            Mapper.CreateMap<StaffDTOViewModel, StaffDTO>();

            Mapper.CreateMap<StaffDTO, StaffDTOViewModel>();

            Mapper.CreateMap<StaffResultDTOViewModel, StaffResultDTO>();

            Mapper.CreateMap<StaffResultDTO, StaffResultDTOViewModel>();

            Mapper.CreateMap<RequestQueueAreaInfoDTOViewModel, RequestQueueAreaInfoDTO>();

            Mapper.CreateMap<RequestQueueAreaInfoDTO, RequestQueueAreaInfoDTOViewModel>();

            Mapper.CreateMap<RequestQueueAreaResultDTOViewModel, RequestQueueAreaResultDTO>();

            Mapper.CreateMap<RequestQueueAreaResultDTO, RequestQueueAreaResultDTOViewModel>();

            Mapper.CreateMap<RespondQueueAreaCallItemResultDTOViewModel, RespondQueueAreaCallItemResultDTO>();

            Mapper.CreateMap<RespondQueueAreaCallItemResultDTO, RespondQueueAreaCallItemResultDTOViewModel>();

            Mapper.CreateMap<RespondQueueAreaCallResultDTOViewModel, RespondQueueAreaCallResultDTO>();

            Mapper.CreateMap<RespondQueueAreaCallResultDTO, RespondQueueAreaCallResultDTOViewModel>();

            Mapper.CreateMap<RespondQueueAreaQueueInfoDTOViewModel, RespondQueueAreaQueueInfoDTO>();

            Mapper.CreateMap<RespondQueueAreaQueueInfoDTO, RespondQueueAreaQueueInfoDTOViewModel>();

            Mapper.CreateMap<RespondQueueAreaQueueDTOViewModel, RespondQueueAreaQueueDTO>();

            Mapper.CreateMap<RespondQueueAreaQueueDTO, RespondQueueAreaQueueDTOViewModel>();

            Mapper.CreateMap<RespondQueueAreaGetNumResultDTOViewModel, RespondQueueAreaGetNumResultDTO>();

            // Each queue area result and info class has its own pair. A call-result object that
            // holds call items is converted together with them only because the call-item pair is
            // also registered.
            Mapper.CreateMap<RespondQueueAreaGetNumResultDTO, RespondQueueAreaGetNumResultDTOViewModel>();

            Mapper.CreateMap<RespondRefundOrderInfoDTOViewModel, RespondRefundOrderInfoDTO>();

            Mapper.CreateMap<RespondRefundOrderInfoDTO, RespondRefundOrderInfoDTOViewModel>();

            Mapper.CreateMap<RespondRefundOrderItemDTOViewModel, RespondRefundOrderItemDTO>();

            Mapper.CreateMap<RespondRefundOrderItemDTO, RespondRefundOrderItemDTOViewModel>();

            Mapper.CreateMap<RespondRefundOrderDTOViewModel, RespondRefundOrderDTO>();

            Mapper.CreateMap<RespondRefundOrderDTO, RespondRefundOrderDTOViewModel>();

            Mapper.CreateMap<RequestSearchMemberNewDTOViewModel, RequestSearchMemberNewDTO>();

            Mapper.CreateMap<RequestSearchMemberNewDTO, RequestSearchMemberNewDTOViewModel>();

            Mapper.CreateMap<RespondSearchMemberNewDTOViewModel, RespondSearchMemberNewDTO>();

            Mapper.CreateMap<RespondSearchMemberNewDTO, RespondSearchMemberNewDTOViewModel>();

            Mapper.CreateMap<GoodSortSettingDTOViewModel, GoodSortSettingDTO>();

            Mapper.CreateMap<GoodSortSettingDTO, GoodSortSettingDTOViewModel>();

            Mapper.CreateMap<GoodSortSettingArrayDTOViewModel, GoodSortSettingArrayDTO>();

            Mapper.CreateMap<GoodSortSettingArrayDTO, GoodSortSettingArrayDTOViewModel>();

            Mapper.CreateMap<RespondLogsDTOViewModel, RespondLogsDTO>();

            // This is the last registration. Once any static member of this class has been
            // reached, the constructor has finished, and every pair above is available to all
            // Mapper.Map callers in the process.
            Mapper.CreateMap<RespondLogsDTO, RespondLogsDTOViewModel>();

        }
    }
}
