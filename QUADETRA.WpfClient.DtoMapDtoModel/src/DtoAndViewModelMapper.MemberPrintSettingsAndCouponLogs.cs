/*
 * Gives each member, print-setting, takeout, coupon-log and function-setting view model two
 * extension methods that copy data between it and its matching transport object. Every method
 * passes its two arguments to AutoMapper's static Mapper.Map(source, destination), which writes
 * the source's values into a destination instance the caller already holds rather than creating a
 * new one. The view model is always the extended parameter. A caller writes
 * vm.MapDTOToViewModel(dto) to load a response into screen state, or vm.MapViewModelToDTO(dto) to
 * copy edits back. No method keeps state of its own, and the mapping rules come from whatever
 * AutoMapper configuration is in force when a call runs.
 */
using LorveZo.DataTransportObject.OrderManagementModel;
using LorveZo.DataTransportObject.Member;
using LorveZo.DataTransportObject.Settings.PrintSettings;
using LorveZo.DataTransportObject.Settings.Takeout;
using LorveZo.DataTransportObject.Coupon;
using LorveZo.DataTransportObject.Settings.FunctionOptionSettings;
namespace DtoMapDtoModel {
    public static partial class DtoAndViewModelMapper {



        /// <summary>
        /// Reads this view model and writes its values into dst, which must already exist because
        /// nothing is returned. Mapper.Map does return the destination, but that return value is
        /// dropped here, so results reach the caller only through the dst object passed in.
        /// </summary>
        public static void MapViewModelToDTO(this RespondRunUpAnAccountOrderInfoCGoodsCategoryDTOViewModel src, RespondRunUpAnAccountOrderInfoCGoodsCategoryDTO dst) {
            // The generic arguments of Mapper.Map are inferred from the declared parameter types,
            // so the source is this view model type and the destination is this DTO type. If
            // AutoMapper has no map for that pair, it throws at call time.
            AutoMapper.Mapper.Map(src, dst);
        }



        /// <summary>
        /// Here the extended view model is the target. AutoMapper reads src and overwrites members
        /// of dst in place, so a view model that is already bound to a screen keeps its identity
        /// while its values change. For example, vm.MapDTOToViewModel(responseDto) leaves
        /// responseDto unchanged and updates vm.
        /// </summary>
        public static void MapDTOToViewModel(this RespondRunUpAnAccountOrderInfoCOrderDebtDTOViewModel dst, RespondRunUpAnAccountOrderInfoCOrderDebtDTO src) {
            AutoMapper.Mapper.Map(src, dst);
        }

        /// <summary>
        /// Opposite direction to the method above, with the same receiver. The view model is only
        /// read, and the DTO the caller passed in is the object that gets filled.
        /// </summary>
        public static void MapViewModelToDTO(this RespondRunUpAnAccountOrderInfoCOrderDebtDTOViewModel src, RespondRunUpAnAccountOrderInfoCOrderDebtDTO dst) {
            AutoMapper.Mapper.Map(src, dst);
        }



        /// <summary>
        /// All methods here share the two names MapDTOToViewModel and MapViewModelToDTO. The
        /// compiler picks this overload from the static type of the receiver, so only a variable
        /// typed as this view model type routes here.
        /// </summary>
        public static void MapDTOToViewModel(this RespondRunUpAnAccountOrderInfoFromHallDTOViewModel dst, RespondRunUpAnAccountOrderInfoFromHallDTO src) {
            AutoMapper.Mapper.Map(src, dst);
        }

        /// <summary>
        /// Copies this view model into an existing FromHall DTO. The view model itself stays
        /// unchanged.
        /// </summary>
        public static void MapViewModelToDTO(this RespondRunUpAnAccountOrderInfoFromHallDTOViewModel src, RespondRunUpAnAccountOrderInfoFromHallDTO dst) {
            AutoMapper.Mapper.Map(src, dst);
        }



