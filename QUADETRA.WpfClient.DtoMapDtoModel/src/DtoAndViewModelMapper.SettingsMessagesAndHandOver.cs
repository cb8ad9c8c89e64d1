/*
 * Copies values between the server's transport objects (DTOs) and the WPF client's view-model
 * objects. It covers function and shortcut settings, DCB settings, WeChat and call messages, the
 * incoming telegram centre, sound prompts, print and system settings, and hand-over data. Each
 * pair is a pair of extension methods on the view model: MapDTOToViewModel pulls a DTO's values
 * into an existing view model, and MapViewModelToDTO pushes the view model's values into an
 * existing DTO. Every method hands the work to AutoMapper's static Mapper, so all of them share
 * one global configuration, which must hold a type map for each direction of each pair before the
 * first call. No method here creates or returns an object; the caller supplies both instances, and
 * the destination is changed in place.
 */
using AutoMapper;
using LorveZo.DataTransportObject.Message;
using LorveZo.DataTransportObject.HandOver;
using LorveZo.DataTransportObject.Settings;
using LorveZo.DataTransportObject.Settings.Other;
using LorveZo.DataTransportObject.Settings.DCBSettings;
using LorveZo.DataTransportObject.Settings.FunctionOptionSettings;
using LorveZo.DataTransportObject.Settings.PrintSettings;

namespace DtoMapDtoModel
{
    public static partial class DtoAndViewModelMapper
    {
        #region 功能性设置--0001
        /// <summary>
        /// Called as viewModel.MapDTOToViewModel(dto). Because dst is the extension receiver, C#
        /// overload resolution picks this method at compile time from the declared view-model and
        /// DTO types. The many same-named overloads in this class differ only in those two
        /// parameter types.
        /// </summary>
        public static void MapDTOToViewModel(this RespondFunctionSettingsArrayDTOViewModel dst, RespondFunctionSettingsArrayDTO src)
        {
            // Source comes first and destination second in the AutoMapper call. Swapping the
            // arguments would overwrite the freshly received DTO with the view model's old values.
            // The return value is ignored, so callers see the result only through the dst object
            // they passed in.
            Mapper.Map(src, dst);
        }

        /// <summary>
        /// The reverse direction is also an extension on the view model, so the call reads
        /// viewModel.MapViewModelToDTO(dto). The caller must construct or reuse the DTO that
        /// receives the values.
        /// </summary>
        public static void MapViewModelToDTO(this RespondFunctionSettingsArrayDTOViewModel src, RespondFunctionSettingsArrayDTO dst)
        {
            // Needs its own map from the view-model type to the DTO type in the static
            // configuration, because AutoMapper maps are one-way. A map registered only for DTO to
            // view model does not serve this call, and AutoMapper reports the missing type map at
            // run time, not at compile time.
            Mapper.Map(src, dst);
        }
        #endregion

        #region 快捷菜单显示--0006
        /// <summary>
        /// Fills the existing view model instead of replacing it, so references to that instance
        /// held elsewhere stay valid and simply observe the new property values.
        /// </summary>
        public static void MapDTOToViewModel(this OtherSettinsUIDTOViewModel dst, OtherSettinsUIDTO src)
        {
            // Properties are matched by AutoMapper's configured rules, by name when nothing else
            // is set. For example, a value of 3 on a same-named src property becomes 3 on dst. A
            // property renamed on only one of the two types is left untouched unless the
            // configuration maps it explicitly.
            Mapper.Map(src, dst);
        }

        /// <summary>
        /// Writes the user's edits from the view model back into the caller's DTO. DTO properties
        /// that have no mapped source keep whatever values they held before the call.
        /// </summary>
        public static void MapViewModelToDTO(this OtherSettinsUIDTOViewModel src, OtherSettinsUIDTO dst)
        {
            // The static Mapper is shared by the whole process, so a change to this pair's map
            // affects every screen that calls this method.
            Mapper.Map(src, dst);
        }
        #endregion

        #region DCB设置--0001
        /// <summary>
        /// Like every method here it returns void, so calls cannot be chained, and the caller must
        /// pass a view model that has already been created.
        /// </summary>
        public static void MapDTOToViewModel(this RespondDCBSettingsDTOViewModel dst, RespondDCBSettingsDTO src)
        {
            // AutoMapper walks nested members according to the configured maps. Any nested type
            // inside RespondDCBSettingsDTO therefore needs its own map unless the member types are
            // identical on both sides.
            Mapper.Map(src, dst);
        }

        /// <summary>
        /// Neither dst nor src is checked for null here, so the outcome of a null argument is left
        /// entirely to AutoMapper.
        /// </summary>
        public static void MapViewModelToDTO(this RespondDCBSettingsDTOViewModel src, RespondDCBSettingsDTO dst)
        {
            // Each mapped property on dst is overwritten, so values set directly on the DTO before
            // this call are replaced by the view model's values.
            Mapper.Map(src, dst);
        }
        #endregion

        #region 微信消息系列--0001
        /// <summary>
        /// 将服务器端信息数据层对象(DTO)转换为客户端界面数据对象(viewModel)
        /// </summary>
        /// <param name="dst">目的对象</param>
        /// <param name="src">源对象</param>
        public static void MapDTOToViewModel(this RespondWechatMessageDTOViewModel dst, RespondWechatMessageDTO src)
        {
            // The single-message pair and the array pair below are separate type maps. Mapping the
            // array type never goes through this method, only through the static configuration.
            Mapper.Map(src, dst);
        }

        /// <summary>
        /// 将客户端界面数据对象(ViewModel)转换为服务器端数据层(DTO)对象
        /// </summary>
        /// <param name="src">源对象</param>
        /// <param name="dst">目的对象</param>
        public static void MapViewModelToDTO(this RespondWechatMessageDTOViewModel src, RespondWechatMessageDTO dst)
        {
            // The DTO keeps its identity across the call, so one instance can be built once and
            // refilled from the view model each time it is needed.
            Mapper.Map(src, dst);
        }
        #endregion

        #region 微信消息系列--0002
        /// <summary>
        /// 将DTO数据转化为ViewModel数据
        /// </summary>
        /// <param name="dst">目的对象</param>
        /// <param name="src">源对象</param>
        public static void MapDTOToViewModel(this RespondWechatMessageArrayDTOViewModel dst, RespondWechatMessageArrayDTO src)
        {
            // How the collection inside dst is filled (replaced or added to) is decided by
            // AutoMapper's collection handling and the configured maps, not by anything in this
            // method.
            Mapper.Map(src, dst);
        }

        /// <summary>
        /// 将ViewModel数据转化为DTO数据
        /// </summary>
        /// <param name="src">源对象</param>
        /// <param name="dst">目的对象</param>
        public static void MapViewModelToDTO(this RespondWechatMessageArrayDTOViewModel src, RespondWechatMessageArrayDTO dst)
        {
            // Converts the whole array wrapper in one call. The caller does not loop over
            // elements; per-element conversion comes from whatever element map the configuration
            // holds.
            Mapper.Map(src, dst);
        }
        #endregion

        #region 呼叫消息系列--0001
        /// <summary>
        /// 将服务器端信息数据层对象(DTO)转换为客户端界面数据对象(viewModel)
        /// </summary>
        /// <param name="dst">目的对象</param>
        /// <param name="src">源对象</param>
        public static void MapDTOToViewModel(this RespondCallMessageDTOViewModel dst, RespondCallMessageDTO src)
        {
            // The overload is chosen only by the declared types, so passing a WeChat view model
            // with a call-message DTO matches no method here and fails to compile rather than
            // mapping the wrong fields.
            Mapper.Map(src, dst);
        }

        /// <summary>
        /// 将客户端界面数据对象(ViewModel)转换为服务器端数据层(DTO)对象
        /// </summary>
        /// <param name="src">源对象</param>
        /// <param name="dst">目的对象</param>
        public static void MapViewModelToDTO(this RespondCallMessageDTOViewModel src, RespondCallMessageDTO dst)
        {
            // Same write-back rule as the other ViewModel-to-DTO methods: mapped properties on dst
            // are overwritten, and unmapped ones keep their earlier values.
            Mapper.Map(src, dst);
        }
        #endregion

        #region 呼叫消息系列--0002
        /// <summary>
        /// 将DTO数据转化为ViewModel数据
        /// </summary>
        /// <param name="dst">目的对象</param>
        /// <param name="src">源对象</param>
        public static void MapDTOToViewModel(this RespondCallMessageArrayDTOViewModel dst, RespondCallMessageArrayDTO src)
        {
            // Maps the call-message array wrapper as a whole. The single call-message methods
            // above are not invoked by this call.
            Mapper.Map(src, dst);
        }

        /// <summary>
        /// 将ViewModel数据转化为DTO数据
        /// </summary>
        /// <param name="src">源对象</param>
        /// <param name="dst">目的对象</param>
        public static void MapViewModelToDTO(this RespondCallMessageArrayDTOViewModel src, RespondCallMessageArrayDTO dst)
        {
            // Requires its own reverse map for the array types; the single-item reverse map does
            // not cover the wrapper.
            Mapper.Map(src, dst);
        }
        #endregion

        #region 电文中心系列--0001
        /// <summary>
        /// 将服务器端信息数据层对象(DTO)转换为客户端界面数据对象(ViewModel)
        /// </summary>
        /// <param name="dst">目的对象</param>
        /// <param name="src">源对象</param>
        public static void MapDTOToViewModel(this RespondIncomingTelegramCenterDTOViewModel dst, RespondIncomingTelegramCenterDTO src)
        {
            // Incoming-telegram data is copied into the existing view model, so an instance
            // already shown keeps its identity while its values change.
            Mapper.Map(src, dst);
        }