        /// <summary>
        /// Loads a member-info response into its view model in place. Repeating the call with a
        /// newer response overwrites the mapped members again.
        /// </summary>
        public static void MapDTOToViewModel(this RespondMemberInfoDTOViewModel dst, RespondMemberInfoDTO src) {
            AutoMapper.Mapper.Map(src, dst);
        }

        /// <summary>
        /// Writes the view model's current values into the response DTO. The DTO's mapped members
        /// reflect the view model at the moment of the call, not later edits.
        /// </summary>
        public static void MapViewModelToDTO(this RespondMemberInfoDTOViewModel src, RespondMemberInfoDTO dst) {
            AutoMapper.Mapper.Map(src, dst);
        }



        /// <summary>
        /// Unlike the Respond-prefixed pair above, this pair works on the plain member-info types.
        /// Each direction is independent, and neither one calls the other.
        /// </summary>
        public static void MapDTOToViewModel(this MemberInfoDTOViewModel dst, MemberInfoDTO src) {
            AutoMapper.Mapper.Map(src, dst);
        }

        /// <summary>
        /// Fills the given MemberInfoDTO from the view model. Members that AutoMapper's map does
        /// not cover keep the values the DTO already had.
        /// </summary>
        public static void MapViewModelToDTO(this MemberInfoDTOViewModel src, MemberInfoDTO dst) {
            AutoMapper.Mapper.Map(src, dst);
        }


        /// <summary>
        /// First of the print-settings pairs. The top-level response and each nested settings type
        /// below have their own pair, so one element can be mapped on its own without mapping the
        /// whole response.
        /// </summary>
        public static void MapDTOToViewModel(this RespondPrintSettingsDTOViewModel dst, RespondPrintSettingsDTO src) {
            AutoMapper.Mapper.Map(src, dst);
        }

        /// <summary>
        /// Writes print settings from the view model into the caller's DTO. No copy is made, so
        /// changes land in the object the caller keeps.
        /// </summary>
        public static void MapViewModelToDTO(this RespondPrintSettingsDTOViewModel src, RespondPrintSettingsDTO dst) {
            AutoMapper.Mapper.Map(src, dst);
        }


        /// <summary>
        /// Cut-type settings, mapped in place from the DTO into the view model.
        /// </summary>
        public static void MapDTOToViewModel(this RespondPrintSettingsPrintCutTypeDTOViewModel dst, RespondPrintSettingsPrintCutTypeDTO src) {
            AutoMapper.Mapper.Map(src, dst);
        }

        /// <summary>
        /// Cut-type view model back into its existing DTO.
        /// </summary>
        public static void MapViewModelToDTO(this RespondPrintSettingsPrintCutTypeDTOViewModel src, RespondPrintSettingsPrintCutTypeDTO dst) {
            AutoMapper.Mapper.Map(src, dst);
        }




        /// <summary>
        /// Print-range data moves from DTO to view model. The range view model is mutated and src
        /// is only read.
        /// </summary>
        public static void MapDTOToViewModel(this RespondPrintSettingsPrintRangeDTOViewModel dst, RespondPrintSettingsPrintRangeDTO src) {
            AutoMapper.Mapper.Map(src, dst);
        }

        /// <summary>
        /// Range edits are written into the given DTO instance.
        /// </summary>
        public static void MapViewModelToDTO(this RespondPrintSettingsPrintRangeDTOViewModel src, RespondPrintSettingsPrintRangeDTO dst) {
            AutoMapper.Mapper.Map(src, dst);
        }


        /// <summary>
        /// Print-area DTO into its view model, using AutoMapper's configured map for this pair.
        /// </summary>
        public static void MapDTOToViewModel(this RespondPrintSettingsPrintAreaDTOViewModel dst, RespondPrintSettingsPrintAreaDTO src) {
            AutoMapper.Mapper.Map(src, dst);
        }

        /// <summary>
        /// Area view model into the existing area DTO.
        /// </summary>
        public static void MapViewModelToDTO(this RespondPrintSettingsPrintAreaDTOViewModel src, RespondPrintSettingsPrintAreaDTO dst) {
            AutoMapper.Mapper.Map(src, dst);
        }