        /// <summary>
        /// 将客户端界面数据对象(ViewModel)转换为服务器端数据层(DTO)对象
        /// </summary>
        /// <param name="src">源对象</param>
        /// <param name="dst">目的对象</param>
        public static void MapViewModelToDTO(this RespondIncomingTelegramCenterDTOViewModel src, RespondIncomingTelegramCenterDTO dst)
        {
            // Source and destination order matches every other reverse method here: the view model
            // is read and the DTO is written.
            Mapper.Map(src, dst);
        }
        #endregion

        #region 电文中心系列--0002
        /// <summary>
        /// 将DTO数据转化为ViewModel数据
        /// </summary>
        /// <param name="dst">目的对象</param>
        /// <param name="src">源对象</param>
        public static void MapDTOToViewModel(this RespondIncomingTelegramCenterArrayDTOViewModel dst, RespondIncomingTelegramCenterArrayDTO src)
        {
            // The array wrapper has a map separate from the single telegram pair above, and both
            // must be configured for each direction that is used.
            Mapper.Map(src, dst);
        }

        /// <summary>
        /// 将ViewModel数据转化为DTO数据
        /// </summary>
        /// <param name="src">源对象</param>
        /// <param name="dst">目的对象</param>
        public static void MapViewModelToDTO(this RespondIncomingTelegramCenterArrayDTOViewModel src, RespondIncomingTelegramCenterArrayDTO dst)
        {
            // Mapping to the array DTO needs the view-model-to-DTO map for the array types to
            // exist before the first call.
            Mapper.Map(src, dst);
        }
        #endregion

        #region 相关提示系列--0001
        /// <summary>
        /// 将服务器端信息数据层对象(DTO)转换为客户端界面数据对象(ViewModel)
        /// </summary>
        /// <param name="dst">目的对象</param>
        /// <param name="src">源对象</param>
        public static void MapDTOToViewModel(this RespondSoundSettingsDTOViewModel dst, RespondSoundSettingsDTO src)
        {
            // Fills the sound-settings view model from the server DTO. Nested prompt entries are
            // handled by the configured maps, not by the element methods further down.
            Mapper.Map(src, dst);
        }

        /// <summary>
        /// 将客户端界面数据对象(ViewModel)转换为服务器端数据层(DTO)对象
        /// </summary>
        /// <param name="src">源对象</param>
        /// <param name="dst">目的对象</param>
        public static void MapViewModelToDTO(this RespondSoundSettingsDTOViewModel src, RespondSoundSettingsDTO dst)
        {
            // Writes the edited sound settings back. Any nested element collection is converted
            // through the static configuration in the same call.
            Mapper.Map(src, dst);
        }
        #endregion

        #region 相关提示子对象系列
        /// <summary>
        /// 将服务器端信息数据层对象(DTO)转换为客户端界面数据对象(ViewModel)
        /// </summary>
        /// <param name="dst">目的对象</param>
        /// <param name="src">源对象</param>
        public static void MapDTOToViewModel(this RespondSoundSettingsElementDTOViewModel dst, RespondSoundSettingsElementDTO src)
        {
            // The element pair is mapped on its own, so a caller can refresh one prompt entry
            // without remapping the whole RespondSoundSettingsDTO.
            Mapper.Map(src, dst);
        }

        /// <summary>
        /// 将客户端界面数据对象(ViewModel)转换为服务器端数据层(DTO)对象
        /// </summary>
        /// <param name="src">源对象</param>
        /// <param name="dst">目的对象</param>
        public static void MapViewModelToDTO(this RespondSoundSettingsElementDTOViewModel src, RespondSoundSettingsElementDTO dst)
        {
            // Updates only the given element DTO. The parent sound-settings DTO is unaware of this
            // call and keeps its own references.
            Mapper.Map(src, dst);
        }
        #endregion

        #region 打印设置系列--0002
        /// <summary>
        /// 将DTO数据转化为ViewModel数据
        /// </summary>
        /// <param name="dst">目的对象</param>
        /// <param name="src">源对象</param>
        public static void MapDTOToViewModel(this RespondPrintSettingsArrayDTOViewModel dst, RespondPrintSettingsArrayDTO src)
        {
            // The print-settings array types are mapped by their own type map; the nested array
            // and printer types below each need a separate map when they appear inside it.
            Mapper.Map(src, dst);
        }

        /// <summary>
        /// 将ViewModel数据转化为DTO数据
        /// </summary>
        /// <param name="src">源对象</param>
        /// <param name="dst">目的对象</param>
        public static void MapViewModelToDTO(this RespondPrintSettingsArrayDTOViewModel src, RespondPrintSettingsArrayDTO dst)
        {
            // Reverse map for the array wrapper. Without it, AutoMapper fails at run time when
            // this method is first called.
            Mapper.Map(src, dst);
        }
        #endregion

        #region 打印设置系列--0003
        /// <summary>
        /// 将DTO数据转化为ViewModel数据
        /// </summary>
        /// <param name="dst">目的对象</param>
        /// <param name="src">源对象</param>
        public static void MapDTOToViewModel(this RespondPrintSettingsArrayArrayDTOViewModel dst, RespondPrintSettingsArrayArrayDTO src)
        {
            // Maps the nested array-of-array print settings type as a unit. The caller passes both
            // the outer view model and the outer DTO.
            Mapper.Map(src, dst);
        }

        /// <summary>
        /// 将ViewModel数据转化为DTO数据
        /// </summary>
        /// <param name="src">源对象</param>
        /// <param name="dst">目的对象</param>
        public static void MapViewModelToDTO(this RespondPrintSettingsArrayArrayDTOViewModel src, RespondPrintSettingsArrayArrayDTO dst)
        {
            // Writes the nested array structure back to the DTO, element by element, according to
            // the configured maps.
            Mapper.Map(src, dst);
        }
        #endregion

        #region 打印设置系列--0004
        /// <summary>
        /// 将DTO数据转化为ViewModel数据
        /// </summary>
        /// <param name="dst">目的对象</param>
        /// <param name="src">源对象</param>
        public static void MapDTOToViewModel(this RespondPrintSettingsArrayCPrinterDTOViewModel dst, RespondPrintSettingsArrayCPrinterDTO src)
        {
            // Maps the CPrinter level of the print settings. Names are used as they stand on both
            // types, so name-based matching applies directly.
            Mapper.Map(src, dst);
        }

        /// <summary>
        /// 将ViewModel数据转化为DTO数据
        /// </summary>
        /// <param name="src">源对象</param>
        /// <param name="dst">目的对象</param>
        public static void MapViewModelToDTO(this RespondPrintSettingsArrayCPrinterDTOViewModel src, RespondPrintSettingsArrayCPrinterDTO dst)
        {
            // Reverse map for the CPrinter level, which needs its own entry in the static
            // configuration.
            Mapper.Map(src, dst);
        }
        #endregion

        #region 打印设置系列--0005
        /// <summary>
        /// 将DTO数据转化为ViewModel数据
        /// </summary>
        /// <param name="dst">目的对象</param>
        /// <param name="src">源对象</param>
        public static void MapDTOToViewModel(this RespondPrintSettingsArrayCPrinterCPrinterSettingDTOViewModel dst, RespondPrintSettingsArrayCPrinterCPrinterSettingDTO src)
        {
            // Deepest print-setting level shown here. Mapping it separately lets one printer
            // setting be refreshed without touching its parents.
            Mapper.Map(src, dst);
        }

        /// <summary>
        /// 将ViewModel数据转化为DTO数据
        /// </summary>
        /// <param name="src">源对象</param>
        /// <param name="dst">目的对象</param>
        public static void MapViewModelToDTO(this RespondPrintSettingsArrayCPrinterCPrinterSettingDTOViewModel src, RespondPrintSettingsArrayCPrinterCPrinterSettingDTO dst)
        {
            // Writes one printer setting back. The parent objects that hold this DTO see the
            // change only because they reference the same instance.
            Mapper.Map(src, dst);
        }
        #endregion

        #region 打印设置系列--0006
        /// <summary>
        /// 将DTO数据转化为ViewModel数据
        /// </summary>
        /// <param name="dst">目的对象</param>
        /// <param name="src">源对象</param>
        public static void MapDTOToViewModel(this RespondPrintSettingsForModifyCookroomPrintDTOViewModel dst, RespondPrintSettingsForModifyCookroomPrintDTO src)
        {
            // Cookroom-print modification data is copied into the caller's view model; no new
            // object is allocated by this method.
            Mapper.Map(src, dst);
        }

        /// <summary>
        /// 将ViewModel数据转化为DTO数据
        /// </summary>
        /// <param name="src">源对象</param>
        /// <param name="dst">目的对象</param>
        public static void MapViewModelToDTO(this RespondPrintSettingsForModifyCookroomPrintDTOViewModel src, RespondPrintSettingsForModifyCookroomPrintDTO dst)
        {
            // Sends the modified cookroom-print values into the DTO the caller supplied. Unmapped
            // DTO members keep their earlier values.
            Mapper.Map(src, dst);
        }
        #endregion

        #region 打印设置系列--0007
        /// <summary>
        /// 将DTO数据转化为ViewModel数据
        /// </summary>
        /// <param name="dst">目的对象</param>
        /// <param name="src">源对象</param>
        public static void MapDTOToViewModel(this RespondPrintSettingsForModifyCookroomPrintCateDTOViewModel dst, RespondPrintSettingsForModifyCookroomPrintCateDTO src)
        {
            // Category-level cookroom-print data has its own type pair and map, separate from the
            // cookroom-print pair above.
            Mapper.Map(src, dst);
        }

        /// <summary>
        /// 将ViewModel数据转化为DTO数据
        /// </summary>
        /// <param name="src">源对象</param>
        /// <param name="dst">目的对象</param>
        public static void MapViewModelToDTO(this RespondPrintSettingsForModifyCookroomPrintCateDTOViewModel src, RespondPrintSettingsForModifyCookroomPrintCateDTO dst)
        {
            // Reverse map for the category level, configured independently of the goods level that
            // follows.
            Mapper.Map(src, dst);
        }
        #endregion
        