        /// <summary>
        /// Goods-type print settings, from DTO into view model.
        /// </summary>
        public static void MapDTOToViewModel(this RespondPrintSettingsPrintGoodsTypeDTOViewModel dst, RespondPrintSettingsPrintGoodsTypeDTO src) {
            AutoMapper.Mapper.Map(src, dst);
        }

        /// <summary>
        /// Goods-type view model back into its DTO.
        /// </summary>
        public static void MapViewModelToDTO(this RespondPrintSettingsPrintGoodsTypeDTOViewModel src, RespondPrintSettingsPrintGoodsTypeDTO dst) {
            AutoMapper.Mapper.Map(src, dst);
        }



        /// <summary>
        /// Maps one Cata print-settings DTO into its view model. Calling this on a single element
        /// does not touch any parent settings object.
        /// </summary>
        public static void MapDTOToViewModel(this RespondPrintSettingsCataDTOViewModel dst, RespondPrintSettingsCataDTO src) {
            AutoMapper.Mapper.Map(src, dst);
        }

        /// <summary>
        /// Cata view model into its DTO.
        /// </summary>
        public static void MapViewModelToDTO(this RespondPrintSettingsCataDTOViewModel src, RespondPrintSettingsCataDTO dst) {
            AutoMapper.Mapper.Map(src, dst);
        }


        /// <summary>
        /// Good-level print settings, from DTO into view model.
        /// </summary>
        public static void MapDTOToViewModel(this RespondPrintSettingsGoodDTOViewModel dst, RespondPrintSettingsGoodDTO src) {
            AutoMapper.Mapper.Map(src, dst);
        }

        /// <summary>
        /// Good-level view model into its DTO.
        /// </summary>
        public static void MapViewModelToDTO(this RespondPrintSettingsGoodDTOViewModel src, RespondPrintSettingsGoodDTO dst) {
            AutoMapper.Mapper.Map(src, dst);
        }




        /// <summary>
        /// Goods-category print settings, from DTO into view model. The receiver type must match
        /// exactly, or another overload or none is chosen.
        /// </summary>
        public static void MapDTOToViewModel(this RespondPrintSettingsCGoodsCategoryDTOViewModel dst, RespondPrintSettingsCGoodsCategoryDTO src) {
            AutoMapper.Mapper.Map(src, dst);
        }

        public static void MapViewModelToDTO(this RespondPrintSettingsCGoodsCategoryDTOViewModel src, RespondPrintSettingsCGoodsCategoryDTO dst) {
            AutoMapper.Mapper.Map(src, dst);
        }



        /// <summary>
        /// Per-good print settings under the C-prefixed types, from DTO into view model.
        /// </summary>
        public static void MapDTOToViewModel(this RespondPrintSettingsCGoodDTOViewModel dst, RespondPrintSettingsCGoodDTO src) {
            AutoMapper.Mapper.Map(src, dst);
        }

        public static void MapViewModelToDTO(this RespondPrintSettingsCGoodDTOViewModel src, RespondPrintSettingsCGoodDTO dst) {
            AutoMapper.Mapper.Map(src, dst);
        }

        /// <summary>
        /// Maps one tree-view node's data into its node view model. Each call handles only the node
        /// objects it is given.
        /// </summary>
        public static void MapDTOToViewModel(this PrintSettingsTreeViewNodeDTOViewModel dst, PrintSettingsTreeViewNodeDTO src) {
            AutoMapper.Mapper.Map(src, dst);
        }

        /// <summary>
        /// Node view model back into its node DTO.
        /// </summary>
        public static void MapViewModelToDTO(this PrintSettingsTreeViewNodeDTOViewModel src, PrintSettingsTreeViewNodeDTO dst) {
            AutoMapper.Mapper.Map(src, dst);
        }


        /// <summary>
        /// Template print settings, from DTO into view model.
        /// </summary>
        public static void MapDTOToViewModel(this RespondPrintSettingsForTemplateDTOViewModel dst, RespondPrintSettingsForTemplateDTO src) {
            AutoMapper.Mapper.Map(src, dst);
        }