        #region 打印设置系列--0008
        /// <summary>
        /// 将DTO数据转化为ViewModel数据
        /// </summary>
        /// <param name="dst">目的对象</param>
        /// <param name="src">源对象</param>
        public static void MapDTOToViewModel(this RespondPrintSettingsForModifyCookroomPrintGoodsDTOViewModel dst, RespondPrintSettingsForModifyCookroomPrintGoodsDTO src)
        {
            // Goods-level cookroom-print data; like the category pair, it is mapped only when the
            // caller invokes it or when a parent map includes it.
            Mapper.Map(src, dst);
        }

        /// <summary>
        /// 将ViewModel数据转化为DTO数据
        /// </summary>
        /// <param name="src">源对象</param>
        /// <param name="dst">目的对象</param>
        public static void MapViewModelToDTO(this RespondPrintSettingsForModifyCookroomPrintGoodsDTOViewModel src, RespondPrintSettingsForModifyCookroomPrintGoodsDTO dst)
        {
            // Writes goods-level edits back into the given DTO instance.
            Mapper.Map(src, dst);
        }
        #endregion

        #region 打印设置系列--0009
        /// <summary>
        /// 将DTO数据转化为ViewModel数据
        /// </summary>
        /// <param name="dst">目的对象</param>
        /// <param name="src">源对象</param>
        public static void MapDTOToViewModel(this LocalPrintElementDTOViewModel dst, LocalPrintElementDTO src)
        {
            // Local print element pair, whose types come from the PrintSettings namespace imported
            // above.
            Mapper.Map(src, dst);
        }

        /// <summary>
        /// 将ViewModel数据转化为DTO数据
        /// </summary>
        /// <param name="src">源对象</param>
        /// <param name="dst">目的对象</param>
        public static void MapViewModelToDTO(this LocalPrintElementDTOViewModel src, LocalPrintElementDTO dst)
        {
            // Reverse direction for the local print element. Its map must exist in the shared
            // configuration before first use.
            Mapper.Map(src, dst);
        }
        #endregion

        #region 系统设置系列--0001
        /// <summary>
        /// 将DTO数据转化为ViewModel数据
        /// </summary>
        /// <param name="dst">目的对象</param>
        /// <param name="src">源对象</param>
        public static void MapDTOToViewModel(this SettingsCommDTOViewModel dst, SettingsCommDTO src)
        {
            // Common system settings are copied into the existing view model. The overload is
            // fixed by SettingsCommDTOViewModel.
            Mapper.Map(src, dst);
        }

        /// <summary>
        /// 将ViewModel数据转化为DTO数据
        /// </summary>
        /// <param name="src">源对象</param>
        /// <param name="dst">目的对象</param>
        public static void MapViewModelToDTO(this SettingsCommDTOViewModel src, SettingsCommDTO dst)
        {
            // Writes the system settings back. Every mapped property on the DTO takes the view
            // model's current value.
            Mapper.Map(src, dst);
        }
        #endregion

        #region 交班--0001

        /// <summary>
        /// 将DTO数据转化为ViewModel数据
        /// </summary>
        /// <param name="dst">目的对象</param>
        /// <param name="src">源对象</param>
        public static void MapDTOToViewModel(this RespondHandOverOutLineDTOViewModel dst, RespondHandOverOutLineDTO src)
        {
            // First of the hand-over pairs. All of them follow the same in-place,
            // source-then-destination pattern as the settings and message pairs above.
            Mapper.Map(src, dst);
        }

        /// <summary>
        /// 将ViewModel数据转化为DTO数据
        /// </summary>
        /// <param name="src">源对象</param>
        /// <param name="dst">目的对象</param>
        public static void MapViewModelToDTO(this RespondHandOverOutLineDTOViewModel src, RespondHandOverOutLineDTO dst)
        {
            // Reverse map for the hand-over outline response types.
            Mapper.Map(src, dst);
        }
        #endregion

        #region 交班--0062
        /// <summary>
        /// 将DTO数据转化为ViewModel数据
        /// </summary>
        /// <param name="dst">目的对象</param>
        /// <param name="src">源对象</param>
        public static void MapDTOToViewModel(this HandOverBodyDTOViewModel dst, HandOverBodyDTO src)
        {
            // The hand-over body is mapped as its own pair, so it can be filled without mapping
            // the outline that may contain it.
            Mapper.Map(src, dst);
        }

        /// <summary>
        /// 将ViewModel数据转化为DTO数据
        /// </summary>
        /// <param name="src">源对象</param>
        /// <param name="dst">目的对象</param>
        public static void MapViewModelToDTO(this HandOverBodyDTOViewModel src, HandOverBodyDTO dst)
        {
            // Writes body edits into the caller's DTO instance.
            Mapper.Map(src, dst);
        }
        #endregion

        #region 交班--0061
        /// <summary>
        /// 将DTO数据转化为ViewModel数据
        /// </summary>
        /// <param name="dst">目的对象</param>
        /// <param name="src">源对象</param>
        public static void MapDTOToViewModel(this HandOverSurveyDTOViewModel dst, HandOverSurveyDTO src)
        {
            // Survey data for the hand-over is copied into the given view model.
            Mapper.Map(src, dst);
        }

        /// <summary>
        /// 将ViewModel数据转化为DTO数据
        /// </summary>
        /// <param name="src">源对象</param>
        /// <param name="dst">目的对象</param>
        public static void MapViewModelToDTO(this HandOverSurveyDTOViewModel src, HandOverSurveyDTO dst)
        {
            // Reverse map for the survey pair, needed before this method is first called.
            Mapper.Map(src, dst);
        }
        #endregion

        #region 交班--0013
        /// <summary>
        /// 将DTO数据转化为ViewModel数据
        /// </summary>
        /// <param name="dst">目的对象</param>
        /// <param name="src">源对象</param>
        public static void MapDTOToViewModel(this HandOverItemDTOViewModel dst, HandOverItemDTO src)
        {
            // A single hand-over item is mapped on its own. Item collections inside parent types
            // are handled by the parent's configured map.
            Mapper.Map(src, dst);
        }

        /// <summary>
        /// 将ViewModel数据转化为DTO数据
        /// </summary>
        /// <param name="src">源对象</param>
        /// <param name="dst">目的对象</param>
        public static void MapViewModelToDTO(this HandOverItemDTOViewModel src, HandOverItemDTO dst)
        {
            // Writes one item's values back into the given DTO.
            Mapper.Map(src, dst);
        }
        #endregion

        #region 交班--0014
        /// <summary>
        /// 将DTO数据转化为ViewModel数据
        /// </summary>
        /// <param name="dst">目的对象</param>
        /// <param name="src">源对象</param>
        public static void MapDTOToViewModel(this NewRespondDTOViewModel dst, NewRespondDTO src)
        {
            // NewRespondDTO is mapped like the other hand-over types; its members follow the
            // configured name-matching rules.
            Mapper.Map(src, dst);
        }

        /// <summary>
        /// 将ViewModel数据转化为DTO数据
        /// </summary>
        /// <param name="src">源对象</param>
        /// <param name="dst">目的对象</param>
        public static void MapViewModelToDTO(this NewRespondDTOViewModel src, NewRespondDTO dst)
        {
            // Reverse direction for NewRespondDTO, using the view model as source.
            Mapper.Map(src, dst);
        }
        #endregion

        #region 交班--0032
        /// <summary>
        /// 将DTO数据转化为ViewModel数据
        /// </summary>
        /// <param name="dst">目的对象</param>
        /// <param name="src">源对象</param>
        public static void MapDTOToViewModel(this RespondHandOverElementDTOViewModel dst, RespondHandOverElementDTO src)
        {
            // Hand-over element pair. Each element is copied in place into the caller's view
            // model.
            Mapper.Map(src, dst);
        }

        /// <summary>
        /// 将ViewModel数据转化为DTO数据
        /// </summary>
        /// <param name="src">源对象</param>
        /// <param name="dst">目的对象</param>
        public static void MapViewModelToDTO(this RespondHandOverElementDTOViewModel src, RespondHandOverElementDTO dst)
        {
            // Writes one hand-over element back into the supplied DTO.
            Mapper.Map(src, dst);
        }
        #endregion

        #region 交班--0006
        /// <summary>
        /// 将DTO数据转化为ViewModel数据
        /// </summary>
        /// <param name="dst">目的对象</param>
        /// <param name="src">源对象</param>
        public static void MapDTOToViewModel(this RespondCustomElementDTOViewModel dst, RespondCustomElementDTO src)
        {
            // The custom element pair has its own map, independent of the hand-over element pair
            // above.
            Mapper.Map(src, dst);
        }

        /// <summary>
        /// 将ViewModel数据转化为DTO数据
        /// </summary>
        /// <param name="src">源对象</param>
        /// <param name="dst">目的对象</param>
        public static void MapViewModelToDTO(this RespondCustomElementDTOViewModel src, RespondCustomElementDTO dst)
        {
            // Reverse map for the custom element types.
            Mapper.Map(src, dst);
        }
        #endregion

        #region 交班--0002
        /// <summary>
        /// 将DTO数据转化为ViewModel数据
        /// </summary>
        /// <param name="dst">目的对象</param>
        /// <param name="src">源对象</param>
        public static void MapDTOToViewModel(this RequestHandOverOutLineDTOViewModel dst, RequestHandOverOutLineDTO src)
        {
            // A request type is also mapped toward a view model here, so both directions are
            // available for requests as well as responses.
            Mapper.Map(src, dst);
        }

        /// <summary>
        /// 将ViewModel数据转化为DTO数据
        /// </summary>
        /// <param name="src">源对象</param>
        /// <param name="dst">目的对象</param>
        public static void MapViewModelToDTO(this RequestHandOverOutLineDTOViewModel src, RequestHandOverOutLineDTO dst)
        {
            // Fills the outgoing request DTO from the view model. Unmapped request members keep
            // the values the caller set earlier.
            Mapper.Map(src, dst);
        }
        #endregion