        public static void MapViewModelToDTO(this RespondPrintSettingsForTemplateDTOViewModel src, RespondPrintSettingsForTemplateDTO dst) {
            AutoMapper.Mapper.Map(src, dst);
        }


        /// <summary>
        /// Stage print settings, from DTO into view model. The paper-width and range pairs below
        /// handle their own element types.
        /// </summary>
        public static void MapDTOToViewModel(this RespondPrintSettingsForTheStageDTOViewModel dst, RespondPrintSettingsForTheStageDTO src) {
            AutoMapper.Mapper.Map(src, dst);
        }

        public static void MapViewModelToDTO(this RespondPrintSettingsForTheStageDTOViewModel src, RespondPrintSettingsForTheStageDTO dst) {
            AutoMapper.Mapper.Map(src, dst);
        }



        /// <summary>
        /// Paper-width entry for stage settings, from DTO into view model.
        /// </summary>
        public static void MapDTOToViewModel(this RespondPrintSettingsForTheStagePaperWidthDTOViewModel dst, RespondPrintSettingsForTheStagePaperWidthDTO src) {
            AutoMapper.Mapper.Map(src, dst);
        }

        public static void MapViewModelToDTO(this RespondPrintSettingsForTheStagePaperWidthDTOViewModel src, RespondPrintSettingsForTheStagePaperWidthDTO dst) {
            AutoMapper.Mapper.Map(src, dst);
        }




        /// <summary>
        /// Range entry for stage settings, from DTO into view model.
        /// </summary>
        public static void MapDTOToViewModel(this RespondPrintSettingsForTheStageRangeDTOViewModel dst, RespondPrintSettingsForTheStageRangeDTO src) {
            AutoMapper.Mapper.Map(src, dst);
        }

        public static void MapViewModelToDTO(this RespondPrintSettingsForTheStageRangeDTOViewModel src, RespondPrintSettingsForTheStageRangeDTO dst) {
            AutoMapper.Mapper.Map(src, dst);
        }



        /// <summary>
        /// Cookroom print-info data, from DTO into view model.
        /// </summary>
        public static void MapDTOToViewModel(this RespondPrintSettingsForModifyCookroomPrintInfoDTOViewModel dst, RespondPrintSettingsForModifyCookroomPrintInfoDTO src) {
            AutoMapper.Mapper.Map(src, dst);
        }

        /// <summary>
        /// Writes the cookroom view model into the DTO it is given, leaving the view model
        /// unchanged.
        /// </summary>
        public static void MapViewModelToDTO(this RespondPrintSettingsForModifyCookroomPrintInfoDTOViewModel src, RespondPrintSettingsForModifyCookroomPrintInfoDTO dst) {
            AutoMapper.Mapper.Map(src, dst);
        }


        /// <summary>
        /// Print-preview template data, from DTO into view model.
        /// </summary>
        public static void MapDTOToViewModel(this RespondPrintPreviewTemplateDTOViewModel dst, RespondPrintPreviewTemplateDTO src) {
            AutoMapper.Mapper.Map(src, dst);
        }

        public static void MapViewModelToDTO(this RespondPrintPreviewTemplateDTOViewModel src, RespondPrintPreviewTemplateDTO dst) {
            AutoMapper.Mapper.Map(src, dst);
        }


        /// <summary>
        /// Takeout settings from the DTO into the bound view model, in place.
        /// </summary>
        public static void MapDTOToViewModel(this TakeoutSettingsDTOViewModel dst, TakeoutSettingsDTO src) {
            AutoMapper.Mapper.Map(src, dst);
        }

        /// <summary>
        /// Copies takeout edits from the view model into an existing DTO.
        /// </summary>
        public static void MapViewModelToDTO(this TakeoutSettingsDTOViewModel src, TakeoutSettingsDTO dst) {
            AutoMapper.Mapper.Map(src, dst);
        }



        /// <summary>
        /// Coupon-sending response into its view model. Element, log, item, voucher and order
        /// levels each have their own pairs below.
        /// </summary>
        public static void MapDTOToViewModel(this RespondSendCouponDTOViewModel dst, RespondSendCouponDTO src) {
            AutoMapper.Mapper.Map(src, dst);
        }

        public static void MapViewModelToDTO(this RespondSendCouponDTOViewModel src, RespondSendCouponDTO dst) {
            AutoMapper.Mapper.Map(src, dst);
        }

        public static void MapDTOToViewModel(this RespondSendCouponElementDTOViewModel dst, RespondSendCouponElementDTO src) {
            AutoMapper.Mapper.Map(src, dst);
        }

        public static void MapViewModelToDTO(this RespondSendCouponElementDTOViewModel src, RespondSendCouponElementDTO dst) {
            AutoMapper.Mapper.Map(src, dst);
        }

        /// <summary>
        /// Coupon-log response, from DTO into view model.
        /// </summary>
        public static void MapDTOToViewModel(this RespondSendCouponLogsDTOViewModel dst, RespondSendCouponLogsDTO src) {
            AutoMapper.Mapper.Map(src, dst);
        }

        public static void MapViewModelToDTO(this RespondSendCouponLogsDTOViewModel src, RespondSendCouponLogsDTO dst) {
            AutoMapper.Mapper.Map(src, dst);
        }



        /// <summary>
        /// One coupon-log item, from DTO into view model.
        /// </summary>
        public static void MapDTOToViewModel(this RespondSendCouponLogsItemDTOViewModel dst, RespondSendCouponLogsItemDTO src) {
            AutoMapper.Mapper.Map(src, dst);
        }

        public static void MapViewModelToDTO(this RespondSendCouponLogsItemDTOViewModel src, RespondSendCouponLogsItemDTO dst) {
            AutoMapper.Mapper.Map(src, dst);
        }

        /// <summary>
        /// Voucher data within a coupon log, from DTO into view model.
        /// </summary>
        public static void MapDTOToViewModel(this RespondSendCouponLogsCVoucherDTOViewModel dst, RespondSendCouponLogsCVoucherDTO src) {
            AutoMapper.Mapper.Map(src, dst);
        }

        public static void MapViewModelToDTO(this RespondSendCouponLogsCVoucherDTOViewModel src, RespondSendCouponLogsCVoucherDTO dst) {
            AutoMapper.Mapper.Map(src, dst);
        }



        /// <summary>
        /// Order data within a voucher, from DTO into view model.
        /// </summary>
        public static void MapDTOToViewModel(this RespondSendCouponLogsCVoucherOrderDTOViewModel dst, RespondSendCouponLogsCVoucherOrderDTO src) {
            AutoMapper.Mapper.Map(src, dst);
        }

        public static void MapViewModelToDTO(this RespondSendCouponLogsCVoucherOrderDTOViewModel src, RespondSendCouponLogsCVoucherOrderDTO dst) {
            AutoMapper.Mapper.Map(src, dst);
        }

        /// <summary>
        /// Even for this Request-prefixed type, both directions are present and work the same way.
        /// The view model is still the receiver, and src is still the DTO.
        /// </summary>
        public static void MapDTOToViewModel(this RequestSendCouponLogsDTOViewModel dst, RequestSendCouponLogsDTO src) {
            AutoMapper.Mapper.Map(src, dst);
        }

        /// <summary>
        /// Fills the given request DTO from the view model's current values.
        /// </summary>
        public static void MapViewModelToDTO(this RequestSendCouponLogsDTOViewModel src, RequestSendCouponLogsDTO dst) {
            AutoMapper.Mapper.Map(src, dst);
        }



        /// <summary>
        /// Cancel-after-verification log response, from DTO into view model. This family follows
        /// the same layering as the coupon logs above, with one extra consume level.
        /// </summary>
        public static void MapDTOToViewModel(this RespondCancelAfterVerificationLogsDTOViewModel dst, RespondCancelAfterVerificationLogsDTO src) {
            AutoMapper.Mapper.Map(src, dst);
        }