        #region 交班--0004
        /// <summary>
        /// 将DTO数据转化为ViewModel数据
        /// </summary>
        /// <param name="dst">目的对象</param>
        /// <param name="src">源对象</param>
        public static void MapDTOToViewModel(this RequestHandOverPreparePrintDTOViewModel dst, RequestHandOverPreparePrintDTO src)
        {
            // Prepare-print request data is copied into the view model in place.
            Mapper.Map(src, dst);
        }

        /// <summary>
        /// 将ViewModel数据转化为DTO数据
        /// </summary>
        /// <param name="src">源对象</param>
        /// <param name="dst">目的对象</param>
        public static void MapViewModelToDTO(this RequestHandOverPreparePrintDTOViewModel src, RequestHandOverPreparePrintDTO dst)
        {
            // Writes the prepare-print request values into the caller's DTO.
            Mapper.Map(src, dst);
        }
        #endregion

        #region 交班--0090
        /// <summary>
        /// 将DTO数据转化为ViewModel数据
        /// </summary>
        /// <param name="dst">目的对象</param>
        /// <param name="src">源对象</param>
        public static void MapDTOToViewModel(this RespondHandOverLogsInformationConfluenceDTOViewModel dst, RespondHandOverLogsInformationConfluenceDTO src)
        {
            // The logs-information confluence response is mapped as one object. Its items type
            // below has a separate map.
            Mapper.Map(src, dst);
        }

        /// <summary>
        /// 将ViewModel数据转化为DTO数据
        /// </summary>
        /// <param name="src">源对象</param>
        /// <param name="dst">目的对象</param>
        public static void MapViewModelToDTO(this RespondHandOverLogsInformationConfluenceDTOViewModel src, RespondHandOverLogsInformationConfluenceDTO dst)
        {
            // Reverse map for the confluence response types.
            Mapper.Map(src, dst);
        }
        #endregion

        #region 交班--0094
        /// <summary>
        /// 将DTO数据转化为ViewModel数据
        /// </summary>
        /// <param name="dst">目的对象</param>
        /// <param name="src">源对象</param>
        public static void MapDTOToViewModel(this RespondUIHandOverLogsInformationDTOViewModel dst, RespondUIHandOverLogsInformationDTO src)
        {
            // UI-oriented hand-over log information uses its own pair, distinct from the
            // confluence types.
            Mapper.Map(src, dst);
        }

        /// <summary>
        /// 将ViewModel数据转化为DTO数据
        /// </summary>
        /// <param name="src">源对象</param>
        /// <param name="dst">目的对象</param>
        public static void MapViewModelToDTO(this RespondUIHandOverLogsInformationDTOViewModel src, RespondUIHandOverLogsInformationDTO dst)
        {
            // Writes the UI log information back into the given DTO.
            Mapper.Map(src, dst);
        }
        #endregion

        #region 交班--0074
        /// <summary>
        /// 将DTO数据转化为ViewModel数据
        /// </summary>
        /// <param name="dst">目的对象</param>
        /// <param name="src">源对象</param>
        public static void MapDTOToViewModel(this RespondHandOverLogsInformationConfluenceItemsDTOViewModel dst, RespondHandOverLogsInformationConfluenceItemsDTO src)
        {
            // The confluence items pair lets individual item objects be mapped without the
            // containing confluence object.
            Mapper.Map(src, dst);
        }

        /// <summary>
        /// 将ViewModel数据转化为DTO数据
        /// </summary>
        /// <param name="src">源对象</param>
        /// <param name="dst">目的对象</param>
        public static void MapViewModelToDTO(this RespondHandOverLogsInformationConfluenceItemsDTOViewModel src, RespondHandOverLogsInformationConfluenceItemsDTO dst)
        {
            // Reverse direction for the confluence items.
            Mapper.Map(src, dst);
        }
        #endregion

        #region 交班--0100
        /// <summary>
        /// 将DTO数据转化为ViewModel数据
        /// </summary>
        /// <param name="dst">目的对象</param>
        /// <param name="src">源对象</param>
        public static void MapDTOToViewModel(this RespondUIHandOverLogsInformationTempDTOViewModel dst, RespondUIHandOverLogsInformationTempDTO src)
        {
            // The temp variant of the UI log information has its own type map, separate from the
            // non-temp pair above.
            Mapper.Map(src, dst);
        }

        /// <summary>
        /// 将ViewModel数据转化为DTO数据
        /// </summary>
        /// <param name="src">源对象</param>
        /// <param name="dst">目的对象</param>
        public static void MapViewModelToDTO(this RespondUIHandOverLogsInformationTempDTOViewModel src, RespondUIHandOverLogsInformationTempDTO dst)
        {
            // Writes the temp UI log information back into the supplied DTO.
            Mapper.Map(src, dst);
        }
        #endregion