        public static void MapViewModelToDTO(this RespondCancelAfterVerificationLogsDTOViewModel src, RespondCancelAfterVerificationLogsDTO dst) {
            AutoMapper.Mapper.Map(src, dst);
        }

        /// <summary>
        /// Single log item, from DTO into view model.
        /// </summary>
        public static void MapDTOToViewModel(this RespondCancelAfterVerificationLogsItemDTOViewModel dst, RespondCancelAfterVerificationLogsItemDTO src) {
            AutoMapper.Mapper.Map(src, dst);
        }

        public static void MapViewModelToDTO(this RespondCancelAfterVerificationLogsItemDTOViewModel src, RespondCancelAfterVerificationLogsItemDTO dst) {
            AutoMapper.Mapper.Map(src, dst);
        }

        /// <summary>
        /// Voucher within a verification log, from DTO into view model.
        /// </summary>
        public static void MapDTOToViewModel(this RespondCancelAfterVerificationLogsCVoucherDTOViewModel dst, RespondCancelAfterVerificationLogsCVoucherDTO src) {
            AutoMapper.Mapper.Map(src, dst);
        }

        public static void MapViewModelToDTO(this RespondCancelAfterVerificationLogsCVoucherDTOViewModel src, RespondCancelAfterVerificationLogsCVoucherDTO dst) {
            AutoMapper.Mapper.Map(src, dst);
        }

        /// <summary>
        /// Order within a voucher, from DTO into view model.
        /// </summary>
        public static void MapDTOToViewModel(this RespondCancelAfterVerificationLogsCVoucherOrderDTOViewModel dst, RespondCancelAfterVerificationLogsCVoucherOrderDTO src) {
            AutoMapper.Mapper.Map(src, dst);
        }

        public static void MapViewModelToDTO(this RespondCancelAfterVerificationLogsCVoucherOrderDTOViewModel src, RespondCancelAfterVerificationLogsCVoucherOrderDTO dst) {
            AutoMapper.Mapper.Map(src, dst);
        }

        /// <summary>
        /// Consume record within an order, from DTO into view model.
        /// </summary>
        public static void MapDTOToViewModel(this RespondCancelAfterVerificationLogsCVoucherOrderConsumeDTOViewModel dst, RespondCancelAfterVerificationLogsCVoucherOrderConsumeDTO src) {
            AutoMapper.Mapper.Map(src, dst);
        }

        public static void MapViewModelToDTO(this RespondCancelAfterVerificationLogsCVoucherOrderConsumeDTOViewModel src, RespondCancelAfterVerificationLogsCVoucherOrderConsumeDTO dst) {
            AutoMapper.Mapper.Map(src, dst);
        }

        /// <summary>
        /// Request-side verification-log type, from DTO into view model.
        /// </summary>
        public static void MapDTOToViewModel(this RequestCancelAfterVerificationLogsDTOViewModel dst, RequestCancelAfterVerificationLogsDTO src) {
            AutoMapper.Mapper.Map(src, dst);
        }

        /// <summary>
        /// Writes the verification-log request view model into its DTO.
        /// </summary>
        public static void MapViewModelToDTO(this RequestCancelAfterVerificationLogsDTOViewModel src, RequestCancelAfterVerificationLogsDTO dst) {
            AutoMapper.Mapper.Map(src, dst);
        }





        /// <summary>
        /// Function settings, from DTO into view model.
        /// </summary>
        public static void MapDTOToViewModel(this RespondFunctionSettingsDTOViewModel dst, RespondFunctionSettingsDTO src) {
            AutoMapper.Mapper.Map(src, dst);
        }

        /// <summary>
        /// Function-settings view model into the caller's existing DTO.
        /// </summary>
        public static void MapViewModelToDTO(this RespondFunctionSettingsDTOViewModel src, RespondFunctionSettingsDTO dst) {
            AutoMapper.Mapper.Map(src, dst);
        }

    }
}