        #region 交班--0048
        /// <summary>
        /// 将DTO数据转化为ViewModel数据
        /// </summary>
        /// <param name="dst">目的对象</param>
        /// <param name="src">源对象</param>
        public static void MapDTOToViewModel(this RequestHandOverLogsInformationPrintDTOViewModel dst, RequestHandOverLogsInformationPrintDTO src)
        {
            // Log-information print request data is copied into the caller's view model.
            Mapper.Map(src, dst);
        }

        /// <summary>
        /// 将ViewModel数据转化为DTO数据
        /// </summary>
        /// <param name="src">源对象</param>
        /// <param name="dst">目的对象</param>
        public static void MapViewModelToDTO(this RequestHandOverLogsInformationPrintDTOViewModel src, RequestHandOverLogsInformationPrintDTO dst)
        {
            // Fills the print request DTO from the view model before the caller uses it.
            Mapper.Map(src, dst);
        }
        #endregion

        #region 交班--99001
        /// <summary>
        /// 将DTO数据转化为ViewModel数据
        /// </summary>
        /// <param name="dst">目的对象</param>
        /// <param name="src">源对象</param>
        public static void MapDTOToViewModel(this RespondHandOverPrintDTOViewModel dst, RespondHandOverPrintDTO src)
        {
            // The hand-over print response is mapped in place like every other pair in this file.
            Mapper.Map(src, dst);
        }

        /// <summary>
        /// 将ViewModel数据转化为DTO数据
        /// </summary>
        /// <param name="src">源对象</param>
        /// <param name="dst">目的对象</param>
        public static void MapViewModelToDTO(this RespondHandOverPrintDTOViewModel src, RespondHandOverPrintDTO dst)
        {
            // Reverse map for the hand-over print types.
            Mapper.Map(src, dst);
        }
        #endregion

        #region 交班-58
        /// <summary>
        /// 将DTO数据转化为ViewModel数据
        /// </summary>
        /// <param name="dst">目的对象</param>
        /// <param name="src">源对象</param>
        public static void MapDTOToViewModel(this RespondHandOverInfoForUIDTOViewModel dst, RespondHandOverInfoForUIDTO src)
        {
            // Hand-over information prepared for the UI is copied into the existing view model.
            Mapper.Map(src, dst);
        }

        /// <summary>
        /// 将ViewModel数据转化为DTO数据
        /// </summary>
        /// <param name="src">源对象</param>
        /// <param name="dst">目的对象</param>
        public static void MapViewModelToDTO(this RespondHandOverInfoForUIDTOViewModel src, RespondHandOverInfoForUIDTO dst)
        {
            // Writes the UI hand-over information back into the caller's DTO.
            Mapper.Map(src, dst);
        }
        #endregion

        #region 交班-57
        /// <summary>
        /// 将DTO数据转化为ViewModel数据
        /// </summary>
        /// <param name="dst">目的对象</param>
        /// <param name="src">源对象</param>
        public static void MapDTOToViewModel(this RespondHandOverTodayStatisticsInfoForUIDTOViewModel dst, RespondHandOverTodayStatisticsInfoForUIDTO src)
        {
            // Today's statistics information for the UI has its own pair and map.
            Mapper.Map(src, dst);
        }

        /// <summary>
        /// 将ViewModel数据转化为DTO数据
        /// </summary>
        /// <param name="src">源对象</param>
        /// <param name="dst">目的对象</param>
        public static void MapViewModelToDTO(this RespondHandOverTodayStatisticsInfoForUIDTOViewModel src, RespondHandOverTodayStatisticsInfoForUIDTO dst)
        {
            // Reverse map for today's statistics information.
            Mapper.Map(src, dst);
        }
        #endregion

        #region 交班-56
        /// <summary>
        /// 将DTO数据转化为ViewModel数据
        /// </summary>
        /// <param name="dst">目的对象</param>
        /// <param name="src">源对象</param>
        public static void MapDTOToViewModel(this RespondHandOverTodayStatisticsInitDTOViewModel dst, RespondHandOverTodayStatisticsInitDTO src)
        {
            // The statistics init response is mapped as a whole. Its body type below is mapped
            // separately.
            Mapper.Map(src, dst);
        }

        /// <summary>
        /// 将ViewModel数据转化为DTO数据
        /// </summary>
        /// <param name="src">源对象</param>
        /// <param name="dst">目的对象</param>
        public static void MapViewModelToDTO(this RespondHandOverTodayStatisticsInitDTOViewModel src, RespondHandOverTodayStatisticsInitDTO dst)
        {
            // Writes the statistics init values back into the supplied DTO.
            Mapper.Map(src, dst);
        }
        #endregion

        #region 交班-56内部
        /// <summary>
        /// 将DTO数据转化为ViewModel数据
        /// </summary>
        /// <param name="dst">目的对象</param>
        /// <param name="src">源对象</param>
        public static void MapDTOToViewModel(this RespondHandOverTodayStatisticsInitBodyDTOViewModel dst, RespondHandOverTodayStatisticsInitBodyDTO src)
        {
            // In this file, this body type has only the DTO-to-view-model method, so here it is
            // filled from server data but not written back.
            Mapper.Map(src, dst);
        }
        #endregion
    }
}
